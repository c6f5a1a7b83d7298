// Stands in for StrangeIoC's Injector: fills [Inject] properties and fields from its binder, then runs [PostConstruct] methods.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using strange.extensions.injector.api;

namespace strange.extensions.injector.impl
{
    public class Injector : IInjector
    {
        private const BindingFlags DECLARED_MEMBERS =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly ConcurrentDictionary<Type, InjectionPoints> _injectionPointsByType =
            new ConcurrentDictionary<Type, InjectionPoints>();

        private static readonly ConditionalWeakTable<object, object> _injectedTargets =
            new ConditionalWeakTable<object, object>();

        private readonly InjectionBinder _binder;

        public Injector(InjectionBinder binder)
        {
            _binder = binder;
        }

        public void Inject(object target)
        {
            if (target == null)
            {
                throw new InjectionException("Can't inject into null.");
            }

            _injectedTargets.AddOrUpdate(target, null);

            InjectionPoints points = _injectionPointsByType.GetOrAdd(target.GetType(), FindInjectionPoints);
            foreach (PropertyInfo property in points.properties)
            {
                property.SetValue(target, Resolve(property.PropertyType, target, property.Name));
            }
            foreach (FieldInfo field in points.fields)
            {
                field.SetValue(target, Resolve(field.FieldType, target, field.Name));
            }
            // Post-construct methods run in hierarchy order, base type first, with no priority,
            // since this stub's attribute has none; StrangeIoC's [PostConstruct] takes a priority
            // that sets the order.
            foreach (MethodInfo method in points.postConstructs)
            {
                method.Invoke(target, null);
            }
        }

        internal static bool IsInjected(object target)
        {
            object unused;
            return _injectedTargets.TryGetValue(target, out unused);
        }

        private object Resolve(Type type, object target, string memberName)
        {
            InjectionBinding binding = _binder.GetBinding(type);
            if (binding == null)
            {
                throw new InjectionException("No binding for " + type.FullName + ", injected into "
                    + target.GetType().FullName + "." + memberName + ".");
            }
            return binding.GetInstance(_binder);
        }

        private static InjectionPoints FindInjectionPoints(Type type)
        {
            List<Type> hierarchy = new List<Type>();
            for (Type current = type; current != null && current != typeof(object); current = current.BaseType)
            {
                hierarchy.Insert(0, current);
            }

            InjectionPoints points = new InjectionPoints();
            HashSet<MethodInfo> seenSetters = new HashSet<MethodInfo>();
            HashSet<MethodInfo> seenPostConstructs = new HashSet<MethodInfo>();
            foreach (Type declaringType in hierarchy)
            {
                foreach (PropertyInfo property in declaringType.GetProperties(DECLARED_MEMBERS))
                {
                    if (!Attribute.IsDefined(property, typeof(InjectAttribute), true))
                    {
                        continue;
                    }
                    MethodInfo setter = property.GetSetMethod(true);
                    if (setter == null)
                    {
                        throw new InjectionException("[Inject] property " + type.FullName + "." + property.Name + " has no setter.");
                    }
                    if (seenSetters.Add(setter.GetBaseDefinition()))
                    {
                        points.properties.Add(property);
                    }
                }
                foreach (FieldInfo field in declaringType.GetFields(DECLARED_MEMBERS))
                {
                    if (field.IsDefined(typeof(InjectAttribute), true))
                    {
                        points.fields.Add(field);
                    }
                }
                foreach (MethodInfo method in declaringType.GetMethods(DECLARED_MEMBERS))
                {
                    if (method.IsDefined(typeof(PostConstructAttribute), true)
                        && seenPostConstructs.Add(method.GetBaseDefinition()))
                    {
                        points.postConstructs.Add(method);
                    }
                }
            }
            return points;
        }

        private class InjectionPoints
        {
            public readonly List<PropertyInfo> properties = new List<PropertyInfo>();
            public readonly List<FieldInfo> fields = new List<FieldInfo>();
            public readonly List<MethodInfo> postConstructs = new List<MethodInfo>();
        }
    }
}
