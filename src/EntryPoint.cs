/*
 * Serves as the host's entry point. The constructor builds the Autofac container from this
 * assembly, registering workers, handlers, screens and services, then runs FrontPlugin.
 * Disposables created along the way are collected in _subscription. Dispose tears down in order:
 * FrontPlugin.Stop, the container, then _subscription, and finally it flushes the logs.
 */
using System;
using System.Reactive.Disposables;
using System.Runtime.InteropServices;
using Autofac;
using LazyCache;
using Plugin.App.Interfaces;
using Plugin.App.Services;
using Plugin.Sdk.Extensions.Builder;
using Plugin.Sdk.Extensions.Container;
using Plugin.Sdk.Wpf.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;

namespace Plugin
{
    /// <summary>
    /// Takes the constant from GeneralConstantsService, so changing PluginLicense changes the
    /// module id declared here.
    /// </summary>
    [PluginLicenseModuleId(GeneralConstantsService.PluginLicense)]
    public sealed class EntryPoint : IFrontPlugin, IDisposable
    {
        private readonly Autofac.IContainer _container;
        private readonly Sdk.Interfaces.IFrontPlugin _frontPlugin;
        private readonly CompositeDisposable _subscription;

        public EntryPoint()
        {
            try
            {
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                _subscription = new CompositeDisposable();
                _frontPlugin = new FrontPlugin();

                // Registrations come before Build. The later steps work on the built container,
                // and RunPlugin comes last, after the container has been handed to the locator.
                _container = new ContainerBuilder()
                    .AddIiko()
                    .AddLogger(() => new Serilog.LoggerConfiguration(), _frontPlugin.GetTags)
                    .AddAndRegisterWorkers(assembly, _subscription)
                    .AddAndRegisterHandlers(assembly, _subscription)
                    .AddPluginConfigurations(_frontPlugin)
                    .AddGeneralConstantsService<GeneralConstantsService>()
                    .RegisterScreens(assembly)
                    .RegisterServices(assembly)
                    .Build()
                    .SetContainerToLocator(Sdk.Wpf.PluginContext.SetContainer)
                    .SetReactiveLifetimeScope()
                    .CreateAllWithPrecreationAttribute()
                    .RunPlugin(_frontPlugin, _subscription);
            }
            catch (Exception ex)
            {
                // A failure here is logged and passed on, so the host knows the plug-in did not start.
                PluginContext.Log.Error(ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// Each step has its own try block, so a failure is logged and the later steps still run.
        /// InvalidComObjectException is logged only as a warning.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Stop receives the container, so it has to run before the container is disposed.
                _frontPlugin.Stop(_container);
            }
            catch (InvalidComObjectException ex)
            {
                PluginContext.Log.Warn(ex.Message);
            }
            catch (Exception ex)
            {
                PluginContext.Log.Error(ex.Message, ex);
            }

            try
            {
                _container.Dispose();
            }
            catch (InvalidComObjectException ex)
            {
                PluginContext.Log.Warn(ex.Message);
            }
            catch (Exception ex)
            {
                PluginContext.Log.Error(ex.Message, ex);
            }

            try
            {
                // Releases whatever the builder steps and RunPlugin added to _subscription.
                _subscription.Dispose();
            }
            catch (InvalidComObjectException ex)
            {
                PluginContext.Log.Warn(ex.Message);
            }
            catch (Exception ex)
            {
                PluginContext.Log.Error(ex.Message, ex);
            }

            // Flushes buffered Serilog events after everything that might still log has been
            // disposed.
            Serilog.Log.CloseAndFlush();
            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
