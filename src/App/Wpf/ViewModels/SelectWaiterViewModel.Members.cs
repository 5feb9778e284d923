using System;
using System.Reactive.Disposables;
using Plugin.App.Interfaces;
using Plugin.Sdk.Wpf.Controls;
using Plugin.Sdk.Wpf.ViewModels;
using ReactiveUI;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;
using Serilog;

namespace Plugin.App.Wpf.ViewModels
{
    public partial class SelectWaiterViewModel
    {
        /// <summary>
        /// order, item and operationService come from ViewService's named parameters, the screen
        /// from the dialog service, the rest from the container.
        /// </summary>
        public SelectWaiterViewModel(IOrder order, IOrderRootItem item, IOperationService operationService,
            IScreen hostScreen, ILogger logger, IUserService userService, ICredentials credentials)
        {
            _order = order;
            _item = item;
            _operationService = operationService;
            _logger = logger;
            _userService = userService;
            _credentials = credentials;
            HostScreen = hostScreen;

            _disposable = new CompositeDisposable();
            _loadCommand = ReactiveCommand.CreateFromObservable(Load).DisposeWith(_disposable);
            _loadCommand.Execute().Subscribe().DisposeWith(_disposable);
        }

        /// <summary>
        /// Writes the selected waiter into the item's comment and closes the dialog; where the host
        /// refuses, the warning is shown and the dialog stays open.
        /// </summary>
        private void UpdateItem()
        {
            try
            {
                _operationService.ChangeOrderItemComment(SelectUser.Name, _order, _item, _credentials);
                (HostScreen as AppRouterScreen)?.View.Close();
            }
            catch (Exception ex)
            {
                ExceptionLogging(ex);
                StatusText = _warningMessage;
                StatusState = StatusPanelState.Warning;
            }
        }
    }
}
