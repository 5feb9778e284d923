/*
 * Binds the waiter dialog's list, status panel and continue button to SelectWaiterViewModel while
 * the view is active.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using Plugin.App.Models;
using Plugin.App.Wpf.ViewModels;
using ReactiveUI;

namespace Plugin.App.Wpf.Views
{
    public partial class SelectWaiterView : IViewFor<SelectWaiterViewModel>
    {

        /// <summary>
        /// Backs ViewModel with a dependency property so WPF can set and bind it.
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register(
            nameof(ViewModel), typeof(SelectWaiterViewModel), typeof(SelectWaiterView));
        public SelectWaiterViewModel ViewModel
        {
            get => (SelectWaiterViewModel)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            // Assigning an object of any other type through the non-generic interface throws
            // InvalidCastException.
            set => ViewModel = (SelectWaiterViewModel)value;
        }
        public SelectWaiterView()
        {
            InitializeComponent();

            // These bindings are disposed on deactivation and made again on the next activation.
            this.WhenActivated(d =>
            {
                // Also sets DataContext so that XAML bindings inside the view can reach the view
                // model.
                this.WhenAnyValue(v => v.ViewModel).BindTo(this, v => v.DataContext).DisposeWith(d);

                // One-way because the view model replaces Users wholesale on each selection, and
                // the list follows each new collection.
                this.OneWayBind(this.ViewModel, vm => vm.Users, v => v.WaiterList.ItemsSource).DisposeWith(d);
                this.Bind(ViewModel, vm => vm.StatusText, v => v.StatusPanel.Text).DisposeWith(d);
                this.Bind(ViewModel, vm => vm.StatusState, v => v.StatusPanel.State).DisposeWith(d);

                this.BindCommand(this.ViewModel, vm => vm.ContinueCommand, v => v.ContinueButton).DisposeWith(d);
            });
        }
    }
}
