/*
 * Exposes CEST records under api/CEST in the Tributario-v1 group through GenericController. It
 * takes the inherited CSV import out of routing.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using GarteVex.Controllers;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Fiscal;

namespace GarteVex.Api.Controllers.Tributario;

[Route("api/[controller]", Order = 1)]
[ApiController]
[ApiExplorerSettings(GroupName = "Tributario-v1")]
public class CESTController : GenericController<CEST>
{
    private readonly IMapper _mapper;

    public CESTController(EFContext context, IMapper mapper) : base(context, mapper)
    {
        _mapper = mapper;
    }

    /// <summary>
    /// NonAction stops this override from being mapped as an endpoint. It only answers Ok when
    /// other code calls it directly.
    /// </summary>
    [NonAction]
    public override async Task<ActionResult> ImportarCSV(IFormFile file)
    {
        return Ok();
    }
}
