/*
 * Opens the waiter-selection dialog for one item of an order, with the host's operation service.
 */
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;

namespace Plugin.App.Interfaces
{
    public interface IViewService
    {
        void ShowSelectWaiter(IOrder order, IOrderRootItem item, IOperationService operationService);
    }
}
