/*
 * Steps run on a built container, each returning it so they chain. The steps hand the container to
 * a setter, register its views with Splat's locator and resolve every class marked with
 * PrecreationAttribute. The last step runs the plug-in with the caller's subscription.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using Autofac;
using Autofac.Core;
using Plugin.Sdk.Attributes;
using Plugin.Sdk.Interfaces;
using ReactiveUI;
using Splat;

namespace Plugin.Sdk.Extensions.Container
{
    public static class ContainerExtensions
    {
        public static IContainer SetContainerToLocator(this IContainer container, Action<IContainer> setContainer)
        {
            setContainer(container);
            return container;
        }

        /// <summary>
        /// Lets ReactiveUI's locator, and so its ViewLocator, resolve the views that the container
        /// holds.
        /// </summary>
        public static IContainer SetReactiveLifetimeScope(this IContainer container)
        {
            // Collects every closed IViewFor<T> service type, which is how RegisterScreens
            // registers views.
            var views = container.ComponentRegistry.Registrations
                .SelectMany(registration => registration.Services)
                .OfType<IServiceWithType>()
                .Select(service => service.ServiceType)
                .Where(type => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IViewFor<>));

            // Each iteration has its own view variable, so each lambda resolves its own type, from
            // the root container and at the time of the call.
            foreach (var view in views)
                Locator.CurrentMutable.Register(() => container.Resolve(view), view);

            return container;
        }

        public static IContainer CreateAllWithPrecreationAttribute(this IContainer container)
        {
            // IsDefined with false looks only at the class itself, not at its base classes.
            // Resolving a registration's first typed service creates the component, and for a
            // single instance such as a worker this makes the shared instance up front. ToList
            // takes the list before any resolving starts.
            var services = container.ComponentRegistry.Registrations
                .Where(registration => registration.Activator.LimitType.IsDefined(typeof(PrecreationAttribute), false))
                .Select(registration => registration.Services.OfType<IServiceWithType>().First().ServiceType)
                .ToList();

            foreach (var service in services)
                container.Resolve(service);

            return container;
        }

        public static IContainer RunPlugin(this IContainer container, IFrontPlugin plugin, CompositeDisposable subscription)
        {
            plugin.Run(container, subscription);
            return container;
        }
    }
}
