/*
 * Serves GET on api/{controller name} for any entity type T through an injected generic
 * repository, returning every entity or only those whose Id matches.
 */
using Microsoft.AspNetCore.Mvc;
using GarteVex.Domain.Models;
using System;
using System.Security.Claims;
using System.Threading.Tasks;

namespace GarteVex.Api.Controllers
{
	[ApiController]
	[Route("api/[controller]")]
	public class BaseController<T> : ControllerBase where T : class, IEntity
	{
		private IGenericRepository<T> _repository;

		public BaseController(IGenericRepository<T> repository)
		{
			_repository = repository;
		}

		[HttpGet]
		public virtual async Task<ActionResult> Get(Guid? id = null)
		{
			// A null id returns the whole set, with no paging.
			var cadastros = id == null ? _repository.GetAll() : _repository.GetAll().Where(c => c.Id == id);
			return Ok(cadastros);
		}
	}
}
