/*
 * Tests the plug-in's start and stop against the in-memory host. xUnit builds a new instance for
 * each test, so each test gets a fresh Host, which points the static PluginContext at itself. Each
 * test also gets a StringWriter that takes the console output, so the log text can be checked.
 */
using System;
using System.IO;
using Autofac;
using Plugin.App.Interfaces;
using Plugin.App.Services;
using Resto.Front.Api;
using Resto.Front.Api.Data.Security;
using Xunit;

// The host's statics are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Plugin.Tests
{
    public class EntryPointTests
    {
        private readonly Host _host = new Host();
        private readonly StringWriter _log = new StringWriter();

        public EntryPointTests() => Console.SetOut(_log);

        [Fact]
        public void StartAddsTheButtonAndStopTakesItAway()
        {
            var plugin = new EntryPoint();
            // Starting the plug-in must add exactly one button; Assert.Single fails on none or
            // several.
            Assert.Equal("Выбрать официанта", Assert.Single(_host.Buttons).Caption);

            plugin.Dispose();

            Assert.Empty(_host.Buttons);
            Assert.DoesNotContain("ERROR", _log.ToString());
            // The stop message must be the last log line; ConsoleLog writes each line with a
            // trailing newline.
            Assert.EndsWith("Plugin stopped." + Environment.NewLine, _log.ToString());
        }

        [Fact]
        public void ViewServiceIsOneInstanceAndUserServiceNewPerResolve()
        {
            // A user with the plug-in's PIN lets Host.AuthenticateByPin succeed; without one,
            // resolving ICredentials throws.
            _host.Users.Add(new User { Pin = new GeneralConstantsService().IikoUserPin });

            using (new EntryPoint())
            {
                var container = Sdk.Wpf.PluginContext.Container;
                // A single instance gives the same object twice, while the user service's default
                // lifetime gives two objects.
                Assert.Same(container.Resolve<IViewService>(), container.Resolve<IViewService>());
                Assert.NotSame(container.Resolve<IUserService>(), container.Resolve<IUserService>());
                Assert.NotNull(container.Resolve<ICredentials>());
            }
        }

        /// <summary>
        /// Here, without WPF, the press ends in ViewService's warning that the dialog could not load.
        /// </summary>
        [Fact]
        public void ButtonPressReachesTheWaiterDialog()
        {
            using (new EntryPoint())
                _host.Buttons[0].Press(new Order(new OrderItem()));

            // The double quote comes from Serilog rendering a string property in quotes.
            Assert.Contains("WARN \"Could not load file or assembly 'PresentationFramework", _log.ToString());
        }
    }
}
