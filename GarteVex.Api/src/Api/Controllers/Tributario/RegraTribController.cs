/*
 * Exposes RegraTrib under api/RegraTrib in the Tributario-v1 group through Generic1Controller.
 * RegraTribDTOe is passed as both the second and the third type argument, so one DTO serves both
 * roles.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using GarteVex.Application.DTOs;
using GarteVex.Controllers;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Fiscal;

namespace GarteVex.Api.Controllers.Tributario;

[Route("api/[controller]")]
[ApiController]
[ApiExplorerSettings(GroupName = "Tributario-v1")]

public class RegraTribController : Generic1Controller<RegraTrib, RegraTribDTOe, RegraTribDTOe>
{

    public RegraTribController(EFContext context, IMapper mapper) : base(context, mapper)
    {
    }
}
