/*
 * Controls how the main window closes and how it responds to a request to come to the front.
 * Closing shows an exit confirmation only when _askExit is set, which happens once content has
 * rendered. The kind of dialog depends on the three display checkboxes and on whether color
 * correction changes are still unapplied. Choosing to turn the options on before exiting saves
 * them to settings and re-enables them through the edge and color correction models. The window
 * procedure hook restores the window on WM_SHOWME.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ColorExpertCinema
{
    public partial class MainWindow : Window
    {
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_askExit == false) 
            {
                return; 
            }

            Popup.ExitConfirmation dlg;
            // The checkboxes outrank pending changes: if any one is off, the dialog shows only the
            // options that are off, for example pixel RGB alone when it is the sole unchecked box.
            if ((chkShowPixelRGB.IsChecked.Value && chkShowModuleRGB.IsChecked.Value && chkShowEdgeCorrection.IsChecked.Value) == false)
            {
                dlg = new Popup.ExitConfirmation(this, canvas, Popup.ExitConfirmation.EType.OptionsOFF);
                dlg.PixelRGBCC.Visibility = chkShowPixelRGB.IsChecked.Value == false ? Visibility.Visible : Visibility.Collapsed;
                dlg.ModuleRGBCC.Visibility = chkShowModuleRGB.IsChecked.Value == false ? Visibility.Visible : Visibility.Collapsed;
                dlg.EdgeCorrection.Visibility = chkShowEdgeCorrection.IsChecked.Value == false ? Visibility.Visible : Visibility.Collapsed;

            }
            else
            {
                // An enabled apply button means the current color correction edits have not been
                // applied yet.
                if (btnColorCorrectionApply.IsEnabled)
                {
                    dlg = new Popup.ExitConfirmation(this, canvas, Popup.ExitConfirmation.EType.UnappliedChanges);
                }
                else
                {
                    dlg = new Popup.ExitConfirmation(this, canvas, Popup.ExitConfirmation.EType.Exit);
                }
            }
            dlg.ShowDialog();
            switch (dlg.Result)
            {
                case Popup.ExitConfirmation.EResult.Exit: break;
                case Popup.ExitConfirmation.EResult.Cancel: e.Cancel = true; break;
                case Popup.ExitConfirmation.EResult.OnAndExit:
                    chkShowPixelRGB.IsChecked = true;
                    chkShowModuleRGB.IsChecked = true;
                    chkShowEdgeCorrection.IsChecked = true;

                    Properties.Settings.Default.EdgeCorrection = chkShowEdgeCorrection.IsChecked.Value;
                    Properties.Settings.Default.Save();

                    Properties.Settings.Default.ColorCorrection = chkShowModuleRGB.IsChecked.Value;
                    Properties.Settings.Default.Save();

                    Properties.Settings.Default.PixelRGB = chkShowPixelRGB.IsChecked.Value;
                    Properties.Settings.Default.Save();

                    var o = new ColorExpertCinemaModel.EdgeCorrectionModel();
                    // The edge model is initialized only when a cabinet connection is open.
                    if (o.isCabinetConnectionOpen()) o.Init();
                    if (chkShowEdgeCorrection.IsChecked.Value) o.ShowEdge(true, true);

                    var p = new ColorExpertCinemaModel.ColorCorrectionModel();
                    if (chkShowModuleRGB.IsChecked.Value) p.DisplayModuleRGB(true);
                    if (chkShowPixelRGB.IsChecked.Value) p.DisplayPixelRGB(true);

                    break;
            }
            // Re-arms the prompt so that a cancelled close asks again the next time.
            _askExit = true;
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == NativeMethods.WM_SHOWME)
            {
                Activate();
                if (WindowState == WindowState.Minimized)
                {
                    WindowState = WindowState.Normal;
                }
            }
            // Returning zero without setting handled lets every message, this one included,
            // continue to other processing.
            return IntPtr.Zero;

        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            _askExit = true;
        }
    }
}
