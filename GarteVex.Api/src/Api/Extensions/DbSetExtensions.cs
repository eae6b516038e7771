/*
 * Adds an IQueryable extension that finds an entity's reference-type properties by reflection and
 * eager-loads each one. Callers then get related rows in the same query without writing every
 * Include by hand.
 */
using Microsoft.EntityFrameworkCore;
using GarteVex.Domain.Models;

namespace GarteVex.Api.Extensions;

public static class DbSetExtensions
{
    /// <summary>
    /// The filter drops string, arrays and any generic type. So collection navigations such as
    /// List&lt;T&gt; are never included; only single references are loaded, one level deep.
    /// </summary>
    public static IQueryable<TEntity> IncludeRelatedEntities<TEntity>(this IQueryable<TEntity> query) where TEntity : class, IEntity
    {
        var entityType = typeof(TEntity);

        // Obtém as propriedades que representam relacionamentos
        var navigationProperties = entityType.GetProperties()
            .Where(prop => prop.PropertyType.IsClass && !prop.PropertyType.IsGenericType
                           && prop.PropertyType != typeof(string) && !prop.PropertyType.IsArray);

        // Adiciona Include para cada propriedade de relacionamento
        foreach (var property in navigationProperties)
        {
            // The string overload is checked only when EF translates the query, so each name must
            // be a navigation in the model.
            query = query.Include(property.Name);
        }

        return query;
    }
}
