using Autofac;

namespace Plugin.Sdk.Wpf
{
    /// <summary>
    /// Keeps the plug-in's container for the dialog service.
    /// </summary>
    public static class PluginContext
    {
        public static IContainer Container { get; private set; }

        public static void SetContainer(IContainer container) => Container = container;
    }
}
