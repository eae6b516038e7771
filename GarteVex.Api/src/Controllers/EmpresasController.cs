/*
 * Exposes the company (Empresa) API over the EF context `_context`. It lists and reads companies
 * with their person, administrator, accountant and address data, updates a company, uploads a
 * base64 certificate, registers a company together with an Identity user and e-mails that user a
 * six-digit code, registers a branch, inserts or updates an address, stores and lists logo files,
 * and deletes companies. The read actions first project the main DTOs in one query, then fill each
 * nested list with a separate query per company. Every creation path numbers new rows by reading
 * the current maximum Numero and adding one before inserting. GetEmpresaById is static and uses
 * Dapper with raw SQL against a connection string the caller passes in.
 */
using System.Security.Cryptography;
using AutoMapper;
using Dapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Npgsql;
using GarteVex.Application.DTOs;
using GarteVex.Application.DTOs.Empresa;
using GarteVex.Application.DTOs.PessoaDTO;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models;
using GarteVex.Domain.Models.Arquivos;
using GarteVex.Domain.Models.Cadastros;
using GarteVex.Domain.Models.Enums;
using GarteVex.SisUtil.Email;

namespace GarteVex.Controllers
{
    /// <summary>
    /// Resolves to api/Empresas, and every relative route below is appended to it.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Empresa-v1")]
    public class EmpresasController : ControllerBase
    {
        private readonly EFContext _context;
        private readonly EFContextControle _contextControle;
        private readonly IMapper _mapper;
        private readonly IConfiguration _configuration;
        private readonly UserManager<User> _userManager;
        private readonly IUrlHelperFactory _urlHelperFactory;
        public EmpresasController(EFContext context, EFContextControle contextControle, IConfiguration configuration, IMapper mapper, UserManager<User> userManager, IUrlHelperFactory urlHelperFactory)
        {
            _context = context;
            _contextControle = contextControle;
            _configuration = configuration;
            _mapper = mapper;
            _userManager = userManager;
            _urlHelperFactory = urlHelperFactory;
        }

        /// <summary>
        /// Uses no controller state, so it can be called without an instance; it returns null when
        /// no row matches the id.
        /// </summary>
        public static async Task<EmpresaDTO> GetEmpresaById(Guid? id, string connectionString)
        {
            var query = @"
                SELECT e.""Id"",
                       e.""Numero"",
                       p.""Nome"" RazaoSocial,
                       p.""Fantasia"",
                       p.""CPFCNPJ"",
                       e.""InscEstadual"",
                       e.""InscMunicipal"",
                       e.""PerfilSped"",
               
                       d.""Logradouro"",
                       d.""Id"",
                       d.""Numero"" NumEndereco,
                       d.""CEP"",
                       d.""Complemento"",
                       c.""Nome"" Cidade,
                       u.""Sigla"" UF,
                       e.""CRT"",
                       e.""AliqPIS"",
                       e.""AliqCOFINS"",
                       p0.""Nome"" Administrador,
                       p1.""Nome"" Contador,
                       e.""site"",
                       e.""email"",
                       e.""Certificado"",
                       e.""Ativo""
                FROM ""Empresas"" AS e
                     INNER JOIN ""Pessoas"" AS p ON e.""PessoaId"" = p.""Id""
                     LEFT JOIN ""Enderecos"" as d on p.""Id"" = d.""PessoaId""
                     LEFT JOIN ""Cidades"" as c on c.""Id"" = d.""CidadeId""
                     LEFT JOIN ""UFs"" as u on u.""Id"" = c.""UFId""
                     LEFT JOIN ""Pessoas"" AS p0 ON e.""AdministradorId"" = p0.""Id""
                     LEFT JOIN ""Pessoas"" AS p1 ON e.""ContadorId"" = p1.""Id""
                WHERE e.""Id"" = @id";

            // The connection is disposed when the method returns, which is why the query below is
            // buffered, so all rows are read before disposal.
            using var connection = new NpgsqlConnection(connectionString);
            connection.Open();

            // Multi-mapping splits each row at the Logradouro column: columns before it fill
            // EmpresaDTO, and Logradouro through Ativo fill EnderecoDTO, including the address Id
            // selected right after it.
            var result = await connection.QueryAsync<EmpresaDTO, EnderecoDTO, EmpresaDTO>(
                query,
                (empresa, endereco) =>
                {
                    // Dapper builds a fresh EmpresaDTO for every row, so each DTO starts with an
                    // empty list and gets at most that row's address; FirstOrDefault then keeps
                    // the first row's DTO.
                    if (empresa.Enderecos == null)
                    {
                        empresa.Enderecos = new List<EnderecoDTO>();
                    }
                    // Dapper can hand in a null address, which is skipped so the list stays empty
                    // instead of holding a null entry.
                    if (endereco != null)
                    {
                        empresa.Enderecos.Add(endereco);
                    }
                    return empresa;
                },
                new { id = id },
                null,
                true,
                "Logradouro"
            );
            return result.FirstOrDefault();
        }

