/*
 * Exposes GenericController<Departamento> under api/Departamentos in the Cadastro-Geral-v1
 * explorer group. It passes the context and mapper to the base and also keeps the mapper in its
 * own field.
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
public class DepartamentosController : GenericController<Departamento>
{
    private readonly IMapper _mapper;

    public DepartamentosController(EFContext context, IMapper mapper) : base(context, mapper)
    {
        _mapper = mapper;
    }
}
