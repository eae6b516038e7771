/*
 * Publishes TabPreco under api/TabPreco. All its actions come from the generic base, typed by the
 * entity and its two DTO types.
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
public class TabPrecoController : Generic1Controller<TabPreco, TabPrecoDTOe, TabPrecoDTOs>
{
    /// <summary>
    /// Context and mapper arrive by dependency injection and go unchanged to the base constructor.
    /// </summary>
    public TabPrecoController(EFContext context, IMapper mapper) : base(context, mapper)
    {
    }
}
