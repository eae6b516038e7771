/*
 * Generic ASP.NET Core controller that gives any entity type with an Id and a Numero paging, OData
 * querying, create, update, delete, and CSV export and import. The constructor takes the entity's
 * DbSet from the shared EF context, and every action reads or writes that set and saves through
 * the same context. The CSV actions find a DTO type by naming convention and use AutoMapper to
 * convert between entity and DTO, while CsvHelper writes or reads the file. New rows get a Guid
 * and a Numero one above the current maximum.
 */
using AutoMapper;
using CsvHelper;
using CsvHelper.Configuration;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using Microsoft.EntityFrameworkCore;
using GarteVex.Application.Mappings;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models;
using System.Globalization;
using System.Linq.Expressions;

namespace GarteVex.Controllers;

[ApiController]
public class GenericController<TEntity> : ControllerBase where TEntity : class, IEntity
{
    protected EFContext _context { get; set; }

    /// <summary>
    /// Set for TEntity taken from _context, so changes made through it are saved by
    /// _context.SaveChangesAsync.
    /// </summary>
    protected DbSet<TEntity> _dbSet;

    private readonly IMapper _mapper;

    public GenericController(EFContext context, IMapper mapper)
    {
        _context = context;
        _dbSet = context.Set<TEntity>();
        _mapper = mapper;
    }

    [HttpGet("{skip:int}/{take:int}")]
    public async Task<ActionResult<List<TEntity>>> Get(int skip, int take)
    {
        // The cap is checked only on take; skip is unbounded.
        if (take > 25)
        {
            return BadRequest("Somente 25 Registros podem ser retornados a cada solicitãção.");
        }

        int total = await _dbSet.AsNoTracking().CountAsync();

        // Page counts assume 25 rows per page whatever take is, e.g. total 51 gives pages 3.
        int pages = (int)Math.Ceiling(total / 25.0);

        // skip 26 gives page 2, and skip 0 gives page 0.
        int page = (int)Math.Ceiling(skip / 25.0);

        // skip counts from 1 here: skip 1 and skip 0 both skip nothing, and skip 26 skips 25 rows.
        var list = await _dbSet.AsNoTracking().Skip(Math.Max(skip - 1, 0)).Take(take).ToListAsync();

        return Ok(new { total, page, pages, skip, take, list });
    }

    [HttpGet]
    [EnableQuery]
    public virtual IQueryable<TEntity> Get()
    {
        // [EnableQuery] applies the OData query options to this IQueryable before it runs.
        return _dbSet.AsNoTracking().AsQueryable();
    }

    [HttpPost]
    public virtual async Task<ActionResult<TEntity>> Post(TEntity item)
    {
        if (item.Id == Guid.Empty)
            item.Id = Guid.NewGuid();

        // Numero is computed only when the client sent 0: a table whose highest Numero is 7 gives
        // 8, and an empty table yields null from Max, so 1 is used.
        if (item.Numero == 0)
            item.Numero = _dbSet.Max(b => (int?)b.Numero + 1) ?? 1;

        _dbSet.Add(item);

        await _context.SaveChangesAsync();

        return item;
    }

    [HttpPatch]
    public virtual async Task<ActionResult<TEntity>> Patch(TEntity item)
    {
        // Modified state marks every property as changed, so the row is overwritten with all
        // values sent, including ones the client left at defaults.
        _dbSet.Attach(item).State = EntityState.Modified;

        await _context.SaveChangesAsync();

        return item;
    }

    [HttpDelete("{id}")]
    public async Task<ActionResult> Delete(Guid id)
    {
        TEntity? item = await _dbSet.FirstOrDefaultAsync(x => x.Id.Equals(id));

        if (item == null)
        {
            return NotFound();
        }

        _context.Remove(item);

        await _context.SaveChangesAsync();

        return Ok();
    }

