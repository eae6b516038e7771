/*
 * Exposes GenericController<Grupo> under api/Grupos in the Cadastro-Geral-v1 explorer group. It
 * passes the context and mapper to the base and also keeps the mapper in its own field.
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
public class GruposController : GenericController<Grupo>
{
    private readonly IMapper _mapper;

    public GruposController(EFContext context, IMapper mapper) : base(context, mapper)
    {
        _mapper = mapper;
    }
}
