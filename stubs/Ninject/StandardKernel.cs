// Stand-in for Ninject's StandardKernel: bound types come from their binding,
// any other class is built by its widest public constructor, each argument resolved in turn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ninject
{
    public class StandardKernel : IKernel
    {
        private readonly Dictionary<Type, Func<IKernel, object>> bindings = new Dictionary<Type, Func<IKernel, object>>();

        public BindingTo<T> Bind<T>()
        {
            return new BindingTo<T>(this);
        }
        internal void Add(Type service, Func<IKernel, object> factory)
        {
            bindings[service] = factory;
        }
        public object GetService(Type service)
        {
            Func<IKernel, object> factory;
            if (bindings.TryGetValue(service, out factory))
            {
                return factory(this);
            }
            var ctor = service.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            if (service.IsAbstract || ctor == null)
            {
                return null;//Not bound and not buildable: MVC falls back to its default
            }
            // There is no cycle check: Ninject throws on a dependency cycle, but here the
            // recursion overflows the stack.
            return ctor.Invoke(ctor.GetParameters().Select(p => GetService(p.ParameterType)).ToArray());
        }
        public IEnumerable<object> GetServices(Type service)
        {
            return bindings.ContainsKey(service) ? new[] { GetService(service) } : new object[0];
        }
        public void Dispose()
        {
            bindings.Clear();
        }
    }
}