    [Authorize(Policy = "read")]
    [HttpPost("ExportarCSV")]
    public virtual async Task<IActionResult> ExportarCSV(int skip = 0, int take = 25)
    {
        var tipo = typeof(TEntity).Name;
        var tipoDto = tipo + "Dto";

        // An entity type named X needs a type XDto in that namespace and assembly; otherwise the
        // request gets 400.
        Type? dtoType = Type.GetType("GarteVex.Application.DTOs." + tipoDto + ", GarteVex.Application");

        if (dtoType == null)
        {
            return BadRequest("DTO não encontrado");
        }

        CsvConfiguration? csvConfiguration = new(CultureInfo.InvariantCulture)
        {
            Delimiter = ",",
        };

        using (var memoryStream = new MemoryStream())
        {
            using (var writer = new StreamWriter(memoryStream))
            {
                using (var csv = new CsvWriter(writer, csvConfiguration, false))
                {
                    // Write the header record
                    csv.WriteHeader(dtoType);
                    csv.NextRecord();

                    // Write the data records
                    List<TEntity> records = await _dbSet.Skip(skip).Take(take).ToListAsync();

                    var mappedRecords = records.Select(record => _mapper.Map(record, typeof(TEntity), dtoType));

                    foreach (var record in mappedRecords)
                    {
                        csv.WriteRecord(record);
                        csv.NextRecord();
                    }

                    // StreamWriter buffers its output; without this flush ToArray could return
                    // only part of the CSV.
                    writer.Flush();

                    // Bytes are copied out before the usings dispose the writer and stream.
                    byte[] fileBytes = memoryStream.ToArray();

                    var contentType = "text/csv";

                    var fileName = typeof(TEntity).Name + ".csv";

                    // Return the CSV file as a response
                    return File(fileBytes, contentType, fileName);
                }
            }
        }
    }

    [HttpPost("ImportarCSV")]
    [Authorize(Roles = "admin, gerente, usuario, vendedor")]
    [Authorize(Policy = "create")]
    public virtual async Task<ActionResult> ImportarCSV(IFormFile file)
    {
        using (MemoryStream csvStream = new())
        {
            await file.CopyToAsync(csvStream);
            // CopyToAsync leaves the position at the end, so it must be rewound before reading.
            csvStream.Position = 0;

            CsvConfiguration? csvConfiguration = new(CultureInfo.InvariantCulture)
            {
                HasHeaderRecord = true,
                Delimiter = ",",
            };

            using (var reader = new StreamReader(csvStream))
            {
                var tipo = typeof(TEntity).Name;
                var tipoDto = tipo + "Dto";

                Type? dtoType = Type.GetType("GarteVex.Application.DTOs." + tipoDto + ", GarteVex.Application");

                if (dtoType == null)
                {
                    return BadRequest("DTO não encontrado");
                }

                using (var csv = new CsvReader(reader, csvConfiguration, false))
                {
                    csv.Context.TypeConverterCache.AddConverter<DateTime>(new CustomDateTimeConverter());
                    // ToList reads the whole file before the transaction starts, so a parse error
                    // leaves the database untouched.
                    var dtoRecords = csv.GetRecords(dtoType).ToList();

                    using var transaction = await _context.Database.BeginTransactionAsync();

                    try
                    {
                        // Numbering starts from the current maximum, or 0 for an empty table.
                        var numero = await _context.Set<TEntity>().MaxAsync(b => (int?)b.Numero) ?? 0;

                        foreach (var dtoRecord in dtoRecords)
                        {
                            // TEntity needs a public parameterless constructor for this call.
                            TEntity record = (TEntity)Activator.CreateInstance(typeof(TEntity))!;

                            _mapper.Map(dtoRecord, record);

                            // Any Id present in the CSV is replaced.
                            record.Id = Guid.NewGuid();

                            // With a maximum of 10 and three rows, the rows get 11, 12 and 13.
                            record.Numero = numero + 1;

                            _dbSet.Add(record);

                            numero++;
                        }

                        // All rows are saved in one call inside the transaction.
                        await _context.SaveChangesAsync();

                        await transaction.CommitAsync();

                        return Ok();
                    }
                    catch (Exception)
                    {
                        // Rolling back undoes the insert, and rethrowing lets the exception reach
                        // the caller.
                        await transaction.RollbackAsync();
                        throw;
                    }
                }
            }
        }
    }
}
