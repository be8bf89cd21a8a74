/*
 * Sets up Web API routing: attribute routes on controllers are mapped first, then a conventional
 * fallback route.
 */
using System.Web.Http;

namespace WebApplication1
{
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            // Web-API-Konfiguration und -Dienste
            // API-Routen konfigurieren
            config.MapHttpAttributeRoutes();

            // Matches paths such as api/orders/5 or api/orders, since id may be left out.
            config.Routes.MapHttpRoute(
                name: "DefaultApi",
                routeTemplate: "api/{controller}/{id}",
                defaults: new { id = RouteParameter.Optional }
            );
        }
    }
}
