// Stand-in for Zenject (dependency injection): a container with bindings, single/transient scopes and constructor/member injection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
    public class InjectAttribute : Attribute
    {
        public bool Optional { get; set; }
    }

    public class ZenjectException : Exception
    {
        public ZenjectException(string message) : base(message)
        {
        }
    }

    public class Binding
    {
        internal readonly Type Contract;
        internal Type Concrete;
        internal object Instance;
        internal bool HasInstance;
        internal bool Single;

        internal Binding(Type contract)
        {
            Contract = contract;
            Concrete = contract;
        }

        public Binding To<TConcrete>()
        {
            if (!Contract.IsAssignableFrom(typeof(TConcrete)))
            {
                throw new ZenjectException(typeof(TConcrete) + " does not derive from " + Contract);
            }
            Concrete = typeof(TConcrete);
            return this;
        }

        public Binding FromInstance(object instance)
        {
            if (instance != null && !Contract.IsInstanceOfType(instance))
            {
                throw new ZenjectException(instance.GetType() + " does not derive from " + Contract);
            }
            Instance = instance;
            HasInstance = true;
            return this;
        }

        public Binding AsSingle()
        {
            Single = true;
            return this;
        }

        public Binding AsTransient()
        {
            Single = false;
            return this;
        }
    }

    public class DiContainer
    {
        private readonly Dictionary<Type, Binding> bindings = new Dictionary<Type, Binding>();
        private readonly HashSet<Type> resolving = new HashSet<Type>();

        public DiContainer()
        {
            BindInstance(this);
        }

        public Binding Bind<TContract>()
        {
            // A second binding of the same contract throws here; Zenject accepts several, which
            // ResolveAll returns and which make a single Resolve fail.
            if (bindings.ContainsKey(typeof(TContract)))
            {
                throw new ZenjectException("Already bound: " + typeof(TContract));
            }
            var binding = new Binding(typeof(TContract));
            bindings[typeof(TContract)] = binding;
            return binding;
        }

        public Binding BindInstance<TContract>(TContract instance)
        {
            return Bind<TContract>().FromInstance(instance);
        }

        public bool HasBinding<TContract>()
        {
            return bindings.ContainsKey(typeof(TContract));
        }

        public TContract Resolve<TContract>()
        {
            return (TContract)Resolve(typeof(TContract));
        }

        public object Resolve(Type contract)
        {
            Binding binding;
            if (!bindings.TryGetValue(contract, out binding))
            {
                throw new ZenjectException("Unable to resolve " + contract + ": no binding");
            }
            if (binding.HasInstance)
            {
                return binding.Instance;
            }
            object result = Instantiate(binding.Concrete);
            if (binding.Single)
            {
                binding.Instance = result;
                binding.HasInstance = true;
            }
            return result;
        }

        public T Instantiate<T>()
        {
            return (T)Instantiate(typeof(T));
        }

        public object Instantiate(Type concrete)
        {
            if (concrete.IsAbstract || typeof(UnityEngine.Object).IsAssignableFrom(concrete))
            {
                throw new ZenjectException("Cannot create an instance of " + concrete);
            }
            if (!resolving.Add(concrete))
            {
                throw new ZenjectException("Circular dependency on " + concrete);
            }
            try
            {
                ConstructorInfo[] ctors = concrete.GetConstructors();
                ConstructorInfo ctor = ctors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute)))
                    ?? ctors.OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
                object result = ctor == null
                    ? Activator.CreateInstance(concrete)
                    : ctor.Invoke(ctor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
                Inject(result);
                return result;
            }
            finally
            {
                resolving.Remove(concrete);
            }
        }

        public void Inject(object target)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // Members are injected as they are met, derived type first, with [Inject] methods
            // called in among the fields; Zenject sets fields and properties before calling inject
            // methods, base classes first.
            for (Type type = target.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (MemberInfo member in type.GetMembers(flags | BindingFlags.DeclaredOnly))
                {
                    var attribute = member.GetCustomAttribute<InjectAttribute>();
                    if (attribute == null || member is ConstructorInfo)
                    {
                        continue;
                    }
                    var field = member as FieldInfo;
                    var property = member as PropertyInfo;
                    var method = member as MethodInfo;
                    Type needed = field != null ? field.FieldType : property != null ? property.PropertyType : null;
                    if (needed != null && attribute.Optional && !bindings.ContainsKey(needed))
                    {
                        continue;
                    }
                    if (field != null)
                    {
                        field.SetValue(target, Resolve(needed));
                    }
                    else if (property != null)
                    {
                        property.SetValue(target, Resolve(needed));
                    }
                    else if (method != null)
                    {
                        method.Invoke(target, method.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray());
                    }
                }
            }
        }
    }
}
