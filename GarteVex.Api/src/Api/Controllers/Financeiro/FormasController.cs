/*
 * Routes api/Formas to GenericController closed over Forma and replaces the base CSV import with a
 * version hidden from routing.
 */
using AutoMapper;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Geral;
using GarteVex.Controllers;

namespace GarteVex.Api.Controllers.Financeiro
{
    /// <summary>
    /// Order = 1 sets this route's precedence relative to other routes that match the same URL.
    /// </summary>
    [Route("api/[controller]", Order = 1)]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Financeiro-v1")]
    public class FormasController : GenericController<Forma>
    {
        private readonly IMapper _mapper;
        public FormasController(EFContext context, IMapper mapper) : base(context, mapper)
        {
            _mapper = mapper;
        }

        /// <summary>
        /// NonAction keeps this override from becoming an endpoint; if called directly it returns
        /// 200 without reading the file.
        /// </summary>
        [NonAction]
        public override async Task<ActionResult> ImportarCSV(IFormFile file)
        {
            return Ok();
        }
    }
}
