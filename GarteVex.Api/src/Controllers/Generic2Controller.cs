/*
 * Exposes CRUD-style HTTP endpoints for any entity type implementing IEntity, using the EF Core
 * set taken from the context in the constructor. The read actions return a page or a full list,
 * and map results to a DTO when a type named after the entity plus "Dto" exists in the application
 * assembly. CSV export maps a slice of rows to that DTO, while CSV import maps DTO rows onto new
 * entities and saves them inside one transaction. Delete loads a single record by id before
 * removing it.
 */
using System.Globalization;
using System.Linq.Expressions;
using AutoMapper;
using CsvHelper;
using CsvHelper.Configuration;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using GarteVex.Application.Mappings;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models;

namespace GarteVex.Controllers;

[ApiController]
public class Generic2Controller<TEntity> : ControllerBase where TEntity : class, IEntity
{
    /// <summary>
    /// Set for TEntity shared by every action; changes made through it are persisted by
    /// SaveChangesAsync on _context.
    /// </summary>
    protected DbSet<TEntity> _dbSet;
    private readonly IMapper _mapper;

    protected EFContext _context { get; set; }

    public Generic2Controller(EFContext context, IMapper mapper)
    {
        _context = context;
        _dbSet = context.Set<TEntity>();
        _mapper = mapper;
    }

    [HttpGet("{skip:int}/{take:int}")]
    public async Task<ActionResult<List<TEntity>>> Get(int skip = 1, int take = 25)
    {
        if (take > 25)
            return BadRequest("Somente 25 Registros podem ser retornados a cada solicitãção.");

        var total = await this._dbSet.AsNoTracking().CountAsync();
        // The page count uses a fixed size of 25, not take; for example, a total of 60 gives
        // ceiling(2.4) = 3.
        var pages = (int)Math.Ceiling(total / (double)25);
        // Derived from skip alone; for example, skip 30 gives ceiling(1.2) = 2.
        var page = (int)Math.Ceiling(skip / (double)25);

        // skip is treated as 1-based, so skip 1 and skip 0 both start at the first row.
        var entities = await this._dbSet.AsNoTracking().Skip(Math.Max(skip - 1, 0)).Take(take).ToListAsync();

        return Ok(new { total, page, pages, skip, take, entities });
    }

    [HttpGet]
    public virtual async Task<ActionResult> Get(Guid? id = null)
    {
        var className = typeof(TEntity).Name;
        var dtoExpectedName = $"{className}Dto";
        // Type.GetType with an assembly-qualified name yields null when no such DTO exists, and
        // the unmapped entities are then returned.
        var dtoType = Type.GetType($"GarteVex.Application.DTOs.{dtoExpectedName}, GarteVex.Application");

        // Without an id every row is read untracked; with an id the filtered query is tracked, and
        // an empty list is still returned with Ok.
        var entities = id == null ? await _dbSet.AsNoTracking().ToListAsync() :
                        await _dbSet.Where(x => x.Id == id).ToListAsync();

        if (entities == null)
            return NotFound();

        if (dtoType == null)
            return Ok(entities);

        // Select is lazy, so the mapping to the DTO runs while the response is serialized.
        var dtoRecords = entities.Select(record => _mapper.Map(record, typeof(TEntity), dtoType));
        return Ok(dtoRecords);
    }

    [Authorize(Roles = "admin, gerente, usuario, vendedor")]
    [Authorize(Policy = "delete")]
    [HttpDelete("{id}")]
    public async Task<ActionResult> Delete(Guid id)
    {
        // The record is loaded first so that a missing id returns 404 instead of failing on save.
        var record = await _dbSet.FirstOrDefaultAsync(x => x.Id.Equals(id));

        if (record is null)
            return NotFound();

        _context.Remove(record);
        await _context.SaveChangesAsync();
        
        return Ok();
    }
    
