/*
 * A service generic over any entity class, built on the shared EF context. SaveImageAsync copies a
 * stream into a file under a fixed relative directory and returns the path it built. PostDocumento
 * checks an upload, reads it into memory and then saves the context. GetDocumento looks a TEntity
 * up by Guid key. Both return MVC results, so controllers can pass them straight through.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using GarteVex.DataContext.Context;

namespace GarteVex.Api.Services;

public class ImageService<TEntity> : IImageService<TEntity> where TEntity : class
{
    private readonly EFContext _context;

    public ImageService(EFContext context)
    {
        _context = context;
    }

    public async Task<string> SaveImageAsync(Stream imageStream, string fileName)
    {
        // Lógica para salvar a imagem em algum sistema de armazenamento (por exemplo, sistema de arquivos)
        // Exemplo de salvamento no sistema de arquivos:
        var filePath = Path.Combine("your/image/directory", fileName);
        // FileMode.Create replaces an existing file of the same name. The relative path resolves
        // against the process working directory.
        await using var fileStream = new FileStream(filePath, FileMode.Create);
        await imageStream.CopyToAsync(fileStream);

        return filePath;
    }

    public async Task<ActionResult> PostDocumento(Guid id, IFormFile? arquivo)
    {
        // A null or zero-byte upload returns 400 before the context is touched.
        if (arquivo == null || arquivo.Length == 0)
            return new BadRequestObjectResult("Arquivo inválido");

        var entity = _context.Set<TEntity>();
        if (entity == null)
            return new NotFoundResult();

        using var stream = new MemoryStream();

        await arquivo.CopyToAsync(stream);

        await _context.SaveChangesAsync();

        // The Created result's location points at GetDocumento on the Empresas controller, using
        // the same id.
        return new CreatedAtActionResult(nameof(GetDocumento), "Empresas", new { id }, entity);
    }


    public async Task<ActionResult> GetDocumento(Guid id)
    {
        // FindAsync searches by primary key and checks tracked entities before the database. An
        // entity whose key is not a single Guid-typed value makes this call throw.
        var entity = await _context.Set<TEntity>().FindAsync(id);

        if (entity == null) return new NotFoundResult();

        return new OkObjectResult(entity);
    }
}
