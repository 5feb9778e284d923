// Stand-in for the host program (the POS front office), in memory: its users with their PINs and
// shifts, the current user, orders with their items, and the buttons that plug-ins add to the
// order edit screen, which Press runs on an order.
using System;
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;

namespace Resto.Front.Api
{
    public sealed class Host : IOperationService
    {
        public Host()
        {
            PluginContext.Log = new ConsoleLog();
            PluginContext.Operations = this;
        }

        public List<User> Users { get; } = new List<User>();
        public User CurrentUser { get; set; }
        public List<Button> Buttons { get; } = new List<Button>();

        public IReadOnlyList<IUser> GetUsers() => Users;

        public IUser GetCurrentUser() => CurrentUser;

        public ICredentials AuthenticateByPin(string pin) =>
            Users.Any(user => user.Pin == pin) ? new Credentials() : throw new InvalidOperationException("No user has this PIN.");

        public void ChangeOrderItemComment(string comment, IOrder order, IOrderRootItem item, ICredentials credentials)
        {
            if (credentials == null || !order.Items.Contains(item))
                throw new InvalidOperationException("The host refused to change the item's comment.");
            ((OrderItem)item).Comment = comment;
        }

        public IDisposable AddButtonToOrderEditScreen(string caption, Action<(IOrder order, IOperationService os)> callback)
        {
            var button = new Button(this, caption, callback);
            Buttons.Add(button);
            return button;
        }

        public sealed class Button : IDisposable
        {
            private readonly Host _host;
            private readonly Action<(IOrder order, IOperationService os)> _callback;

            public Button(Host host, string caption, Action<(IOrder order, IOperationService os)> callback)
            {
                _host = host;
                _callback = callback;
                Caption = caption;
            }

            public string Caption { get; }

            public void Press(IOrder order) => _callback((order, _host));

            public void Dispose() => _host.Buttons.Remove(this);
        }

        private sealed class Credentials : ICredentials
        {
        }
    }

    public sealed class User : IUser
    {
        public Guid Id { get; } = Guid.NewGuid();
        public string Name { get; set; }
        public bool IsSessionOpen { get; set; }
        public string Pin { get; set; }
    }

    public sealed class Order : IOrder
    {
        public Order(params OrderItem[] items) => Items = items;

        public IReadOnlyList<IOrderRootItem> Items { get; }
    }

    public sealed class OrderItem : IOrderRootItem
    {
        public string Comment { get; set; }
    }
}
