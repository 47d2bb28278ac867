// Stand-in for Ninject.Web.Common's HttpApplicationInitializationHttpModule: nothing to set up here.
using System.Web;

namespace Ninject.Web.Common
{
    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        /// <summary>
        /// Does nothing here; Ninject's module injects the application instance.
        /// </summary>
        public void Init(HttpApplication context)
        {
        }
        public void Dispose()
        {
        }
    }
}
