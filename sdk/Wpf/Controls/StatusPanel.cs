/*
 * A TextBlock whose State dependency property recolours its text: red in Warning, black otherwise.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Plugin.Sdk.Wpf.Controls
{
    /// <summary>
    /// A status line whose text turns red in the warning state.
    /// </summary>
    public class StatusPanel : TextBlock
    {
        /// <summary>
        /// The callback runs only when the value changes, so the default Normal leaves Foreground
        /// untouched until the first change, and a later return to Normal sets it black.
        /// </summary>
        public static readonly DependencyProperty StateProperty = DependencyProperty.Register(
            nameof(State), typeof(StatusPanelState), typeof(StatusPanel),
            new PropertyMetadata(StatusPanelState.Normal, (panel, e) => ((StatusPanel)panel).Foreground =
                (StatusPanelState)e.NewValue == StatusPanelState.Warning ? Brushes.Red : Brushes.Black));

        public StatusPanelState State
        {
            get => (StatusPanelState)GetValue(StateProperty);
            set => SetValue(StateProperty, value);
        }
    }
}
