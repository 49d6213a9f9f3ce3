// Stand-in for the Zenject plug-in, written for this project from its callers: field injection, instance bindings
// with ids, MonoInstaller and a scene context that injects every MonoBehaviour of a scene before any Awake.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class InjectAttribute : Attribute
    {
        public object Id { get; set; }
    }

    public interface IInitializable
    {
        void Initialize();
    }

    public class ZenjectException : Exception
    {
        public ZenjectException(string message) : base(message) { }
    }

    public class IdBinder
    {
        readonly DiContainer container;
        readonly Type type;
        readonly object instance;

        internal IdBinder(DiContainer container, Type type, object instance) { this.container = container; this.type = type; this.instance = instance; }

        public void WithId(object id)
        {
            container.bindings.Remove((type, null));
            container.bindings[(type, id)] = instance;
        }
    }

    public class DiContainer
    {
        internal readonly Dictionary<(Type, object), object> bindings = new Dictionary<(Type, object), object>();

        public IdBinder BindInstance<T>(T instance)
        {
            bindings[(typeof(T), null)] = instance;
            return new IdBinder(this, typeof(T), instance);
        }

        public object Resolve(Type type, object id)
        {
            if (bindings.TryGetValue((type, id), out var found)) return found;
            throw new ZenjectException("Unable to resolve '" + type.Name + (id == null ? "" : "' with id '" + id) + "'");
        }

        /// <summary>Fills the [Inject] fields of the object, those of its base classes too.</summary>
        public void Inject(object target)
        {
            for (var t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var attr = f.GetCustomAttribute<InjectAttribute>();
                    if (attr == null) continue;
                    // This stub fills only fields, while Zenject also injects [Inject] properties
                    // and methods, so a property carrying the attribute is left unset here.
                    f.SetValue(target, Resolve(f.FieldType, attr.Id));
                }
            }
        }
    }

    public abstract class MonoInstaller : MonoBehaviour
    {
        protected DiContainer Container { get; private set; }
        internal void Install(DiContainer container) { Container = container; InstallBindings(); }
        public virtual void InstallBindings() { }
    }

    /// <summary>
    /// This is a static call here, whereas Zenject's SceneContext is a component placed in the
    /// scene.
    /// </summary>
    public static class SceneContext
    {
        /// <summary>Runs the scene's installers, then injects every MonoBehaviour of the scene, inactive ones too.</summary>
        public static DiContainer Run(IEnumerable<GameObject> roots)
        {
            var container = new DiContainer();
            var behaviours = roots.SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>(true)).ToArray();
            foreach (var installer in behaviours.OfType<MonoInstaller>()) installer.Install(container);
            foreach (var b in behaviours) container.Inject(b);
            return container;
        }
    }
}
