/*
 * Publishes UF under api/UF through the generic base, which here takes only the entity type.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Geral;
using GarteVex.Controllers;

namespace GarteVex.Api.Controllers.Cadastros;

/// <summary>
/// Order = 1 sets this route's precedence among overlapping attribute routes.
/// </summary>
[Route("api/[controller]", Order = 1)]
[ApiController]
[ApiExplorerSettings(GroupName = "Cadastro-Geral-v1")]
public class UFController : GenericController<UF>
{
    /// <summary>
    /// Keeps its own reference to the injected mapper, alongside the one given to the base.
    /// </summary>
    private readonly IMapper _mapper;
    public UFController(EFContext context, IMapper mapper) : base(context, mapper)
    {
        _mapper = mapper;
    }
}
