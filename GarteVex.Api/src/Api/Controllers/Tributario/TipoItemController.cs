/*
 * Exposes the TipoItem entity, from the Produtos models, under api/TipoItem in the Tributario-v1
 * group. Every endpoint comes from GenericController, which also receives the mapper.
 */
using System.Text.Encodings.Web;
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using GarteVex.Controllers;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Produtos;

namespace GarteVex.Api.Controllers.Tributario;

[Route("api/[controller]")]
[ApiController]
[ApiExplorerSettings(GroupName = "Tributario-v1")]
public class TipoItemController : GenericController<TipoItem>
{
    private readonly IMapper _mapper;

    public TipoItemController(EFContext context, IMapper mapper) : base(context, mapper)
    {
        _mapper = mapper;
    }
}
