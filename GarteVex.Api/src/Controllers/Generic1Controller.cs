/*
 * Generic REST controller for any entity type: paged and full reads, create, update and delete,
 * plus CSV export and import. Reads and exports look up a DTO type at runtime by appending "DTOs"
 * to the entity's type name in the GarteVex.Application assembly, falling back to TEntityDTOs.
 * Entities are loaded with IncludeAllRelated and mapped to that DTO type through AutoMapper.
 * Create and import give each new row a sequential Numero based on the table's current maximum.
 * Every action works through the DbSet taken from the injected EFContext.
 */
using GarteVex.Application.DTOs.Interfaces;
using AutoMapper;
using CsvHelper;
using CsvHelper.Configuration;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;
using GarteVex.Application.DTOs;
using GarteVex.Application.Mappings;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models;
using System.Globalization;
using System.Net.Http;

namespace GarteVex.Controllers;

[ApiController]
public class Generic1Controller<TEntity, TEntityDTOe, TEntityDTOs> : ControllerBase
    where TEntity : class, IEntity where TEntityDTOe : class, IEntityDTO where TEntityDTOs : class, IEntityDTO
{
    protected EFContext _context { get; set; }
    protected DbSet<TEntity> _dbSet;
    private readonly IMapper _mapper;


    public Generic1Controller(EFContext context, IMapper mapper)
    {
        _context = context;
        // The set is taken once per controller instance and shared by all actions below.
        _dbSet = context.Set<TEntity>();
        _mapper = mapper;
    }


    [HttpGet("{skip:int}/{take:int}")]
    public async Task<ActionResult<List<TEntityDTOs>>> Get(int skip = 1, int take = 25)
    {
        // Requests for more than 25 rows are rejected, so the page figures below, which divide by
        // 25, match the largest allowed page size.
        if (take > 25)
        {
            return BadRequest("Somente 25 Registros podem ser retornados a cada solicitãção.");
        }

        var total = await _dbSet.AsNoTracking().CountAsync();
        // Example: 60 rows gives ceil(60/25) = 3 pages, and skip = 26 gives page ceil(26/25) = 2.
        var pages = (int)Math.Ceiling((double)total / 25);
        var page = (int)Math.Ceiling((double)skip / 25);

        var viewClassName = typeof(TEntity).Name;
        var viewTypeName = viewClassName + "DTOs";

        // Type.GetType returns null for an unknown name, so the generic DTO parameter is used when
        // no class follows the naming convention.
        var dtoType = Type.GetType($"GarteVex.Application.DTOs.{viewTypeName}, GarteVex.Application") ?? typeof(TEntityDTOs);

        var records = await _dbSet.IncludeAllRelated()
        .AsNoTracking()
        .Skip(Math.Max(skip - 1, 0))
        .Take(take)
        .ToListAsync();

        // The runtime-typed Map overload is needed because dtoType is only known as a Type, and
        // Select is lazy, so mapping runs when the response is serialized.
        var dtos = records.Select(record => _mapper.Map(record, typeof(TEntity), dtoType));

        return Ok(new { total, page, pages, skip, take, rows = dtos });
    }

    [HttpGet]
    public virtual async Task<ActionResult> Get(Guid? id = null)
    {
        var viewClassName = typeof(TEntity).Name;
        var viewTypeName = viewClassName + "DTOs";

        var dtoType = Type.GetType($"GarteVex.Application.DTOs.{viewTypeName}, GarteVex.Application") ?? typeof(TEntityDTOs);

        List<TEntity> records;
        // With no id every row is returned; with an id the result is a list holding zero or one
        // match, and an empty list still returns 200.
        if (id == null)
        {
            records = await _dbSet.IncludeAllRelated().ToListAsync();
        }
        else
        {
            records = await _dbSet.IncludeAllRelated().Where(x => x.Id == id).ToListAsync();
        }

        if (records == null)
        {
            return NotFound();
        }

        if (dtoType == null)
        {
            return Ok(records);
        }

        var dto = records.Select(record => _mapper.Map(record, typeof(TEntity), dtoType));
        return Ok(dto);
    }

    [HttpPost]
    public virtual async Task<ActionResult<TEntityDTOe>> Post(TEntityDTOe item)
    {
        try
        {
            // An empty Guid means the client sent no id, so one is generated before mapping.
            if (item.Id == Guid.Empty)
            {
                item.Id = Guid.NewGuid();
            }

            if (item.Numero == 0)
            {
                // The int? cast makes Max return null on an empty table, so the first record gets
                // 1; if the current maximum is 7, the new item gets 8. A non-zero Numero sent by
                // the client is kept.
                item.Numero = _dbSet.Max(b => (int?)b.Numero + 1) ?? 1;
            }

            var entity = _mapper.Map(item, typeof(TEntityDTOe), typeof(TEntity));
            _dbSet.Add((TEntity)entity);

            await _context.SaveChangesAsync();
            // The mapped entity is returned through TEntityDTOs, not the runtime-resolved type
            // used by the read actions.
            var returnDTO = _mapper.Map<TEntityDTOs>(entity);
            return Ok(returnDTO);
        }
        catch (Exception e)
        {
            return StatusCode(StatusCodes.Status500InternalServerError, $"Ocorreu um erro interno{e.Message}\n{e.InnerException}");
        }
    }


    [HttpPut]
    public virtual async Task<ActionResult<TEntity>> Put(TEntity item)
    {

        // Attaching with state Modified makes SaveChanges update every column of the row with the
        // posted values, without loading it first.
        _dbSet.Attach(item).State = EntityState.Modified;
        await _context.SaveChangesAsync();

        return item;
    }

    /// <summary>
    /// Both attributes apply, so the caller needs one of the listed roles and must also satisfy the
    /// "delete" policy.
    /// </summary>
    [Authorize(Roles = "admin, gerente, usuario, vendedor")]
    [Authorize(Policy = "delete")]
    [HttpDelete("{id}")]
    public async Task<ActionResult> Delete(Guid id)
    {
        var record = await _dbSet.FirstOrDefaultAsync(x => x.Id.Equals(id));
        if (record == null)
        {
            return NotFound();
        }
        else
        {
            _context.Remove(record);
            await _context.SaveChangesAsync();
            return Ok();
        }
    }



    [Authorize(Policy = "read")]
    [HttpPost("ExportarCSV")]
    public virtual async Task<IActionResult> ExportarCSV(int skip = 0, int take = 25)
    {
        // Get the DTO type
        var viewClassName = typeof(TEntity).Name;
        var viewTypeName = viewClassName + "DTOs";
        // Here skip is 0-based, unlike the paged Get.
        var dtoType = Type.GetType($"GarteVex.Application.DTOs.{viewTypeName}, GarteVex.Application") ?? typeof(TEntityDTOs);

        if (dtoType == null)
        {
            return BadRequest("DTO não encontrado");
        }

        var config = new CsvConfiguration(CultureInfo.InvariantCulture)
        {
            Delimiter = ","
        };
        // Generate the CSV string
        using (var memoryStream = new MemoryStream())
        {
            using (var writer = new StreamWriter(memoryStream))
            using (var csv = new CsvWriter(writer, config, leaveOpen: false))
            {
                // The header row comes from the DTO type's members, so columns follow the resolved
                // DTO even when a record has no rows.
                csv.WriteHeader(dtoType); // Escreve automaticamente os headers do DTO
                csv.NextRecord();

                var records = await _dbSet.IncludeAllRelated()
                    .Skip(skip)
                    .Take(take)
                    .ToListAsync();

                var dtos = records.Select(record => _mapper.Map(record, typeof(TEntity), dtoType));

                foreach (var dto in dtos)
                {
                    csv.WriteRecord(dto); // Escreve o DTO no formato CSV
                    csv.NextRecord();
                }

                // Flushing pushes buffered text into the memory stream before its bytes are
                // copied, otherwise the file could come out truncated or empty.
                writer.Flush();

                var byteArray = memoryStream.ToArray();
                var contentType = "text/csv";
                var fileName = typeof(TEntity).Name + ".csv";
                return File(byteArray, contentType, fileName);
            }
        }
    }

    [HttpPost("ImportarCSV")]
    [Authorize(Roles = "admin, gerente, usuario, vendedor")]
    [Authorize(Policy = "create")]
    public virtual async Task<ActionResult> ImportarCSV(IFormFile file)
    {
        try
        {
            using var memoryStream = new MemoryStream();
            await file.CopyToAsync(memoryStream); // Copia o arquivo enviado para a memória
            memoryStream.Position = 0; // Reinicia o fluxo para leitura

            var csvConfig = new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                HasHeaderRecord = true, // Considera a primeira linha como cabeçalho
                Delimiter = ",", // Define o delimitador
            };

            // Tipo do DTO para a leitura
            var viewClassName = typeof(TEntity).Name;
            // The suffix here is "Dto", not "DTOs", and the fallback is the TEntityDTOe parameter.
            var viewTypeName = viewClassName + "Dto";
            var dtoType = Type.GetType($"GarteVex.Application.DTOs.{viewTypeName}, GarteVex.Application") ?? typeof(TEntityDTOe);

            if (dtoType == null)
            {
                return BadRequest("DTO não encontrado");
            }

            using var reader = new StreamReader(memoryStream);
            using var csv = new CsvReader(reader, csvConfig);
            // Registers the converter used for every DateTime column read from the file.
            csv.Context.TypeConverterCache.AddConverter<DateTime>(new CustomDateTimeConverter());

            // Ler registros como DTOs e mapear para a entidade
            var dtos = csv.GetRecords(dtoType).ToList();
            using var transaction = await _context.Database.BeginTransactionAsync(); // Inicia uma transação

            try
            {
                // Starts from the current maximum, or 0 on an empty table, so imported rows
                // continue the sequence: with a maximum of 10 and three rows, they get 11, 12 and
                // 13.
                int nextNumber = await _context.Set<TEntity>().MaxAsync(b => (int?)b.Numero) ?? 0;

                foreach (var dto in dtos)
                {
                    var entity = (TEntity)Activator.CreateInstance(typeof(TEntity)); // Cria uma nova instância de TEntity
                    _mapper.Map(dto, entity); // Mapeia de DTO para a entidade
                    // Every imported row gets a fresh id, so any id in the file is replaced.
                    entity.Id = Guid.NewGuid();
                    entity.Numero = nextNumber + 1;
                    _dbSet.Add(entity);
                    nextNumber++;
                }

                // All rows are saved in one SaveChanges inside the transaction, so a failure
                // leaves none of them stored.
                await _context.SaveChangesAsync();
                await transaction.CommitAsync(); // Confirma a transação se tudo deu certo

                return Ok();
            }
            catch (Exception)
            {
                await transaction.RollbackAsync(); // Reverte todas as alterações em caso de erro
                // Rethrowing after rollback lets the outer handler turn the error into a 500
                // response carrying the message.
                throw;
            }
        }
        catch (Exception ex)
        {
            return StatusCode(StatusCodes.Status500InternalServerError, ex.Message);
        }
    }
}
