using System.Windows;
using Autofac.Core;
using Plugin.Sdk.Wpf.Enums;

namespace Plugin.Sdk.Wpf.Interfaces
{
    public interface IDialogService
    {
        /// <summary>
        /// Shows the view of TViewModel, resolved with the parameters, in a modal window over the
        /// area, and returns when the window closes.
        /// </summary>
        void ShowDialog<TViewModel>(ProcessAttachingType attachingType, Rect area, params Parameter[] parameters);
    }
}
