using System;
using Microsoft.Practices.ObjectBuilder2;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.ObjectBuilder;

namespace Scout.Common.Libraries.MicrosoftUnity
{
    /// <summary>
    /// Resolves interface types assignable to T through the factory and caches each instance in the
    /// extension's locator, so later resolutions get the same object.
    /// </summary>
    public class CustomFactoryBuildStrategy<T> : BuilderStrategy
    {
        private readonly Func<Type, T> _factory;
        private readonly ExtensionContext _baseContext;

        public CustomFactoryBuildStrategy(Func<Type, T> factory, ExtensionContext baseContext)
        {
            _factory = factory;
            _baseContext = baseContext;
        }

        public override void PreBuildUp(IBuilderContext context)
        {
            // The cast assumes the build key is a NamedTypeBuildKey.
            var key = (NamedTypeBuildKey)context.OriginalBuildKey;
            // Concrete types and interfaces not assignable to T pass through to the normal
            // strategies.
            if (key.Type.IsInterface && typeof(T).IsAssignableFrom(key.Type))
            {
                var test = _baseContext.Locator.Get(key.Type);
                if (test == null)
                {
                    // The first resolution creates the object and stores it under its interface
                    // type; later resolutions take the branch below.
                    context.Existing = _factory(key.Type);
                    _baseContext.Locator.Add(key.Type, context.Existing);
                }
                else
                {
                    context.Existing = test;
                }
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
