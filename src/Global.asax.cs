/*
 * Starts the application: the assembly attribute runs NinjectWebCommon.Start before
 * Application_Start, which registers areas, Web API routes, global filters and MVC routes in that
 * order; Application_End stops Ninject.
 */
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

[assembly: PreApplicationStartMethod(typeof(foodOrder.App_Start.NinjectWebCommon), "Start")]
namespace foodOrder
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            GlobalConfiguration.Configure(WebApiConfig.Register);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }
        protected void Application_End()
        {
            App_Start.NinjectWebCommon.Stop();
        }
    }
}
