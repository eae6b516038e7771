/*
 * Exposes Bandeira records under api/Bandeira through GenericController, but overrides the
 * inherited CSV import so that it is not reachable over HTTP for this entity.
 */
using AutoMapper;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using GarteVex.Controllers;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Geral;
using GarteVex.Application.DTOs;
using CsvHelper;
using System.Security.Cryptography;
using System.Linq.Expressions;

namespace GarteVex.Api.Controllers.Cadastros
{
    [Route("api/[controller]", Order = 1)]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Cadastro-Geral-v1")]
    public class BandeiraController : GenericController<Bandeira>
    {
        private readonly IMapper _mapper;
        public BandeiraController(EFContext context, IMapper mapper) : base(context, mapper)
        {
            _mapper = mapper;
        }

        /// <summary>
        /// NonAction stops ASP.NET Core from registering this override as an endpoint, so this
        /// controller has no CSV import route.
        /// </summary>
        [NonAction]
        public override async Task<ActionResult> ImportarCSV(IFormFile file)
        {
            // A direct call returns 200 OK without reading the file.
            return Ok();
        }
    }
}
