using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Solridex.InScribe.Editor.CKEditor
{
    /// <summary>
    /// Hands out one shared instance per class of this assembly: by a type it is assignable to,
    /// or by the class's GUID (as script asks for components).
    /// </summary>
    internal class CustomizeDependencyInjectionContainer
    {
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public T Resolve<T>() where T : class
        {
            return (T)this.Resolve(type => typeof(T).IsAssignableFrom(type));
        }

        public T Resolve<T>(Guid guid) where T : class
        {
            return (T)this.Resolve(type => type.GUID == guid && typeof(T).IsAssignableFrom(type));
        }

        private object Resolve(Func<Type, bool> match)
        {
            lock (this._instances)
            {
                Type type = Assembly.GetExecutingAssembly().GetTypes()
                    .FirstOrDefault(t => t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null && match(t));
                if (type == null)
                {
                    return null;
                }

                object instance;
                if (!this._instances.TryGetValue(type, out instance))
                {
                    instance = Activator.CreateInstance(type);
                    this._instances.Add(type, instance);
                }

                return instance;
            }
        }
    }
}
