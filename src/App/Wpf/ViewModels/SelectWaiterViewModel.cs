/*
 * Drives the waiter-selection dialog. Load fills Users from the users with an open session,
 * selects the current user, moves them to the top and creates the commands. Every selection,
 * whether from SelectWaiterCommand or from setting SelectUser, goes through one subscription that
 * updates the status panel and the IsSelected flags on the dispatcher. ContinueCommand runs
 * UpdateItem on the view's dispatcher. All subscriptions and commands share _disposable, which
 * Dispose releases.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Windows.Threading;
using Plugin.App.Interfaces;
using Plugin.App.Models;
using Plugin.Sdk.Wpf.Helpers;
using Plugin.Sdk.Wpf.Controls;
using Plugin.Sdk.Wpf.ViewModels;
using ReactiveUI;
using ReactiveUI.SourceGenerators;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;
using Serilog;

namespace Plugin.App.Wpf.ViewModels
{
    public partial class SelectWaiterViewModel : ReactiveObject, IRoutableViewModel, IDisposable
    {
        private const string _statusTextTemplate = "Выбран официант: {0}";
        private const string _warningMessage = "Не удалось добавить комментарий к позиции, проверьте настройки в iikoOffice";

        private readonly CompositeDisposable _disposable;
        private readonly ILogger _logger;
        private readonly IOperationService _operationService;
        private readonly IUserService _userService;
        private readonly ICredentials _credentials;
        private IOrder _order;
        private IOrderRootItem _item;
        private List<IUser> _users;

        #region Properties

        /// <inheritdoc />
        public string UrlPathSegment { get; set; }
        /// <inheritdoc />
        public IScreen HostScreen { get; set; }

        [Reactive]
        public partial ObservableCollection<UserDto> Users { get; set; }

        [Reactive]
        public partial UserDto SelectUser { get; set; }

        [Reactive]
        public partial string StatusText { get; set; }

        [Reactive]
        public partial StatusPanelState StatusState { get; set; }
        public ReactiveCommand<UserDto, Unit> SelectWaiterCommand { get; set; }
        public ReactiveCommand<Unit, Unit> ContinueCommand { get; set; }
        private ReactiveCommand<Unit, Unit> _loadCommand { get; set; }
        /// <summary>
        /// This is null when HostScreen is not an AppRouterScreen, and every Invoke below depends
        /// on it.
        /// </summary>
        private Dispatcher _dispatcher => (HostScreen as AppRouterScreen)?.View.Dispatcher;

        #endregion

        /// <summary>
        /// The SelectUser subscription is made before SelectUser is first assigned, so that first
        /// assignment already fills the status panel and marks the current user.
        /// </summary>
        private IObservable<Unit> Load() =>
            Observable.StartAsync(async () =>
            {
                try
                {
                    _disposable.Add(this.WhenAnyValue(vm => vm.SelectUser)
                        .Where(q => q != null)
                        .Subscribe(user =>
                        {
                            _dispatcher.Invoke(() =>
                            {
                                StatusState = StatusPanelState.Normal;
                                StatusText = string.Format(_statusTextTemplate, user.Name);

                                // Only the item whose Id matches ends up selected. A user who is
                                // not in the list leaves every flag false.
                                foreach(var waiter in Users)
                                {
                                    waiter.IsSelected = waiter.Id == user.Id;
                                }
                                // UserDto raises no change notifications, so a new collection
                                // holding the same items replaces the old one and the bound list
                                // picks up the changed flags.
                                Users = new ObservableCollection<UserDto>(Users);
                            });
                        })
                    );

                    // Uses the default filter, so only users with an open session are listed.
                    _users = _userService.GetAllUsers();

                    Users = new ObservableCollection<UserDto>(_users.Select(s => new UserDto { Name = s.Name, Id = s.Id }));

                    var currentUser = _userService.GetCurrentUser();

                    // This is a new UserDto, not an item of Users, so the matching below goes by
                    // Id.
                    SelectUser = new UserDto
                    {
                        Name = currentUser.Name,
                        Id = currentUser.Id
                    };

                    // Puts the current user first; one with no open shift is not in the list.
                    var currentIndex = Users.IndexOf(Users.FirstOrDefault(q => q.Id == SelectUser.Id));
                    // IndexOf gives -1 when FirstOrDefault found nothing. Otherwise, for example,
                    // the item at index 3 moves to 0 and the items before it shift down one.
                    if (currentIndex >= 0)
                        Users.Move(currentIndex, 0);

                    SelectWaiterCommand = ReactiveCommand.CreateFromObservable<UserDto, Unit>(SelectWaiter).DisposeWith(_disposable);
                    ContinueCommand = ReactiveCommand.CreateFromObservable(Continue).DisposeWith(_disposable);

                    // Subscribing to ThrownExceptions keeps command failures away from
                    // ReactiveUI's default handler, which would rethrow them; here they are only
                    // logged.
                    _disposable.Add(ContinueCommand.ThrownExceptions.Subscribe(ExceptionLogging));
                    _disposable.Add(SelectWaiterCommand.ThrownExceptions.Subscribe(ExceptionLogging));
                }
                catch (Exception ex)
                {
                    // A failure partway through keeps whatever was already set, such as Users
                    // without a selection, and is only logged.
                    _logger.Warning(ex, ex.Message);
                }
            });

        private void ExceptionLogging(Exception ex) => _logger.Warning(ex, "{e}", ex.Message);

        private IObservable<Unit> Continue() =>
            Observable.StartAsync(async () =>
            {
                // UpdateItem runs synchronously on the view's dispatcher.
                _dispatcher.Invoke(new Action(UpdateItem));
            },
            RxApp.MainThreadScheduler);

        private IObservable<Unit> SelectWaiter(UserDto user) =>
            Observable.StartAsync(async () =>
            {
                // Only sets SelectUser; the subscription made in Load does the status and flag
                // updates.
                SelectUser = user;

            },
            RxApp.MainThreadScheduler);

        /// <inheritdoc />
        public void Dispose()
        {
            // Users is null if Load never reached its assignment.
            Users?.Clear();
            _disposable?.Dispose();
        }
    }
}
