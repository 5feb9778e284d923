using System.Windows;
using ReactiveUI;

namespace Plugin.Sdk.Wpf.ViewModels
{
    /// <summary>
    /// The screen of one dialog: its router and its window.
    /// </summary>
    public class AppRouterScreen : IScreen
    {
        public RoutingState Router { get; } = new RoutingState();
        public Window View { get; set; }
    }
}