        // GET: api/Empresas/..
        [HttpGet]
        public async Task<ActionResult> GetEmpresas()
        {
            // Runs as a single SQL projection. Casting to Guid? makes FirstOrDefault yield null
            // rather than Guid.Empty when a company has no administrator or accountant.
            var empresas = await _context.Empresas.Select(e => new EmpresaDTO
            {
                Id = e.Id,
                Numero = e.Numero,
                RazaoSocial = e.Pessoa.Nome,
                Fantasia = e.Pessoa.Fantasia,
                CPFCNPJ = e.Pessoa.CPFCNPJ,
                IM = e.IM,
                IE = e.IE,
                PerfilSped = e.PerfilSped,
                CRT = e.CRT,
                AliqPIS = e.AliqPIS,
                AliqCOFINS = e.AliqCOFINS,
                Site = e.site,
                Email = e.email,
                Ativo = e.Ativo,
                AdministradorId = e.Administrador.Select(a => (Guid?)a.PessoaId).FirstOrDefault(),
                ContadorId = e.Contador.Select(c => (Guid?)c.PessoaId).FirstOrDefault(),
            }).ToListAsync();

            // Issues one query per company. A null AdministradorId matches no Pessoa, so that
            // company gets an empty list rather than an error.
            foreach (var empresa in empresas)
            {
                var administradores = await _context.Pessoas
                    .Where(p => p.Id == empresa.AdministradorId)
                    .Select(p => new AdministradorDto
                    {
                        Id = p.Id,
                        Nome = p.Nome
                    })
                    .ToListAsync();

                empresa.Administradores = administradores;
            }
            foreach (var empresa in empresas)
            {
                var contadores = await _context.Pessoas
                    .Where(p => p.Id == empresa.ContadorId)
                    .Select(p => new ContadorDto
                    {
                        Id = p.Id,
                        Nome = p.Nome
                    })
                    .ToListAsync();

                empresa.Contadores = contadores;
            }
            // Each company costs four extra round trips in total, so a list of 3 companies runs 1
            // + 3 × 4 = 13 queries.
            foreach (var empresa in empresas)
            {
                var idPessoa = await _context.Empresas.Where(e => e.Id == empresa.Id)
                    .Select(e => e.Pessoa.Id)
                    .FirstOrDefaultAsync();
                // One company whose Pessoa id cannot be resolved makes the whole request return
                // 404, and the data already built for the other companies is dropped.
                if (idPessoa == Guid.Empty)
                {
                    return NotFound();
                }

                // City name and UF acronym are read through navigations, which EF turns into joins
                // inside this projection.
                var enderecos = await _context.Enderecos.Where(p => p.PessoaId == idPessoa).Include(c => c.Cidade)
                    .Select(p => new EnderecoDTO
                    {
                        Id = p.Id,
                        TipoEndereco = p.TipoEndereco,
                        Logradouro = p.Logradouro,
                        Numero = p.EndNum,
                        CEP = p.CEP,
                        Complemento = p.Complemento,
                        Cidade = p.Cidade.Nome,
                        UF = p.Cidade.UF.Sigla,
                    }).ToListAsync();

                empresa.Enderecos = enderecos;
            }

            if (empresas == null)
            {
                return NotFound();
            }

            // An empty table yields 200 with an empty JSON array.
            return Ok(empresas);
        }

