using Unity;

namespace Scout.Common.Libraries.MicrosoftUnity
{
    /// <summary>
    /// The program's one Unity container: the program registers its services in it at start,
    /// and every part resolves them through IoC.Container.Resolve&lt;T&gt;().
    /// </summary>
    public static class IoC
    {
        private static readonly IoCContainer _container = new IoCContainer();

        public static IoCContainer Container
        {
            get { return _container; }
        }
    }

    /// <summary>
    /// A Unity container whose Resolve&lt;T&gt;() needs no <c>using Unity;</c> in the caller.
    /// </summary>
    public class IoCContainer : UnityContainer
    {
        public T Resolve<T>()
        {
            return UnityContainerExtensions.Resolve<T>(this);
        }
    }
}