    [Authorize(Policy = "read")]
    [HttpPost("ExportarCSV")]
    public virtual async Task<IActionResult> ExportarCSV(int skip = 0, int take = 25)
    {
        var className = typeof(TEntity).Name;
        var dtoExpectedName = $"{className}Dto";
        var dtoType = Type.GetType($"GarteVex.Application.DTOs.{dtoExpectedName}, GarteVex.Application");

        // Export requires a DTO, because the header and each row are written from the DTO's
        // members.
        if (dtoType == null)
            return BadRequest("DTO não encontrado");

        // Definir os dados para exportação
        var data = await _dbSet.Skip(skip).Take(take).ToListAsync();

        // Invariant culture keeps number and date formatting independent of the server locale.
        var config = new CsvConfiguration(CultureInfo.InvariantCulture)
        { Delimiter = "," };

        // Preparar o CSV com CsvHelper
        using (var memoryStream = new MemoryStream())
        using (var writer = new StreamWriter(memoryStream))
        using (var csv = new CsvWriter(writer, config, leaveOpen: false))
        {
            // Escrever cabeçalho
            csv.WriteHeader(dtoType);
            // Ends the header row so that data starts on the next line.
            csv.NextRecord();

            // Escrever dados
            foreach (var record in data.Select(record => _mapper.Map(record, typeof(TEntity), dtoType)))
            {
                csv.WriteRecord(record);
                csv.NextRecord();
            }

            // Garantir que os dados estejam gravados no stream
            writer.Flush();

            // Retornar o CSV como arquivo para download
            var arquivo = memoryStream.ToArray();
            var format = "text/csv";
            var name = $"{typeof(TEntity).Name}.csv";

            // The bytes were already copied out by ToArray, so disposing the streams afterwards
            // does not affect the file.
            return File(arquivo, format, name);
        }
    }
    
    [HttpPost("ImportarCSV")]
    [Authorize(Roles = "admin, gerente, usuario, vendedor")]
    [Authorize(Policy = "create")]
    public virtual async Task<ActionResult> ImportarCSV(IFormFile file)
    {
        // Ler o arquivo temporariamente em memória
        using var memory = new MemoryStream();
        await file.CopyToAsync(memory);
        // The copy leaves the position at the end, so it is rewound for the reader.
        memory.Position = 0;

        var config = new CsvConfiguration(CultureInfo.InvariantCulture)
        {
            HasHeaderRecord = true,
            Delimiter = ","
        };

        var className = typeof(TEntity).Name;
        var dtoExpectedName = className + "Dto";
        var dtoType = Type.GetType($"GarteVex.Application.DTOs.{dtoExpectedName}, GarteVex.Application");

        if (dtoType == null)
            return BadRequest("DTO não encontrado");

        using var reader = new StreamReader(memory);
        using var csv = new CsvReader(reader, config); // abrir sempre o stream a partir 0
        // DateTime columns are parsed with CustomDateTimeConverter instead of the default
        // converter.
        csv.Context.TypeConverterCache.AddConverter<DateTime>(new CustomDateTimeConverter());
        // All rows are read into memory before the transaction starts, so a parse error aborts
        // before any database work.
        var records = csv.GetRecords(dtoType).ToList();

        using var transaction = await _context.Database.BeginTransactionAsync();

        try
        {
            // Buscar o maior número existente de forma assíncrona
            var maxNumero = await _context.Set<TEntity>().MaxAsync(b => (int?)b.Numero) ?? 0;

            // Processar os registros e atribuir o número sequencialmente
            foreach (var record in records)
            {
                // Requires TEntity to have a public parameterless constructor.
                var entity = (TEntity)Activator.CreateInstance(typeof(TEntity));
                _mapper.Map(record, entity);

                entity.Id = Guid.NewGuid();
                // Numbers continue from the current maximum; for example, with max 10, three rows
                // get 11, 12 and 13.
                entity.Numero = maxNumero + 1;

                _dbSet.Add(entity);
                maxNumero++;//atribui o próximo número para o próximo registro
            }

            await _context.SaveChangesAsync();
            await transaction.CommitAsync();
            return Ok();
        }
        catch (Exception)
        {
            // The rollback undoes the transaction, and rethrowing lets the error propagate to the
            // caller.
            await transaction.RollbackAsync();
            throw;
        }
    }

}
