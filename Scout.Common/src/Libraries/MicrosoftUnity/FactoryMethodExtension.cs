using System;
using System.Collections.Generic;
using Unity.Builder;
using Unity.Extension;
using Unity.Strategies;

namespace Scout.Common.Libraries.MicrosoftUnity
{
    /// <summary>
    /// Resolves interface types assignable to T through the factory and caches each instance in the
    /// strategy's locator (Unity 5 has none of its own), so later resolutions get the same object.
    /// </summary>
    public class CustomFactoryBuildStrategy<T> : BuilderStrategy
    {
        private readonly Func<Type, T> _factory;
        private readonly ExtensionContext _baseContext;
        private readonly Dictionary<Type, object> _locator = new Dictionary<Type, object>();

        public CustomFactoryBuildStrategy(Func<Type, T> factory, ExtensionContext baseContext)
        {
            _factory = factory;
            _baseContext = baseContext;
        }

        public override void PreBuildUp(ref BuilderContext context)
        {
            var type = context.RegistrationType;
            // Concrete types and interfaces not assignable to T pass through to the normal
            // strategies.
            if (type.IsInterface && typeof(T).IsAssignableFrom(type))
            {
                object test;
                if (!_locator.TryGetValue(type, out test))
                {
                    // The first resolution creates the object and stores it under its interface
                    // type; later resolutions take the branch below.
                    context.Existing = _factory(type);
                    _locator.Add(type, context.Existing);
                }
                else
                {
                    context.Existing = test;
                }
                // Unity 5 goes on to build the type unless told the build is complete.
                context.BuildComplete = true;
            }
        }
    }

    public class FactoryMethodUnityExtension<T> : UnityContainerExtension
    {
        private readonly Func<Type, T> _factory;

        public FactoryMethodUnityExtension(Func<Type, T> factory)
        {
            _factory = factory;
        }

        /// <summary>
        /// Registered at the Setup stage, so this strategy runs before the creation stage builds
        /// the object.
        /// </summary>
        protected override void Initialize()
        {
            var strat = new CustomFactoryBuildStrategy<T>(_factory, Context);
            Context.Strategies.Add(strat, UnityBuildStage.Setup);
        }
    }
}
