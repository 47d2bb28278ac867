// Stand-in for Ninject.Web.Common's OnePerRequestHttpModule: this kernel keeps no per-request objects.
using System.Web;

namespace Ninject.Web.Common
{
    public class OnePerRequestHttpModule : IHttpModule
    {
        /// <summary>
        /// Ninject's hooks EndRequest; this does nothing.
        /// </summary>
        public void Init(HttpApplication context)
        {
        }
        public void Dispose()
        {
        }
    }
}
