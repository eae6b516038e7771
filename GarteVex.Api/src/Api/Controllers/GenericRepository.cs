/*
 * Provides generic EF Core data access over the shared EFContext for any IEntity type keyed by a
 * Guid Id. GetAll and GetById read without change tracking. GetByCriteriaAsync queries with
 * tracking. Create, Update and Delete each call SaveChangesAsync at once, so every call is its own
 * save. Delete loads the row through GetById and then removes that untracked instance.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using Microsoft.EntityFrameworkCore;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models;

namespace GarteVex.Api.Controllers;

public class GenericRepository<TEntity> : IGenericRepository<TEntity>
    where TEntity : class, IEntity
{
    private readonly EFContext _dbContext;
    private readonly IMapper _mapper;

    public GenericRepository(EFContext dbContext, IMapper mapper)
    {
        _dbContext = dbContext;
        _mapper = mapper;
    }

    public IQueryable<TEntity> GetAll()
    {
        // The query is returned unexecuted, so callers can add filters and paging that run in SQL.
        return _dbContext.Set<TEntity>().AsNoTracking();
    }

    public async Task<TEntity> GetById(Guid id)
    {
        // Returns null when no row has the id, even though the declared type is non-nullable.
        return await _dbContext.Set<TEntity>().AsNoTracking().FirstOrDefaultAsync(e => e.Id == id);
    }

    public async Task Create(TEntity entity)
    {
        await _dbContext.Set<TEntity>().AddAsync(entity);
        await _dbContext.SaveChangesAsync();
    }

    public async Task Update(Guid id, TEntity entity)
    {
        // Update attaches the given instance and marks all of its properties as modified, so every
        // column is written.
        _dbContext.Set<TEntity>().Update(entity);
        await _dbContext.SaveChangesAsync();
    }

    public async Task Delete(Guid id)
    {
        var entity = await GetById(id);
        // Remove attaches the untracked instance returned by GetById and marks it as Deleted.
        _dbContext.Set<TEntity>().Remove(entity);
        await _dbContext.SaveChangesAsync();
    }

    public async Task<IEnumerable<TEntity>> GetByCriteriaAsync(System.Linq.Expressions.Expression<Func<TEntity, bool>> criteria)
    {
        // Unlike GetAll, these results are tracked, and the list is fully loaded before it is
        // returned.
        return await _dbContext.Set<TEntity>().Where(criteria).ToListAsync();
    }
}