        // GET: api/Empresas/5
        [HttpGet("{id}")]
        public async Task<ActionResult> GetEmpresa(Guid id)
        {
            // Keeps the list shape of GetEmpresas, so the response body is an array holding zero
            // or one company rather than a single object.
            var empresa = await _context.Empresas.Where(e => e.Id == id)
            .Select(e => new EmpresaDTO
            {
                Id = e.Id,
                Numero = e.Numero,
                RazaoSocial = e.Pessoa.Nome,
                Fantasia = e.Pessoa.Fantasia,
                CPFCNPJ = e.Pessoa.CPFCNPJ,
                IM = e.IM,
                IE = e.IE,
                PerfilSped = e.PerfilSped,
                CRT = e.CRT,
                AliqPIS = e.AliqPIS,
                AliqCOFINS = e.AliqCOFINS,
                Site = e.site,
                Email = e.email,
                Ativo = e.Ativo,
                AdministradorId = e.Administrador.Select(a => (Guid?)a.PessoaId).FirstOrDefault(),
                ContadorId = e.Contador.Select(c => (Guid?)c.PessoaId).FirstOrDefault(),
            }).ToListAsync();

            foreach (var emp in empresa)
            {
                var administradores = await _context.Pessoas
                    .Where(p => p.Id == emp.AdministradorId)
                    .Select(p => new AdministradorDto
                    {
                        Id = p.Id,
                        Nome = p.Nome
                    })
                    .ToListAsync();

                emp.Administradores = administradores;
            }
            foreach (var emp in empresa)
                {
                    var contadores = await _context.Pessoas
                        .Where(p => p.Id == emp.ContadorId)
                        .Select(p => new ContadorDto
                        {
                            Id = p.Id,
                            Nome = p.Nome
                        })
                        .ToListAsync();

                    emp.Contadores = contadores;
                }
                foreach (var c in empresa)
                {
                    var idPessoa = await _context.Empresas.Where(e => e.Id == c.Id)
                        .Select(e => e.Pessoa.Id)
                        .FirstOrDefaultAsync();

                    // Unlike the list endpoint, this projection fills only street, number, CEP and
                    // complement, so address Id, type, city and UF come back with default values.
                    var enderecos = await _context.Enderecos.Where(p => p.PessoaId == idPessoa)
                        .Select(p => new EnderecoDTO
                        {
                            Logradouro = p.Logradouro,
                            Numero = p.EndNum,
                            CEP = p.CEP,
                            Complemento = p.Complemento,
                        }).ToListAsync();

                    c.Enderecos = enderecos;
                }

            // Checked after the loops, which simply do nothing when the list is empty.
            if (empresa.Count == 0)
            {
                return NotFound();
            }

            return Ok(empresa);
        }

        // PUT: api/Empresas/5
        [HttpPut("{id}")]
        public async Task<IActionResult> PutEmpresa(Guid id, EmpresaDTO filial)
        {
            // The route id and the body Id must agree. Otherwise the request is rejected before
            // anything is loaded.
            if (id != filial.Id)
            {
                return BadRequest();
            }

            // FindAsync returns the tracked entity, AutoMapper copies the DTO onto it, and setting
            // Modified writes every mapped column, not just the changed ones.
            _context.Entry(_mapper.Map(filial, await _context.Empresas.FindAsync(id))).State = EntityState.Modified;

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // A concurrency failure becomes 404 only when the row no longer exists; any other
                // cause is rethrown to the pipeline.
                if (!EmpresaExists(id))
                {
                    return NotFound();
                }
                else
                {
                    throw;
                }
            }

            return NoContent();
        }

        [HttpPut("certificado-digital")]
        public async Task<IActionResult> CertificadoDigital(CertificadoDto certificado)
        {
            if (!ModelState.IsValid)
                return BadRequest(ModelState);

            // The company is matched by its Pessoa's CPFCNPJ, not by id, so the certificate's CNPJ
            // must already belong to a registered company.
            var empresa = await _context.Empresas
                .Include(p => p.Pessoa)
                .FirstOrDefaultAsync(e => e.Pessoa.CPFCNPJ == certificado.CPFCNPJ);
            if (empresa == null)
            {
                return UnprocessableEntity(new { message = $"Não há empresa configurada com este cnpj" });
            }

            // Uploading a certificate always marks the company inactive.
            empresa.Ativo = false;
            empresa.Senha = certificado.Senha;

            // Invalid base64 makes Convert.FromBase64String throw a FormatException, which this
            // action does not catch.
            var certificadoBytes = Convert.FromBase64String(certificado.Certificado64);
            empresa.Certificado = certificadoBytes;

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                throw;
            }

