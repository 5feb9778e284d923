using System.Reactive.Disposables;
using System.Collections.Generic;
using System.Linq;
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
            return new Dictionary<string, string>();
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

        /// <summary>
        /// Adds the button that opens the waiter dialog for the order's last item; it goes when
        /// the plug-in stops.
        /// </summary>
        public void Run(IContainer container, CompositeDisposable subscription)
        {
            subscription.Add(container.Resolve<Resto.Front.Api.IOperationService>().AddButtonToOrderEditScreen("Выбрать официанта",
                x => container.Resolve<IViewService>().ShowSelectWaiter(x.order, x.order.Items.Last(), x.os)));
        }

        public void Stop(IContainer container)
        {

        }
    }
}
