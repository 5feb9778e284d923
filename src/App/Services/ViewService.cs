/*
 * Opens the waiter-selection dialog on the primary screen and passes the order, the item and the
 * operation service to the view model through the dialog service.
 */
using Plugin.App.Interfaces;
using Plugin.App.Wpf.ViewModels;
using Plugin.Sdk.Wpf.Helpers;
using Plugin.Sdk.Wpf.Enums;
using Plugin.Sdk.Wpf.Interfaces;
using Plugin.App.Wpf.Views;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api;
using Autofac;

namespace Plugin.App.Services
{
    public class ViewService : IViewService
    {
        private readonly IDialogService _dialogService;
        private readonly Serilog.ILogger _logger;

        public ViewService(IDialogService dialogService, Serilog.ILogger logger)
        {
            _dialogService = dialogService;
            _logger = logger;
        }

        public void ShowSelectWaiter(IOrder order, IOrderRootItem item, IOperationService operationService)
        {
            try
            {
                // Autofac matches NamedParameter by name, so these names must stay equal to the
                // view model's constructor parameter names.
                _dialogService.ShowDialog<SelectWaiterViewModel>(ProcessAttachingType.Smart,
                ScreenHelper.GetPrimaryScreen(),
                new NamedParameter(nameof(order), order),
                new NamedParameter(nameof(item), item),
                new NamedParameter(nameof(operationService), operationService));
            }
            catch(System.Exception ex)
            {
                // Any failure to show the dialog is logged as a warning and swallowed, so it does
                // not reach the caller.
                _logger.Warning(ex, "{e}", ex.Message);
            }
        }
    }
}
