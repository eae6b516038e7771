/*
 * Defines image saving, plus document upload and download by Guid id, for an entity type.
 */
using Microsoft.AspNetCore.Mvc;

namespace GarteVex.Api.Services
{
    public interface IImageService<TEntity>
    {
        Task<string> SaveImageAsync(Stream imageStream, string fileName);
        Task<ActionResult> PostDocumento(Guid id, IFormFile arquivo);

        Task<ActionResult> GetDocumento(Guid id);
    }
}
