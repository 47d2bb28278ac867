// Stand-in for Ninject.Web.Common's NinjectHttpModule: starts the IHttpModule the kernel binds.
using System.Web;

namespace Ninject.Web.Common
{
    public class NinjectHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            // Starts one bound module; Ninject's starts every bound one.
            var module = new Bootstrapper().Kernel.GetService(typeof(IHttpModule)) as IHttpModule;
            if (module != null)
            {
                module.Init(context);
            }
        }
        public void Dispose()
        {
        }
    }
}