            // Reuses GetEmpresa, so the caller gets the same one-element array that endpoint
            // returns.
            return await GetEmpresa(empresa.Id);
        }

        [AllowAnonymous]
        [HttpPost("registrar-empresa")]
        public async Task<ActionResult<EmpresaDTOe>> RegistrarEmpresa(EmpresaDTOe empresa)
        {
            if (!ModelState.IsValid)
                return BadRequest(ModelState);

            try
            {
                var user = new User
                {
                    Nome = empresa.Nome,
                    CNPJCPF = empresa.CNPJ,
                    Empresa = empresa.Empresa,
                    Telefone = empresa.Telefone,
                    UserName = empresa.Email,
                    Email = empresa.Email,
                    EmailConfirmed = false,
                    PhoneNumberConfirmed = false,
                };
                // Only a legal-entity Pessoa with this CNPJ that already has an Empresa blocks
                // registration. A Pessoa without a company passes, and a second Pessoa with the
                // same CNPJ is created below.
                var cadastrada = await _context.Pessoas.FirstOrDefaultAsync(
                    e => e.CPFCNPJ == user.CNPJCPF && e.FisJur == TipoPessoa.pJuridica
                );
                if (cadastrada != null)
                {
                    var empresaExistente = await _context.Empresas.FirstOrDefaultAsync(e => e.PessoaId == cadastrada.Id);
                    if (empresaExistente != null)
                    {
                        return StatusCode(StatusCodes.Status401Unauthorized, "Este CNPJ já está cadastrado!");
                    }
                }
                // Valida se a senha e confirmação são iguais
                if (empresa.Senha != empresa.ConfirmarSenha)
                {
                    // Checked before CreateAsync so that a mismatch leaves no Identity user
                    // behind.
                    return BadRequest("A senha e a confirmação de senha não coincidem.");
                }
                // Identity applies its own user and password validators; when they fail, the
                // IdentityResult with its errors is returned as 400.
                var result = await _userManager.CreateAsync(user, empresa.Senha);
                if (result.Succeeded)
                {
                    // Numero is the table maximum plus one, computed synchronously; on an empty
                    // table Max returns null and the value falls back to 1. Example: a maximum of
                    // 41 gives 42.
                    var pessoa = new Pessoa
                    {
                        Numero = _context.Pessoas.Max(b => (int?)b.Numero + 1) ?? 1,
                        Nome = empresa.Nome,
                        FisJur = TipoPessoa.pJuridica,
                        CPFCNPJ = empresa.CNPJ
                    };
                    // The per-company connection string names its database after the CNPJ.
                    var empresasup = new Empresa
                    {
                        Pessoa = pessoa,
                        Numero = _context.Empresas.Max(b => (int?)b.Numero + 1) ?? 1,
                        ConnectionString = $"Host=localhost;Port=5432;Username=postgres;Password=CHANGE_ME;Database={empresa.CNPJ};Include Error Detail=true"
                    };
                    _context.Pessoas.Add(pessoa);
                    _context.Empresas.Add(empresasup);
                    // Reading the Id works only after Add, because EF Core assigns client-side
                    // Guid keys when the entity is added; moving this line above Add would copy
                    // Guid.Empty.
                    empresa.Id = empresasup.Id;
                    // Links the new Identity user to the company. Identity keeps user ids as
                    // strings, hence the Guid.Parse.
                    var usuarioEmpresa = new UsuarioEmpresa
                    {
                        Numero = 0,
                        EmpresaId = empresa.Id,
                        UsuarioId = Guid.Parse(user.Id)
                    };
                    _context.UsuariosEmpresas.Add(usuarioEmpresa);
                    // One SaveChangesAsync writes the Pessoa, the Empresa and the user link
                    // together. The Identity user was already created, and it remains if this step
                    // throws.
                    await _context.SaveChangesAsync();
                    
                    // Geração e armazenamento do código de validação
                    int validationCodeInt = RandomNumberGenerator.GetInt32(100000, 999999);
                    var validationCode = validationCodeInt.ToString();
                    
                    // Stored as an Identity authentication token under provider "Default" and name
                    // "ValidationCode", so a later call for the same user replaces the earlier
                    // code.
                    await _userManager.SetAuthenticationTokenAsync(user, "Default", "ValidationCode", validationCode);

                    // Envio de email com o código de validação
                    var mensagem = $"Seu código de validação é: {validationCode}";
                    // If sending fails, the catch below returns 500 even though the user and
                    // company are already saved.
                    await ServicoEmail.EnviaEmailAsync(user.Email, user.UserName, "Código de Validação GarteVex", mensagem);

                    // Returns the request DTO with its Id filled in from the new company.
                    return StatusCode(StatusCodes.Status201Created, empresa);
                }
                else
                {
                    return BadRequest(result);
                }

            }
            catch (Exception ex)
            {
                // Any exception is reported as 500 with only its message text.
                return StatusCode(StatusCodes.Status500InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// The two route attributes make this action answer both POST api/Empresas and POST
        /// api/Empresas/cadastrar-filial.
        /// </summary>
        [AllowAnonymous]
        [HttpPost]
        [HttpPost("cadastrar-filial")]
        public async Task<ActionResult<FilialDTOe>> PostFilial([FromBody] FilialDTOe filial)
        {
            if (!ModelState.IsValid)
                return BadRequest(ModelState);

            try
            {
                // This check is broader than in RegistrarEmpresa. Any Pessoa with this CNPJ,
                // physical or legal, blocks the branch with 401.
                var cadastrada = await _context.Pessoas.Where(e => e.CPFCNPJ == filial.CNPJ).ToListAsync();
                if (cadastrada.Count > 0)
                {
                    return StatusCode(StatusCodes.Status401Unauthorized, "Este CNPJ já está cadastrado!");
                }

                var pessoa = new Pessoa
                {
                    Numero = _context.Pessoas.Max(b => (int?)b.Numero + 1) ?? 1,
                    Nome = filial.Nome,
                    FisJur = TipoPessoa.pJuridica,
                    CPFCNPJ = filial.CNPJ
                };
                // The branch is flagged as Filial and points to its head office through Matriz. No
                // Identity user or UsuarioEmpresa link is created here.
                var empresa = new Empresa
                {
                    Pessoa = pessoa,
                    Numero = _context.Empresas.Max(b => (int?)b.Numero + 1) ?? 1,
                    Filial = true,
                    Matriz = filial.IdEmpresa,
                    ConnectionString = $"Host=localhost;Port=5432;Username=postgres;Password=CHANGE_ME;Database={filial.CNPJ};Include Error Detail=true"
                };
                _context.Pessoas.Add(pessoa);
                _context.Empresas.Add(empresa);
                await _context.SaveChangesAsync();
                return StatusCode(StatusCodes.Status201Created, filial);
            }
            catch (Exception ex)
            {
                return StatusCode(StatusCodes.Status500InternalServerError, ex.Message);
            }
        }

        [Authorize]
        [HttpPut("endereco")]
        public async Task<ActionResult<EnderecoEmpresaDTOe>> Endereco(EnderecoEmpresaDTOe endereco)
        {
            if (!ModelState.IsValid)
                return BadRequest(ModelState);

            try
            {
                // Addresses belong to the company's Pessoa, so the company id is first resolved to
                // that Pessoa id.
                var idPessoa = await _context.Empresas
                   .Where(e => e.Id == endereco.EmpresaId)
                   .Select(e => e.Pessoa.Id)
                   .FirstOrDefaultAsync();
                if (idPessoa == Guid.Empty)
                {
                    return NotFound();
                }
                // A null Id becomes Guid.Empty, so Add lets EF generate a new key.
                var endereco1 = new Endereco
                {
                    Id = endereco.Id ?? Guid.Empty,
                    PessoaId = idPessoa,
                    TipoEndereco = endereco.TipoEndereco,
                    Logradouro = endereco.Logradouro,
                    EndNum = endereco.EndNum,
                    CEP = endereco.CEP,
                    Complemento = endereco.Complemento,
                    CidadeId = endereco.CidadeId,
                    BairroId = endereco.BairroId
                };
                // Both null and Guid.Empty mean insert; any other Id means update.
                if (endereco.Id == null || endereco.Id == Guid.Empty)
                {
                    _context.Enderecos.Add(endereco1);
                }
                else
                {
                    // Update attaches the new object and marks all properties modified, so fields
                    // missing from the request are written as null or default.
                    _context.Enderecos.Update(endereco1);
                }
                // Uses the synchronous SaveChanges inside this async action.
                _context.SaveChanges();

                // Returns 201 with the entity for both inserts and updates.
                return StatusCode(StatusCodes.Status201Created, endereco1);
            }
            catch (Exception ex)
            {
                return StatusCode(StatusCodes.Status500InternalServerError, ex.Message);
            }
        }

        /// <summary>
        /// The route has no id segment, so the company id binds from the query string and the file
        /// from the form.
        /// </summary>
        [HttpPost("logo")]
        public async Task<ActionResult> PostDocumento(Guid id, IFormFile arquivo)
        {
            if (arquivo == null || arquivo.Length == 0)
                return BadRequest("Arquivo inválido");

            // Obtém o cliente pela ID
            var empresa = await _context.Empresas.FindAsync(id);
            if (empresa == null)
                return NotFound();
            var cliente = await _context.Pessoas.FindAsync(empresa.PessoaId);
            if (cliente == null)
                return NotFound();

            // Lê o arquivo e armazena em um MemoryStream
            using (var stream = new MemoryStream())
            {
                // The whole upload is buffered in memory before being stored as a byte array.
                await arquivo.CopyToAsync(stream);

                // Cria uma nova instância da entidade PessoaArquivo
                var imagem = new PessoaArquivo
                {
                    Id = Guid.NewGuid(),
                    Numero = _context.PessoaArquivos.Max(b => (int?)b.Numero + 1) ?? 1,
                    Documento = stream.ToArray(),
                    PessoaId = cliente.Id
                };

                // Salva a imagem no contexto da base de dados
                _context.PessoaArquivos.Add(imagem);
                await _context.SaveChangesAsync();

                // Retorna a URL para recuperar a imagem
                return CreatedAtAction(nameof(GetDocumento), new { id }, imagem);
            }
        }

        /// <summary>
        /// Takes the company id, not a file id.
        /// </summary>
        [HttpGet("logo/{id}")]
        public async Task<ActionResult<ArquivoDTO>> GetDocumento(Guid id)
        {
            var empresa = await _context.Empresas.FindAsync(id);
            if (empresa == null)
                return NotFound();
            // Files hang off the company's Pessoa, so the Pessoa must exist as well.
            var cliente = await _context.Pessoas.FindAsync(empresa.PessoaId);
                if (cliente == null)
                return NotFound();

            // Returns every file stored for that Pessoa, not only the latest one.
            var arquivos = await _context.PessoaArquivos
             .Where(arquivo => arquivo.PessoaId == cliente.Id)
             .ToListAsync();

            if (arquivos == null || arquivos.Count == 0)
                return NotFound();

            var arquivosDto = _mapper.Map<List<ArquivoDTO>>(arquivos);

            return Ok(arquivosDto);
        }

        // DELETE: api/Empresas/5
        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteEmpresa(Guid id)
        {
            if (_context.Empresas == null)
            {
                return NotFound();
            }
            // FindAsync checks tracked entities first and then queries by primary key.
            var empresa = await _context.Empresas.FindAsync(id);
            if (empresa == null)
            {
                return NotFound();
            }

            // Only the Empresa row is removed explicitly. What happens to its Pessoa depends on
            // the model's delete configuration.
            _context.Empresas.Remove(empresa);
            await _context.SaveChangesAsync();

            return NoContent();
        }

        private bool EmpresaExists(Guid id)
        {
            // The null-conditional makes a null DbSet count as not found. The check runs as a
            // synchronous query.
            return (_context.Empresas?.Any(e => e.Id == id)).GetValueOrDefault();
        }
    }
}
