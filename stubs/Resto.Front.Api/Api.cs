// Stand-in for the host program's plugin API (Resto.Front.Api), which no registry serves: only the
// members that the plug-in, its SDK, the example and the tests call. The in-memory host is Host.cs.
using System;
using System.Collections.Generic;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }

    public static class PluginContext
    {
        public static ConsoleLog Log { get; set; }
        public static IOperationService Operations { get; set; }
    }

    public sealed class ConsoleLog
    {
        public void Info(string message) => Console.WriteLine("INFO " + message);
        public void Warn(string message) => Console.WriteLine("WARN " + message);
        public void Error(string message, Exception exception) => Console.WriteLine("ERROR " + message + Environment.NewLine + exception);
    }

    public interface IOperationService
    {
        IReadOnlyList<IUser> GetUsers();
        IUser GetCurrentUser();
        ICredentials AuthenticateByPin(string pin);
        void ChangeOrderItemComment(string comment, IOrder order, IOrderRootItem item, ICredentials credentials);
        IDisposable AddButtonToOrderEditScreen(string caption, Action<(IOrder order, IOperationService os)> callback);
    }
}

namespace Resto.Front.Api.Attributes
{
    /// <summary>
    /// Names the licence module that the host checks before it loads the plug-in; the stand-in
    /// checks nothing and grants nothing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
        }
    }
}

namespace Resto.Front.Api.Data.Security
{
    public interface IUser
    {
        Guid Id { get; }
        string Name { get; }
        bool IsSessionOpen { get; }
    }

    public interface ICredentials
    {
    }
}

namespace Resto.Front.Api.Data.Orders
{
    public interface IOrder
    {
        IReadOnlyList<IOrderRootItem> Items { get; }
    }

    public interface IOrderRootItem
    {
        string Comment { get; }
    }
}
