// Stand-in for Ninject's binding syntax: Bind<T>().To<U>() and Bind<T>().ToMethod(ctx => ...).
using System;

namespace Ninject
{
    public class BindingTo<T>
    {
        private readonly StandardKernel kernel;
        public BindingTo(StandardKernel kernel)
        {
            this.kernel = kernel;
        }
        /// <summary>
        /// Returns nothing, so no scope can be chained, unlike Ninject.
        /// </summary>
        public void To<U>() where U : T
        {
            kernel.Add(typeof(T), k => k.GetService(typeof(U)));
        }
        public void ToMethod(Func<IKernel, T> method)
        {
            kernel.Add(typeof(T), k => method(k));
        }
    }
}
