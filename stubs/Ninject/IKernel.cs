// Stand-in for Ninject's IKernel (Ninject is not served here): the members App_Start/NinjectWebCommon.cs calls.
// The kernel is also MVC's dependency resolver, as Ninject's MVC package makes it.
using System;
using System.Web.Mvc;

namespace Ninject
{
    public interface IKernel : IDependencyResolver, IDisposable
    {
        BindingTo<T> Bind<T>();
    }
}
