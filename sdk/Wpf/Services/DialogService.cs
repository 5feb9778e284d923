using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using Autofac;
using Autofac.Core;
using Plugin.Sdk.Wpf.Enums;
using Plugin.Sdk.Wpf.Interfaces;
using Plugin.Sdk.Wpf.ViewModels;
using ReactiveUI;

namespace Plugin.Sdk.Wpf.Services
{
    public class DialogService : IDialogService
    {
        /// <summary>
        /// WPF needs an STA thread, so the window and its view model live on one of their own; an
        /// error there is thrown again to the caller.
        /// </summary>
        public void ShowDialog<TViewModel>(ProcessAttachingType attachingType, Rect area, params Parameter[] parameters)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    Show<TViewModel>(attachingType, area, parameters);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();

            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// The view model gets the window's screen as its IScreen, and its scope ends, disposing
        /// it, when the window closes.
        /// </summary>
        private static void Show<TViewModel>(ProcessAttachingType attachingType, Rect area, Parameter[] parameters)
        {
            var window = new Window { Left = area.Left, Top = area.Top, Width = area.Width, Height = area.Height };
            var owner = Process.GetCurrentProcess().MainWindowHandle;
            if (attachingType == ProcessAttachingType.Smart && owner != IntPtr.Zero)
                new WindowInteropHelper(window).Owner = owner;

            var screen = new AppRouterScreen { View = window };
            using (var scope = PluginContext.Container.BeginLifetimeScope())
            {
                var viewModel = scope.Resolve<TViewModel>(parameters.Append(new TypedParameter(typeof(IScreen), screen)));
                var view = ViewLocator.Current.ResolveView(viewModel);
                view.ViewModel = viewModel;
                window.Content = view;
                window.ShowDialog();
            }
        }
    }
}
