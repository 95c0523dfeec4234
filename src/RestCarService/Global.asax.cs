/*
 * Sets up routing at startup, so that bare paths go to the Cars controller's List action, and has
 * the dependency resolver give every CarsController the same in-memory repository.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using RestCarService.Controllers;
using RestCarService.Models;

namespace RestCarService
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Cars", action = "List", id = UrlParameter.Optional });

            // One repository for every CarsController
            var repository = new CarsRepository();
            // Other types resolve to null, and MVC then builds them itself; every service list
            // comes back empty.
            DependencyResolver.SetResolver(
                t => t == typeof(CarsController) ? new CarsController(repository) : null,
                t => new object[0]);
        }
    }
}
