/*
 * Defines Guid-keyed create, read, update and delete operations for any class that implements
 * IEntity.
 */
using Microsoft.EntityFrameworkCore;
using GarteVex.DataContext;
using GarteVex.Domain.Models;
using System.Linq.Expressions;

namespace GarteVex.Api.Controllers
{

    public interface IGenericRepository<TEntity> where TEntity : class, IEntity
    {
        /// <summary>
        /// Returning IQueryable lets callers add filters and paging before the query runs.
        /// </summary>
        IQueryable<TEntity> GetAll();
        Task<TEntity> GetById(Guid id);
        Task<IEnumerable<TEntity>> GetByCriteriaAsync(Expression<Func<TEntity, bool>> criteria);
        Task Create(TEntity entity);
        Task Update(Guid id, TEntity entity);
        Task Delete(Guid id);
    }
}
