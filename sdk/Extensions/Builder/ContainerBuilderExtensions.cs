/*
 * Extension methods that add registrations to an Autofac ContainerBuilder and return the same
 * builder, so the calls chain. AddIiko takes the host's operation service from the host's static
 * PluginContext. It also gets credentials by logging in with the PIN from
 * IGeneralConstantsService, so that service must be registered before ICredentials is resolved.
 * AddLogger builds one Serilog logger with the host sink and the plug-in's tags. Workers and
 * handlers are picked by the ending of their type name and made externally owned singletons. Those
 * that are disposable join the caller's CompositeDisposable, so disposing that subscription ends
 * them, not the container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reflection;
using Autofac;
using Plugin.Sdk.Interfaces;
using Resto.Front.Api.Data.Security;
using Serilog;

namespace Plugin.Sdk.Extensions.Builder
{
    public static class ContainerBuilderExtensions
    {
        /// <summary>
        /// The host's services: its operations, and the credentials of the user whose PIN the
        /// plug-in's constants give.
        /// </summary>
        public static ContainerBuilder AddIiko(this ContainerBuilder builder)
        {
            // A lambda, so PluginContext.Operations is read when the service is resolved, not when
            // this is registered; the host must have set it by then. ExternallyOwned keeps the
            // container from ever disposing it.
            builder.Register(context => Resto.Front.Api.PluginContext.Operations)
                .As<Resto.Front.Api.IOperationService>()
                .ExternallyOwned();

            // No lifetime is given, so Autofac's default of one instance per dependency applies:
            // every resolve of ICredentials logs in by PIN again.
            builder.Register(context => context.Resolve<Resto.Front.Api.IOperationService>()
                    .AuthenticateByPin(context.Resolve<IGeneralConstantsService>().IikoUserPin))
                .As<ICredentials>();

            return builder;
        }

        /// <summary>
        /// One logger, enriched with the tags and writing to the host's log; it is also Serilog's
        /// Log.Logger, which is flushed when the plug-in stops.
        /// </summary>
        public static ContainerBuilder AddLogger(this ContainerBuilder builder, Func<LoggerConfiguration> configuration,
            Func<IComponentContext, Dictionary<string, string>> tags)
        {
            // SingleInstance makes this lambda run once, on the first resolve of ILogger, so
            // tags(context) may resolve other registrations then.
            builder.Register(context =>
                {
                    var loggerConfiguration = configuration().WriteTo.Sink(new HostLogSink());
                    // Enrich.WithProperty adds to the same configuration object, so its return
                    // value can be dropped.
                    foreach (var tag in tags(context))
                        loggerConfiguration.Enrich.WithProperty(tag.Key, tag.Value);

                    // The assignment both sets Serilog's static Log.Logger and returns that logger
                    // as the container's instance.
                    return Log.Logger = loggerConfiguration.CreateLogger();
                })
                .As<ILogger>()
                .SingleInstance()
                .ExternallyOwned();

            return builder;
        }

        public static ContainerBuilder AddAndRegisterWorkers(this ContainerBuilder builder, Assembly assembly, CompositeDisposable subscription) =>
            builder.AddSingletonsEndingIn("Worker", assembly, subscription);

        public static ContainerBuilder AddAndRegisterHandlers(this ContainerBuilder builder, Assembly assembly, CompositeDisposable subscription) =>
            builder.AddSingletonsEndingIn("Handler", assembly, subscription);

        public static ContainerBuilder AddPluginConfigurations(this ContainerBuilder builder, IFrontPlugin plugin)
        {
            // Autofac's last registration of a service wins, so the plug-in's registrations
            // override defaults made before this call.
            plugin.Configuration(builder);
            return builder;
        }

        public static ContainerBuilder AddGeneralConstantsService<T>(this ContainerBuilder builder) where T : IGeneralConstantsService
        {
            builder.RegisterType<T>()
                .As<IGeneralConstantsService>()
                .SingleInstance();

            return builder;
        }

        /// <summary>
        /// Single instances, as themselves and their interfaces; a disposable one ends with the
        /// subscription.
        /// </summary>
        private static ContainerBuilder AddSingletonsEndingIn(this ContainerBuilder builder, string suffix, Assembly assembly,
            CompositeDisposable subscription)
        {
            // The EndsWith test is case-sensitive: a class named OrderWorker matches "Worker",
            // OrderWorkers does not. OnActivated runs once per type because each is a single
            // instance, and only when it is first resolved, so a worker never resolved never joins
            // the subscription.
            builder.RegisterTypes(assembly.GetLoadableTypes().Where(type => type.Name.EndsWith(suffix)).ToArray())
                .AsSelf()
                .AsImplementedInterfaces()
                .SingleInstance()
                .ExternallyOwned()
                .OnActivated(e =>
                {
                    if (e.Instance is IDisposable disposable)
                        subscription.Add(disposable);
                });

            return builder;
        }
    }
}
