/*
 * Publishes PrecoTab under api/PrecoTab. Every action is inherited from the generic base, typed by
 * the entity and its two DTO types.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using GarteVex.Application.DTOs;
using GarteVex.Controllers;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Produtos;

namespace GarteVex.Api.Controllers.Cadastros;

[Route("api/[controller]", Order = 1)]
[ApiController]
[ApiExplorerSettings(GroupName = "Mercadorias-v1")]
public class PrecoTabController : Generic1Controller<PrecoTab, PrecoTabDTOe, PrecoTabDTOs>
{
    public PrecoTabController(EFContext context, IMapper mapper) : base(context, mapper)
    {
    }
}
