using System.Collections.Generic;
using System.Reactive.Disposables;
using Autofac;

namespace Plugin.Sdk.Interfaces
{
    /// <summary>
    /// The plug-in's own part: its log tags, its registrations, and its start and stop.
    /// </summary>
    public interface IFrontPlugin
    {
        Dictionary<string, string> GetTags(IComponentContext context);
        void Configuration(ContainerBuilder builder);
        void Run(IContainer container, CompositeDisposable subscription);
        void Stop(IContainer container);
    }
}
