using System;
using System.Windows;
using System.Windows.Controls;

namespace ColorExpertCinema.Popup
{
    /// <summary>
    /// A dialog owned by another window. The owner's block overlay, when one is given, is shown
    /// while the dialog is open, so the owner looks inactive behind it.
    /// </summary>
    public class PopupBase : Window
    {
        private Canvas blockOverlay;

        protected PopupBase(Window owner, Canvas blockOverlay)
        {
            this.blockOverlay = blockOverlay;
            Owner = owner;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            WindowStyle = WindowStyle.ToolWindow;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
            Loaded += PopupBase_Loaded;
            Closed += PopupBase_Closed;
        }

        private void PopupBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (blockOverlay != null)
                blockOverlay.Visibility = Visibility.Visible;
        }

        private void PopupBase_Closed(object sender, EventArgs e)
        {
            if (blockOverlay != null)
                blockOverlay.Visibility = Visibility.Hidden;
        }
    }
}
