using System.Linq;
using System.Reflection;
using Autofac;
using Plugin.Sdk.Extensions;
using Plugin.Sdk.Wpf.Interfaces;
using Plugin.Sdk.Wpf.Services;
using ReactiveUI;

namespace Plugin.Sdk.Wpf.Extensions
{
    public static class ScreenRegistrationExtensions
    {
        /// <summary>
        /// The assembly's view models, and its views as their IViewFor&lt;&gt;.
        /// </summary>
        public static ContainerBuilder RegisterScreens(this ContainerBuilder builder, Assembly assembly)
        {
            var types = assembly.GetLoadableTypes().ToArray();

            builder.RegisterTypes(types.Where(type => type.Name.EndsWith("ViewModel")).ToArray())
                .AsSelf();

            builder.RegisterTypes(types)
                .AsClosedTypesOf(typeof(IViewFor<>));

            return builder;
        }

        /// <summary>
        /// The SDK's services and the assembly's classes named *Service, as their interfaces; the
        /// registrations already made stay the defaults.
        /// </summary>
        public static ContainerBuilder RegisterServices(this ContainerBuilder builder, Assembly assembly)
        {
            builder.RegisterType<DialogService>()
                .As<IDialogService>()
                .SingleInstance();

            builder.RegisterTypes(assembly.GetLoadableTypes().Where(type => type.Name.EndsWith("Service")).ToArray())
                .AsImplementedInterfaces()
                .PreserveExistingDefaults();

            return builder;
        }
    }
}
