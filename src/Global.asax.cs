/*
 * Configures the ASP.NET application: at start it registers global filters and maps the default
 * route; at shutdown it stops the Ninject setup.
 */
using System.Web.Mvc;
using System.Web.Routing;
using StackTutorial.App_Start;

namespace StackTutorial
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            // A path like /Account/Details/5 goes to Account's Details action with id 5, and an
            // empty path goes to Home/Index.
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }

        protected void Application_End()
        {
            NinjectWebCommon.Stop();
        }
    }
}
