/*
 * MVC controller with one action, which renders the view that MVC's naming convention finds for
 * Index.
 */
using Microsoft.AspNetCore.Mvc;

namespace GarteVex.Controllers
{
    public class DataBaseController : Controller
    {
        public IActionResult Index()
        {
            return View();
        }
    }
}
