/*
 * Exposes the Cor entity under api/Cores in the Mercadorias-v1 API group. All of its endpoints
 * come from Generic1Controller, with CorDTOe and CorDTOs as the DTO type arguments.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using GarteVex.Application.DTOs;
using GarteVex.Controllers;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Geral;

namespace GarteVex.Api.Controllers.Mercadorias;

/// <summary>
/// Order = 1 makes routing try this attribute route after routes that keep the default order 0.
/// </summary>
[Route("api/[controller]", Order = 1)]
[ApiController]
[ApiExplorerSettings(GroupName = "Mercadorias-v1")]
public class CoresController : Generic1Controller<Cor, CorDTOe, CorDTOs>
{
    public CoresController(EFContext context, IMapper mapper) : base(context, mapper)
    {
    }
}
