/*
 * Serves supplier records through the injected EFContext, along with their addresses, contacts and
 * uploaded files. Suppliers are Pessoa rows with Fornecedor set to true. Both GET actions read
 * through CarregarClientesAsync, which projects people into ClienteDTO and then fills Enderecos
 * and Contatos with separate queries per person. Writes map DTOs to entities with AutoMapper,
 * assign a new Guid key when the incoming Id is null, and commit with SaveChangesAsync inside the
 * same action. Address, contact and file rows point back to their owner through PessoaId.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using GarteVex.DataContext.Context;
using GarteVex.Application.DTOs;
using GarteVex.Application.DTOs.PessoaDTO;
using GarteVex.Domain.Models.Cadastros;
using Microsoft.AspNetCore.JsonPatch;
using GarteVex.Domain.Models.Arquivos;
using Microsoft.IdentityModel.Tokens;
using Npgsql;
using GarteVex.Domain.Models.Geral;

namespace GarteVex.Api.Controllers.Cadastros;

[Route("api/[controller]", Order = 1)]
[ApiController]
[ApiExplorerSettings(GroupName = "Fornecedores-v1")]
public class FornecedoresController : ControllerBase
{
    private readonly IMapper _mapper;
    /// <summary>
    /// Shared by every action; all reads and writes in this controller go through this one context
    /// instance.
    /// </summary>
    protected EFContext _context { get; set; }
    public FornecedoresController(EFContext context, IMapper mapper)
    {
        _context = context;
        _mapper = mapper;
    }

    /// <summary>
    /// Both paging values come from the path, for example GET api/Fornecedores/26/25.
    /// </summary>
    [HttpGet("{skip:int}/{take:int}")]
    public async Task<ActionResult<List<ClienteDTO>>> Get(int skip = 1, int take = 25)
    {
        // Only take is capped. The page math below always divides by 25, whatever take is.
        if(take > 25)
            return BadRequest("Somente 25 Registros podem ser retornados a cada solicitãção.");
        // Counts every supplier, not just the requested slice, so total and pages describe the
        // whole set.
        int total = await _context.Pessoas.AsNoTracking().CountAsync(c => c.Fornecedor == true);
        const double pageSize = 25;
        var pages = (int) Math.Ceiling((total/pageSize));
        // Worked example: skip=26 gives page=ceil(26/25)=2, and CarregarClientesAsync skips 25
        // rows. With total=60, pages=ceil(2.4)=3.
        var page = (int) Math.Ceiling(skip/pageSize);
        
        // Passing null for id means no single-record filter. If skip and take are both 0,
        // CarregarClientesAsync returns every supplier instead of a page.
        var clientesDTO = await CarregarClientesAsync(null, skip, take);
        
        if(clientesDTO == null)
            return NotFound();

        var response = new
        {
            total,
            page,
            pages,
            skip,
            take,
            data = clientesDTO
        };
        
        return Ok(response);
    }

    [HttpPost]
    public async Task<ActionResult<ClienteDTO>> CriarCliente(ClienteDTO clienteDTO)
    {
        if (clienteDTO == null)
        {
            return BadRequest("Dados inválidos");
        }

        // The mapped entity gets a fresh key, and the supplier flag is forced here. That way a
        // posted DTO cannot create a non-supplier person.
        var cliente = _mapper.Map<Pessoa>(clienteDTO);
        cliente.Id = Guid.NewGuid();
        cliente.Fornecedor = true;
 
        _context.Pessoas.Add(cliente);
        await _context.SaveChangesAsync();
 
        var retorno = _mapper.Map<ClienteDTO>(cliente);
 
        // Points the Location header at this same action, with the new Id as route value.
        return CreatedAtAction(nameof(CriarCliente), new { id = cliente.Id }, retorno);
    }

    /// <summary>
    /// Upsert for one address. A null Id inserts the row and returns 201; any other Id overwrites
    /// the existing row and returns 200.
    /// </summary>
    [HttpPut("Endereco")]
    public async Task<ActionResult<EnderecoFornecedorDTOe>> Endereco(EnderecoFornecedorDTOe endereco)
    {
        if (!ModelState.IsValid)
        {
            return BadRequest(ModelState);
        }

        try
        {
            var entity = _mapper.Map<Endereco>(endereco);
            // PessoaId is copied explicitly, so the owner is set even if the mapping profile
            // leaves it out.
            entity.PessoaId = endereco.PessoaId;
            if (endereco.Id == null)
            {
                entity.Id = Guid.NewGuid();
                _context.Enderecos.Add(entity);
                await _context.SaveChangesAsync().ConfigureAwait(false);

                return StatusCode(StatusCodes.Status201Created, entity);
            }
            
            // Update marks every mapped column as modified. Fields missing from the DTO are
            // written as their mapped values, not kept from the database.
            _context.Enderecos.Update(entity);
            await _context.SaveChangesAsync().ConfigureAwait(false);

            return StatusCode(StatusCodes.Status200OK, entity);
        }
        catch (Exception e)
        {
            // Any failure during mapping or saving becomes a 500 whose body is only the exception
            // message.
            return StatusCode(StatusCodes.Status500InternalServerError, e.Message);
        }
    }

    [HttpDelete("remover-endereco/{idCliente}/{idEndereco}")]
    public async Task<ActionResult> RemoverEndereco(Guid idCliente, Guid idEndereco)
    {
        // Both ids must match. An address belonging to another person returns 404 rather than
        // being removed.
        var model = await _context.Enderecos
            .FirstOrDefaultAsync(c => c.Id == idEndereco && c.PessoaId == idCliente);
        
        if (model == null)
            return NotFound();
        
        _context.Remove(model);
        await _context.SaveChangesAsync();
        
        return NoContent();
    }

    [HttpPut("contato")]
    public async Task<ActionResult<ContatoDTO>> Contato(ContatoDTO contato)
    {
        if (!ModelState.IsValid)
        {
            return BadRequest(ModelState);
        }

        try
        {
            var entity = _mapper.Map<Contato>(contato);
            entity.PessoaId = contato.PessoaId;
            if (contato.Id == null)
            {
                entity.Id = Guid.NewGuid();

                // New contacts without a name are stored as "EU"; updates keep whatever name was
                // sent.
                if (entity.Nome == null || entity.Nome.Length == 0)
                {
                    entity.Nome = "EU";
                }

                _context.Contatos.Add(entity);
                await _context.SaveChangesAsync().ConfigureAwait(false);

                return StatusCode(StatusCodes.Status201Created, entity);
            }
            
            _context.Contatos.Update(entity);
            await _context.SaveChangesAsync().ConfigureAwait(false);

            return StatusCode(StatusCodes.Status200OK, entity);
        }
        catch (Exception e)
        {
            return StatusCode(StatusCodes.Status500InternalServerError, e.Message);
        }
    }

    [HttpDelete("remover-contato/{idCliente}/{idContato}")]
    public async Task<ActionResult> RemoverContato(Guid idCliente, Guid idContato)
    {
        // Matches on contact id and owner id together, so a mismatched pair returns 404.
        var model = await _context.Contatos
            .FirstOrDefaultAsync(c => c.Id == idContato && c.PessoaId == idCliente);
        
        if (model == null)
            return NotFound();
        
        _context.Remove(model);
        await _context.SaveChangesAsync();
        
        return NoContent();
    }

    [HttpDelete("{id}")]
    public async Task<ActionResult> Delete(Guid id)
    {
        // The Fornecedor filter means a Pessoa that is not a supplier is reported as not found.
        var cliente = await _context.Pessoas.FirstOrDefaultAsync(x => x.Id.Equals(id) && x.Fornecedor == true);

        if (cliente == null)
            return NotFound();

        _context.Remove(cliente);
        await _context.SaveChangesAsync();
        
        return NoContent();
    }

    [HttpGet]
    public async Task<ActionResult<ClienteDTO>> Get(Guid? id = null)
    {
        // Passing 0 and 0 disables paging. A given id narrows the result to one supplier, and an
        // unknown id yields an empty list with 200.
        var clientes = await CarregarClientesAsync(id, 0, 0);
        return Ok(clientes);
    }

    /// <summary>
    /// Copies the DTO fields into a new Endereco, storing a null Id as Guid.Empty. It adds the
    /// model when the DTO Id equals Guid.Empty and otherwise marks it as updated, then saves.
    /// </summary>
    private async Task GravarEnderecoAsync(EnderecoFornecedorDTOe endereco)
    {
        var enderecoModel = new Endereco()
        {
            Id = endereco.Id ?? Guid.Empty,
            TipoEndereco = endereco.TipoEndereco,
            Logradouro = endereco.Logradouro,
            EndNum = endereco.EndNum,
            CEP = endereco.CEP,
            Complemento = endereco.Complemento,
            CidadeId = endereco.CidadeId,
            BairroId = endereco.BairroId,
        };

        if (endereco.Id == Guid.Empty)
        {
            _context.Enderecos.Add(enderecoModel);
        }
        else
        {
            _context.Enderecos.Update(enderecoModel);
        }

        await _context.SaveChangesAsync();
    }

    /// <summary>
    /// Builds the supplier query, projects it to ClienteDTO, then attaches addresses and contacts.
    /// For 25 suppliers this runs 1 + 25 + 25 queries.
    /// </summary>
    private async Task<List<ClienteDTO>> CarregarClientesAsync(Guid? id, int skip, int take)
    {
        IQueryable<Pessoa> query;
        // Zero for both values is the "no paging" signal used by the single-record GET.
        if (skip == 0 && take == 0)
        {
            query = _context.Pessoas.Where(c=>c.Fornecedor==true).AsNoTracking();
        }
        else
        {
            // The incoming skip is one-based. skip=1 skips 0 rows and skip=26 skips 25; zero or
            // negative values are clamped to 0.
            query = _context.Pessoas.Where(c=>c.Fornecedor==true).AsNoTracking().Skip(Math.Max(skip - 1, 0)).Take(take);
        }
        
        // This filter is applied after Skip/Take. With paging active, it would only search within
        // that page.
        if (id is not null)
        {
            query = query.Where(c => c.Id == id);
        }

        // The projection runs in SQL and loads only the listed columns; addresses and contacts are
        // filled below.
        var clientes = await query
            .Select(c => new ClienteDTO
            {
                Id = c.Id,
                Numero = c.Numero,
                Nome = c.Nome,
                Fantasia = c.Fantasia,
                CPFCNPJ = c.CPFCNPJ,
                RGIE = c.RGIE,
                TipoICMS = c.TipoICMS,
                FisJur = c.FisJur,
                LimiteCredito = c.LimiteCredito,
                CobrarJuro = c.CobrarJuro,
                TaxaJuroMensal = c.TaxaJuroMensal,
                Duplicata = c.Duplicata,
                Boleto = c.Boleto,
                ConsumidorFinal = c.ConsumidorFinal,
                EmiteNFCe = c.EmiteNFCe,
                VendaNoCusto = c.VendaNoCusto,
                EmailDanfe = c.EmailDanfe,
                Complemento = c.Complemento
            })
            .ToListAsync();

        foreach (var cliente in clientes)
        {
            var enderecos = await _context.Enderecos
                .Where(p => p.PessoaId == cliente.Id)
                .Include(c=>c.Cidade)
                .Select(p => new EnderecoDto
                {
                    Id = p.Id,
                    TipoEndereco = p.TipoEndereco,
                    Logradouro = p.Logradouro,
                    Numero = p.EndNum,
                    CEP = p.CEP,
                    Complemento = p.Complemento,
                    Cidade = p.Cidade != null ? p.Cidade.Nome : "",
                    UF = p.Cidade.UF != null ? p.Cidade.UF.Sigla : "",
                })
                .ToListAsync();
            
            cliente.Enderecos = enderecos;
        }

        // A second pass over the same list. It issues one contact query per supplier after all
        // address queries have finished.
        foreach (var cliente in clientes)
        {
            var contatos = await _context.Contatos
                .Where(p => p.PessoaId == cliente.Id)
                .Select(p => new ContatoDTO
                {
                    Id = p.Id,
                    Nome = p.Nome,
                    Telefone = p.Telefone,
                    Ramal = p.Ramal,
                    Celular = p.Celular,
                    Email = p.Email,
                    Principal = p.Principal,
                    PessoaId = p.PessoaId
                })
                .ToListAsync();
            
            cliente.Contatos = contatos;
        }
        
        return clientes;
    }
    
    /// <summary>
    /// Applies a JSON Patch to the CliPropDTO view of a person and then copies the result back onto
    /// the tracked entity.
    /// </summary>
    [HttpPatch("{id}")]
    public async Task<ActionResult<CliPropDTO>> AtualizarCliente(Guid id, [FromBody] JsonPatchDocument<CliPropDTO> patchDocument)
    {
        if (patchDocument == null)
        {
            return BadRequest("O corpo da solicitação não pode ser nulo.");
        }

        // FindAsync looks up by key only, with no supplier filter, and returns a tracked entity so
        // the later save can detect changes.
        var cliente = await _context.Pessoas.FindAsync(id);
        
        if (cliente == null)
        {
            return NotFound();
        }

        var clienteDTO = _mapper.Map<CliPropDTO>(cliente);
        // Invalid patch operations are recorded in ModelState instead of throwing, so the check
        // below turns them into a 400.
        patchDocument.ApplyTo(clienteDTO, ModelState);

        if (!ModelState.IsValid)
        {
            return BadRequest(ModelState);
        }

        // Maps onto the existing tracked instance rather than creating a new one, so
        // SaveChangesAsync issues an UPDATE of the changed properties.
        _mapper.Map(clienteDTO, cliente);

        await _context.SaveChangesAsync();

        return Ok(clienteDTO);
    }

    /// <summary>
    /// The owner id is not in the route, so it binds from the query string; the file comes from the
    /// multipart form.
    /// </summary>
    [HttpPost("arquivo")]
    public async Task<ActionResult> PostDocumento(Guid id, IFormFile arquivo)
    {
        if (arquivo == null || arquivo.Length == 0)
        {
            return BadRequest("Arquivo inválido");
        }
        
        var cliente = await _context.Pessoas.FindAsync(id);
        if (cliente == null)
        {
            return NotFound();
        }
        
        using (var stream = new MemoryStream())
        {
            // The whole upload is buffered in memory and stored as a byte array on the new row.
            await arquivo.CopyToAsync(stream);

            var imagem = new PessoaArquivo()
            {
                Id = Guid.NewGuid(),
                Numero = _context.PessoaArquivos.Max(_ => (int?)_.Numero + 1) ?? 1,
                Documento = stream.ToArray(),
                PessoaId = id,
            };

            _context.PessoaArquivos.Add(imagem);

            await _context.SaveChangesAsync();

            // The Location header points to GetDocumento for the owner, which lists all of that
            // person's files.
            return CreatedAtAction(nameof(GetDocumento), new { id = id }, imagem);
        }
    }

    [HttpGet("arquivo/{id}")]
    public async Task<ActionResult<ArquivoDTO>> GetDocumento(Guid id)
    {
        // Returns 404 both when the person does not exist and, below, when the person has no
        // stored files.
        var cliente = await _context.Pessoas.FindAsync(id);
        if (cliente == null)
        {
            return NotFound();
        }

        // Loads every file row for the person, including the document bytes, before mapping to
        // ArquivoDTO.
        var arquivo = await _context.PessoaArquivos.Where(arquivo => arquivo.PessoaId == id).ToListAsync();
        if (arquivo == null || arquivo.Count == 0)
        {
            return NotFound();
        }
        else
        {
            var retorno = _mapper.Map<List<ArquivoDTO>>(arquivo);
            return Ok(retorno);
        }
    }
}
