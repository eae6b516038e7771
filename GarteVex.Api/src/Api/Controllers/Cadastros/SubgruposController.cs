/*
 * Exposes GenericController<Subgrupo> under api/Subgrupos in the Cadastro-Geral-v1 explorer group.
 * It passes the context and mapper to the base and also stores the mapper locally.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using GarteVex.Controllers;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Geral;

namespace GarteVex.Api.Controllers.Cadastros;


[Route("api/[controller]", Order = 1)]
[ApiController]
[ApiExplorerSettings(GroupName = "Cadastro-Geral-v1")]
public class SubgruposController : GenericController<Subgrupo>
{
    private readonly IMapper _mapper;

    public SubgruposController(EFContext context, IMapper mapper) : base(context, mapper)
    {
        _mapper = mapper;
    }
}
