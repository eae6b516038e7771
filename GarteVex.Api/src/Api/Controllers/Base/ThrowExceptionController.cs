/*
 * Turns unhandled exceptions into ProblemDetails responses on two routes that are hidden from API
 * docs. /error always gives a generic problem. /error-development adds the exception message and
 * stack trace, but only in Development.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Hosting;

namespace GarteVex.Api.Controllers.Base
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ThrowExceptionController : ControllerBase
    {
        [Route("/error")]
        public IActionResult HandleError()
        {
            // Neither the message nor the stack trace of the exception is returned outside
            // development.
            return Problem();
        }

        [Route("/error-development")]
        public IActionResult HandleErrorDevelopment(
            [FromServices] IHostEnvironment hostEnvironment)
        {
            // Outside Development this route answers 404, so it exposes no details there.
            if (!hostEnvironment.IsDevelopment())
            {
                return NotFound();
            }

            var exceptionHandler =
                HttpContext.Features.Get<Microsoft.AspNetCore.Diagnostics.IExceptionHandlerFeature>()!;

            return Problem(
                detail: exceptionHandler.Error.StackTrace,
                title: exceptionHandler.Error.Message);
        }
    }
}
