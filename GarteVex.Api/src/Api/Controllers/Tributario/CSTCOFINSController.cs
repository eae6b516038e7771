/*
 * Exposes CSTCOFINS records under api/CSTCOFINS in the Tributario-v1 group. Every endpoint comes
 * from GenericController, and the mapper also goes to the base constructor.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using GarteVex.Controllers;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Fiscal;

namespace GarteVex.Api.Controllers.Tributario;

[Route("api/[controller]")]
[ApiController]
[ApiExplorerSettings(GroupName = "Tributario-v1")]
public class CSTCOFINSController : GenericController<CSTCOFINS>
{
    private readonly IMapper _mapper;

    public CSTCOFINSController(EFContext context, IMapper mapper) : base(context, mapper)
    {
        _mapper = mapper;
    }
}
