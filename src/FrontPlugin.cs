using System.Reactive.Disposables;
using System.Collections.Generic;
using Autofac;
using Plugin.App.Interfaces;
using Plugin.App.Services;
using Plugin.Sdk.Interfaces;
using Serilog;
using Serilog.Events;
using LazyCache;

namespace Plugin
{
    /// <summary>
    /// Класс регистрации взаимодействия с OpenFront из плагина.
    /// </summary>
    public class FrontPlugin : IFrontPlugin
    {
        /// <summary>
        /// Returns no extra logging tags; the dictionary is always empty.
        /// </summary>
        public Dictionary<string, string> GetTags(IComponentContext context)
        {
            var tags = new Dictionary<string, string>();

            return tags;
        }

        /// <summary>
        /// IAppCache and IViewService are single instances; IUserService gets a new instance per
        /// resolve.
        /// </summary>
        public void Configuration(ContainerBuilder builder)
        {
            builder.Register(context => new CachingService())
                .As<IAppCache>()
                .SingleInstance();

            builder.RegisterType<ViewService>()
                .As<IViewService>()
                .SingleInstance();

            builder.RegisterType<UserService>()
                .As<IUserService>();
        }

        public void Run(IContainer container, CompositeDisposable subscription)
        {

        }

        public void Stop(IContainer container)
        {

        }
    }
}
