/*
 * Serves HTTP endpoints over the EF context for people flagged as clients. It handles paged and
 * single listing, full or simplified creation, JSON Patch updates and deletion, plus upsert and
 * removal of each client's addresses and contacts and the upload and listing of attached files.
 * Every read goes through CarregarClientesAsync, which projects clients to ClienteDTO and then
 * fills addresses and contacts with one query per client. Writes map DTOs to entities with
 * AutoMapper, assign new Guid keys on insert and call SaveChangesAsync on the injected context.
 * The address and contact endpoints choose insert or update only from whether the DTO carries an
 * Id.
 */
using AutoMapper;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;
using GarteVex.Application.DTOs;
using GarteVex.Application.DTOs.PessoaDTO;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Arquivos;
using GarteVex.Domain.Models.Cadastros;
using Microsoft.AspNetCore.Http;

namespace GarteVex.Api.Controllers.Cadastros
{
    [Route("api/[controller]", Order = 1)]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Clientes-v1")]
    public class ClientesController : ControllerBase
    {
        /// <summary>
        /// The context is the only state the actions share, so every action's SaveChangesAsync
        /// commits whatever that context is tracking.
        /// </summary>
        protected EFContext _context { get; set; }
        private readonly IMapper _mapper;

        public ClientesController(EFContext context, IMapper mapper)
        {
            _context = context;
            _mapper = mapper;
        }
        [HttpGet("{skip:int}/{take:int}")]
        public async Task<ActionResult<List<ClienteDTO>>> Get(int skip, int take)
        {


            // Caps the page size: take=30 gives 400, take=25 passes. When skip and take are both
            // 0, CarregarClientesAsync takes its unpaged branch and returns every client.
            if (take > 25)
            {
                return BadRequest("Somente 25 Registros podem ser retornados a cada solicitãção.");
            }
            // The paging numbers use a fixed size of 25, not take. Example: total=60 gives
            // 60/25=2.4, so pages=3; skip=30 gives 1.2, so page=2; skip=0 gives page=0.
            int total = await _context.Pessoas.AsNoTracking().CountAsync(c => c.Cliente == true);
            double temp = total / 25d;
            int pages = (int)Math.Ceiling(temp);
            temp = skip / 25d;
            int page = (int)Math.Ceiling(temp);

            // A null id means no id filter, so only skip and take limit the rows.
            var clientes = await CarregarClientesAsync(null, skip, take);
            
            if (clientes == null)
            {
                return NotFound();
            }
            // The body is an anonymous object that carries the paging numbers alongside the list,
            // not a bare List<ClienteDTO>.
            return Ok(new {total,page,pages,skip,take, clientes });
        }
        [HttpPost("ClienteSimples")]
        public async Task<ActionResult<ClienteSimplesDTO>> CriarClienteSimples(ClienteSimplesDTO clienteDTO)
        {
            if (clienteDTO == null)
            {
                return BadRequest("Dados inválidos");
            }
            // Id, the Cliente flag and FisJur are set after mapping and override anything the
            // mapper produced; Fantasia is copied from Nome.
            var cliente = _mapper.Map<Pessoa>(clienteDTO);
            cliente.Id = Guid.NewGuid();
            cliente.Cliente = true;
            cliente.FisJur = Domain.Models.Enums.TipoPessoa.pFisica;
            cliente.Fantasia = clienteDTO.Nome;
            _context.Pessoas.Add(cliente);
            await _context.SaveChangesAsync();
            // The response is mapped to ClienteDTOe, and the Location header points at
            // CriarCliente with the new id.
            var novoCliente = _mapper.Map<ClienteDTOe>(cliente);
           

            return CreatedAtAction(nameof(CriarCliente), new { id = cliente.Id }, novoCliente);
        }


