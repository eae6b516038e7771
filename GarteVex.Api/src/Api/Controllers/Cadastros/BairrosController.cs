/*
 * Exposes Bairro records under api/Bairros in the Cadastro-Geral-v1 API group, with every endpoint
 * inherited from Generic1Controller, which is given the entity type and the two DTO types
 * BairroDTOe and BairroDTOs.
 */
using AutoMapper;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using GarteVex.Controllers;
using GarteVex.DataContext.Context;
using GarteVex.Application.DTOs.Bairro;
using GarteVex.Domain.Models.Geral;
using CsvHelper;
using System.Security.Cryptography;
using System.Linq.Expressions;

namespace GarteVex.Api.Controllers.Cadastros
{
    [Route("api/[controller]", Order = 1)]
    [ApiController]
    [ApiExplorerSettings(GroupName = "Cadastro-Geral-v1")]
    public class BairrosController : Generic1Controller<Bairro, BairroDTOe, BairroDTOs>
    {
        /// <summary>
        /// Passes the database context and mapper straight to the base controller, which holds all
        /// the behaviour.
        /// </summary>
        public BairrosController(EFContext context, IMapper mapper) : base(context, mapper)
        {
        }
    }
}
