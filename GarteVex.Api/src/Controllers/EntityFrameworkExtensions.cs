/*
 * Adds IQueryable extensions that use reflection over properties whose names end in "Id": one adds
 * eager loading of navigations named by dropping that suffix, and the other projects each element
 * through a step that sets those properties to null.
 */
using Microsoft.EntityFrameworkCore;

namespace GarteVex.Controllers;
using System.Linq;
using System.Reflection;
using System.Linq.Expressions;

public static class EntityFrameworkExtensions
{
    public static IQueryable<TEntity> IncludeAllRelated<TEntity>(this IQueryable<TEntity> query) where TEntity : class
    {
        var type = typeof(TEntity);
        var properties = type.GetProperties();
        foreach (var property in properties)
        {
            // The length check skips a property named exactly "Id", so the derived navigation name
            // is never empty; "CustomerId" gives Include("Customer").
            if (property.Name.EndsWith("Id") && property.Name.Length > 2)
            {
                query = query.Include(property.Name.Substring(0, property.Name.Length - 2));
            }
        }
        return query;
    }
    
    // Solução mais genérica - funciona com qualquer DTO
    public static IQueryable<TDTO> ExcludeIdProperties<TDTO>(this IQueryable<TDTO> query)
    {
        var type = typeof(TDTO);
        var propertiesToRemove = type.GetProperties()
            .Where(property => property.Name.EndsWith("Id"))
            .ToList();

        foreach (var propertyToRemove in propertiesToRemove)
        {
            // Each matching property adds one more Select layered over the previous query.
            query = query.Select(dto => ExcludeProperty(dto, propertyToRemove));
        }

        return query;
    }

    // Método auxiliar para remover uma propriedade via reflection
    private static TDTO ExcludeProperty<TDTO>(TDTO dto, PropertyInfo propertyToRemove)
    {
        // The same instance is modified and returned, not a copy.
        propertyToRemove.SetValue(dto, null);
        return dto;
    }
}