        [HttpPost]
        public async Task<ActionResult<ClienteDTOe>> CriarCliente(ClienteDTOe clienteDTO)
        {
            if (clienteDTO == null)
            {
                return BadRequest("Dados inválidos");
            }
            // Same steps as CriarClienteSimples except that Fantasia is left as mapped; FisJur is
            // always forced to pFisica.
            var cliente = _mapper.Map<Pessoa>(clienteDTO);
            cliente.Id = Guid.NewGuid();
            cliente.Cliente = true;
            cliente.FisJur = Domain.Models.Enums.TipoPessoa.pFisica;
            _context.Pessoas.Add(cliente);
            await _context.SaveChangesAsync();
            var novoCliente = _mapper.Map<ClienteDTOe>(cliente);

            return CreatedAtAction(nameof(CriarCliente), new { id = cliente.Id }, novoCliente);
        }

        [HttpPut("Endereco")]
        public async Task<ActionResult<EnderecoClienteDTOe>> Endereco(EnderecoClienteDTOe endereco)
        {
            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState);
            }

            try
            {
                // PessoaId is copied after mapping so the owner comes straight from the DTO. A
                // missing Id means insert with a fresh key; a present Id means Update, which marks
                // every mapped property as modified.
                var entity = _mapper.Map<Endereco>(endereco);
                entity.PessoaId = endereco.PessoaId;

                if (!endereco.Id.HasValue)
                {
                    entity.Id = Guid.NewGuid();
                    _context.Enderecos.Add(entity);
                    await _context.SaveChangesAsync().ConfigureAwait(false);
                    // The 201 and 200 bodies are the Endereco entity itself, not a DTO.
                    return StatusCode(StatusCodes.Status201Created, entity);
                }
                else
                {
                    _context.Enderecos.Update(entity);
                    await _context.SaveChangesAsync().ConfigureAwait(false);
                    return StatusCode(StatusCodes.Status200OK, entity);
                }
            }
            catch (DbUpdateException ex)
            {
                // DbUpdateConcurrencyException derives from DbUpdateException, so an Update whose
                // Id matches no row also ends up here.
                return StatusCode(StatusCodes.Status500InternalServerError, "Erro ao salvar no banco de dados. Detalhes: " + ex.Message);
            }
            catch (Exception ex)
            {
                return StatusCode(StatusCodes.Status500InternalServerError, "Erro interno. Detalhes: " + ex.Message);
            }
        }

        [HttpDelete("remover-endereco/{idcliente}/{idendereco}")]
        public async Task<ActionResult> RemoverEndereco(Guid idcliente, Guid idendereco)
        {
            // Both ids must match, so an address that belongs to another client returns 404
            // instead of being removed.
            var endereco = await _context.Enderecos
                .FirstOrDefaultAsync(c => c.Id == idendereco && c.PessoaId == idcliente);

            if (endereco == null)
            {
                return NotFound();
            }

            _context.Remove(endereco);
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

                // A new contact with a null or empty Nome is stored as "EU"; on update Nome is
                // written exactly as sent.
                if (!contato.Id.HasValue)
                {
                    entity.Id = Guid.NewGuid();
                    if (entity.Nome == null || entity.Nome.Length == 0)
                        entity.Nome = "EU";
                    _context.Contatos.Add(entity);
                    await _context.SaveChangesAsync().ConfigureAwait(false);
                    return StatusCode(StatusCodes.Status201Created, entity);
                }
                else
                {
                    _context.Contatos.Update(entity);
                    await _context.SaveChangesAsync().ConfigureAwait(false);
                    return StatusCode(StatusCodes.Status200OK, entity);
                }
            }
            catch (Exception ex)
            {
                // One catch covers both database and mapping failures and returns only the
                // exception message.
                return StatusCode(StatusCodes.Status500InternalServerError, ex.Message);
            }


        }
        [HttpDelete("remover-contato/{idcliente}/{idcontato}")]
        public async Task<ActionResult> RemoverContato(Guid idcliente, Guid idcontato)
        {
            // Like RemoverEndereco, the contact must belong to idcliente or the result is 404.
            var contato = await _context.Contatos
                .FirstOrDefaultAsync(c => c.Id == idcontato && c.PessoaId == idcliente);

            if (contato == null)
            {
                return NotFound();
            }

            _context.Remove(contato);
            await _context.SaveChangesAsync();

            return NoContent();
        }


        [HttpDelete("{id}")]
        public async Task<ActionResult> Delete(Guid id)
        {
            // The Cliente flag is not checked, so any Pessoa with this id is removed.
            var clienteDB = await _context.Pessoas.FirstOrDefaultAsync(x => x.Id.Equals(id));
            if (clienteDB == null)
            {
                return NotFound();
            }
            _context.Remove(clienteDB);
            await _context.SaveChangesAsync();
            return NoContent();
        }
        [HttpGet()]
        public async Task<ActionResult<ClienteDTO>> Get(Guid? id = null)
        {
            // Passing 0 and 0 selects the unpaged branch: with id null the result is every client,
            // and with an id it is a list of zero or one.
            var clientes = await CarregarClientesAsync(id,0,0);

            return Ok(clientes);
        }

        /// <summary>
        /// A null Id becomes Guid.Empty, and both null and Guid.Empty lead to Add; any other Id
        /// leads to Update of every listed field.
        /// </summary>
        private async Task GravarEnderecoAsync(EnderecoClienteDTOe endereco)
        {
            var entity = new Endereco()
            {
                Id = endereco.Id ?? Guid.Empty,
                TipoEndereco = endereco.TipoEndereco,
                Logradouro = endereco.Logradouro,
                EndNum = endereco.EndNum,
                CEP = endereco.CEP,
                Complemento = endereco.Complemento,
                CidadeId = endereco.CidadeId,
                BairroId = endereco.BairroId
            };

            if (endereco.Id == Guid.Empty || endereco.Id == null)
            {
                _context.Enderecos.Add(entity);
            }
            else
            {
                _context.Enderecos.Update(entity);
            }

            await _context.SaveChangesAsync();
        }

        /// <summary>
        /// Builds the client query first and filters by id last. It then materializes the list, so
        /// the address and contact loops below can run one awaited query per client, one after
        /// another on the same context.
        /// </summary>
        private async Task<List<ClienteDTO>> CarregarClientesAsync(Guid? id, int skip, int take)
        {
            IQueryable<Pessoa> query;

            if (skip == 0 && take == 0)
            {
                query = _context.Pessoas.Where(c => c.Cliente == true).AsNoTracking();
            }
            else
            {
                // skip is treated as 1-based: skip=1 or skip=0 skips 0 rows, and skip=26 skips 25
                // rows before take is applied.
                query = _context.Pessoas.Where(c => c.Cliente == true).AsNoTracking().Skip(Math.Max(skip - 1, 0)).Take(take);
            }

            if (id != null)
            {
                // In the paged branch this filter applies after Skip and Take; the only caller
                // that passes an id uses 0 and 0, so there the filter covers every client.
                query = query.Where(c => c.Id == id);
            }

            // Projecting into ClienteDTO means only these columns are read, and the results are
            // not tracked.
            var clientes = await query.Select(c => new ClienteDTO
            {
                Id = c.Id,
                Numero = c.Numero,
                Nome = c.Nome,
                CPFCNPJ = c.CPFCNPJ,
                RGIE = c.RGIE,
                DataNasc = c.DataNasc,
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
            }).ToListAsync();


            foreach (var cliente in clientes)
            {
                // Each client costs one address query. A missing Cidade or UF becomes an empty
                // string, and EndNum is exposed as Numero.
                cliente.Enderecos = await _context.Enderecos.Where(p => p.PessoaId == cliente.Id)
             .Include(c => c.Cidade)
             .Select(p => new EnderecoDto
             {
                 Id = p.Id,
                 TipoEndereco = p.TipoEndereco,
                 Logradouro = p.Logradouro,
                 Numero = p.EndNum,
                 CEP = p.CEP,
                 Complemento = p.Complemento,
                 Cidade = p.Cidade != null ? p.Cidade.Nome : "",
                 UF = p.Cidade.UF != null ? p.Cidade.UF.Sigla : ""
             }).ToListAsync();
            }

            // Carregar os Contatos para cada cliente de forma assíncrona
            foreach (var cliente in clientes)
            {
                // Contacts are loaded the same way, one query per client, after all addresses have
                // been filled.
                cliente.Contatos = await _context.Contatos.Where(p => p.PessoaId == cliente.Id)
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
            }

            // ToListAsync yields a list, so callers receive an empty list rather than null when
            // nothing matches.
            return clientes;
        }

        [HttpPatch("{id}")]
        public async Task<ActionResult<CliPropDTO>> AtualizarCliente(Guid id, [FromBody] JsonPatchDocument<CliPropDTO> patchDocument)
        {
            if (patchDocument == null)
            {
                return BadRequest("O corpo da solicitação não pode ser nulo.");
            }

            // FindAsync returns a tracked entity, and the Cliente flag is not checked. The patch
            // is applied to a CliPropDTO copy, so only that DTO's properties can be patched.
            var clienteExistente = await _context.Pessoas.FindAsync(id);
            if (clienteExistente == null)
            {
                return NotFound();
            }

            var clienteDTO = _mapper.Map<CliPropDTO>(clienteExistente);

            // Invalid paths or values are recorded in ModelState instead of thrown, and the check
            // that follows turns them into a 400.
            patchDocument.ApplyTo(clienteDTO, ModelState);

            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState);
            }

            // Mapping onto the existing instance changes the tracked entity in place, so
            // SaveChangesAsync writes only the columns that changed.
            _mapper.Map(clienteDTO, clienteExistente);

            await _context.SaveChangesAsync();

            return Ok(clienteDTO);
        }
        [HttpPost("arquivo")]
        public async Task<ActionResult> PostDocumento(Guid id, IFormFile arquivo)
        {
            if (arquivo == null || arquivo.Length == 0)
                return BadRequest("Arquivo inválido");

            var pessoa = await _context.Pessoas.FindAsync(id);
            if (pessoa == null)
                return NotFound();

            // The whole upload is buffered in memory before it is stored as a byte array.
            using var stream = new MemoryStream();
            await arquivo.CopyToAsync(stream);

            var imagem = new PessoaArquivo
            {
                Id = Guid.NewGuid(),
                Numero = (_context.PessoaArquivos.Max(b => (int?)b.Numero) + 1) ?? 1,
                Documento = stream.ToArray(),
                PessoaId = id
            };

            _context.PessoaArquivos.Add(imagem);
            await _context.SaveChangesAsync();

            // The Location header points at GetDocumento for the person's id, and the body is the
            // entity including its bytes.
            return CreatedAtAction(nameof(GetDocumento), new { id = id }, imagem);
        }
        [HttpGet("arquivo/{id}")]
        public async Task<ActionResult<ArquivoDTO>> GetDocumento(Guid id)
        {
            // A missing person and a person with no files both return 404.
            var pessoa = await _context.Pessoas.FindAsync(id);
            if (pessoa == null)
                return NotFound();

            // Carregue os documentos relacionados à pessoa
            var pessoaArquivos = await _context.PessoaArquivos
                .Where(arquivo => arquivo.PessoaId == id)
                .ToListAsync();

            if (pessoaArquivos == null || pessoaArquivos.Count == 0)
                return NotFound();

            // Every file of the person is mapped to ArquivoDTO in a single list.
            var arquivoDTO = _mapper.Map<List<ArquivoDTO>>(pessoaArquivos);

            return Ok(arquivoDTO);
        }

    }
}
