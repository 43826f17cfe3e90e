/*
 * Setup window that waits for the I2C device to connect and collects wall position, pixel pitch
 * and resolution before opening MainWindow with them. If a tab was saved, the device is connected
 * and setup is not forced, it skips the form and opens MainWindow on that tab at once. Connection
 * events from the shared DeviceMonitor update the status label and enable Next. The _askClosing
 * flag decides whether closing asks for exit confirmation. It is cleared just before the code
 * closes the window itself and is set on first render and on every closing attempt.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Interop;

namespace ColorExpertCinema
{
  /// <summary>
  /// Interaction logic for setup.xaml
  /// </summary>
  public partial class Setup : Window
  {

    /// <summary>
    /// When true, the form is shown even when a saved tab and a connected device would let it go
    /// straight to MainWindow.
    /// </summary>
    private bool _force;
    private bool _askClosing = false;
    private bool previouslyConnected = false;
    private DeviceMonitor monitor;

    public Setup() : this(false)
    {
    }

    public Setup( bool force)
    {

      _force = force;
      monitor = App.DeviceMonitor;
      // Set before InitializeComponent, which raises Initialized and so runs Window_Initialized
      // against this monitor.
      monitor.Method = DeviceMonitor.Device.I2C_DEVICE;
      InitializeComponent();
    }

    private void btnNext_Click(object sender, RoutedEventArgs e)
    {
      // Next acts only if the device is still connected at click time.
      if (monitor.IsI2CConnected) {
        // Unsubscribes so the closing window stops receiving connection events.
        monitor.DeviceStatusChange -= OnI2CConnectionChanged;
        MainWindow main = new MainWindow();        
        // The position goes first, since the pitch and resolution rebuild the wall from it.
        main.Position = btnPositionLeft.IsChecked.Value ? "Left" : "Right";
        main.PixelPitch = cmbPixelPitch.SelectedIndex;
        main.Resolution = cmbResolution.SelectedIndex;
        // Cleared so the Close below is not met with the exit confirmation.
        _askClosing = false;

        this.Close();
        main.Show();
      }
    }

    private void cmbPixelPitch_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      ComboBox cmb = (ComboBox) sender;
      ComboBoxItem cbi = (ComboBoxItem) cmb.SelectedValue;
      if (cbi == null || cbi.Content == null)
        return;

      // Choosing 3.3 sets the resolution to 4K by its text and hides cbix1. The resulting
      // resolution change re-enables the position buttons, since 4K is not 2K.
      if ( cbi.Content.ToString() == "3.3") {
        cmbResolution.Text = "4K";
        cbix1.Visibility = Visibility.Hidden;
      } else {
        cbix1.Visibility = Visibility.Visible;
      }
    }

    private void cmbResolution_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      ComboBox cmb = (ComboBox)sender;
      ComboBoxItem cbi = (ComboBoxItem)cmb.SelectedValue;
      if (cbi == null || cbi.Content == null)
        return;
      // Choosing 2K sets the pitch to 2.5, which shows cbix1 again, and locks the position to
      // Left.
      if (cbi.Content.ToString() == "2K") {
        cmbPixelPitch.Text = "2.5";
        toggleRightLeftButtons(false);

      } else {
        toggleRightLeftButtons(true);
      }
    }

    /// <summary>
    /// Returns null for an empty or missing Tab setting; otherwise the string is parsed as an int
    /// and cast to SelectedTab, and a non-numeric value throws from Convert.ToInt32.
    /// </summary>
    private SelectedTab? getConfigTab()
    {
      SelectedTab? result = null;
      string tab = Properties.Settings.Default.Tab;
      if (!String.IsNullOrEmpty(tab)) {
        result = (SelectedTab)Convert.ToInt32(tab);
      }
      return result;
    }


    private void OnI2CConnectionChanged( bool isConnected)
    {
      previouslyConnected = isConnected;
      // Controls can be updated only on the UI thread, so the label update goes through the
      // dispatcher.
      this.Dispatcher.Invoke(() => {
        setUSBConectionText(isConnected);
      });
    }

    private void setUSBConectionText(bool isConnected)
    {
      txtUSBConnectionStatus.Content = isConnected ? "CONNECTED" : "NOT CONNECTED";
      txtUSBConnectionStatus.Foreground = isConnected ? new SolidColorBrush((Color)ColorConverter.ConvertFromString("#3196FF")) : Brushes.White;
      btnNext.IsEnabled = isConnected;
    }

    private void toggleRightLeftButtons(bool enabled)
    {
      btnPositionLeft.IsEnabled = enabled;
      btnPositionRight.IsEnabled = enabled;

      // Disabling also checks Left, so btnNext_Click then reads Position as Left.
      if (!enabled) {
        btnPositionLeft.IsChecked = true;
        btnPositionRight.IsChecked = false;
      }
    }

    protected override void OnSourceInitialized(EventArgs e)
    {
      base.OnSourceInitialized(e);
      // The hook needs the window's Win32 handle, which exists from OnSourceInitialized on.
      HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
      if (source != null)
      {
        source.AddHook(WndProc);
      }
    }

    private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
      // WM_SHOWME brings this window forward and restores it if minimized; handled stays false, so
      // every message still goes on to normal processing.
      if (msg == NativeMethods.WM_SHOWME) {
        
        Activate();
        if (WindowState == System.Windows.WindowState.Minimized) {
          WindowState = System.Windows.WindowState.Normal;
        }
      }
      return IntPtr.Zero;
    }

    private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (_askClosing) {
        Popup.ExitConfirmation exitConfirmation = new Popup.ExitConfirmation(this, Popup.ExitConfirmation.EType.Exit);        
        exitConfirmation.ShowDialog();
        Popup.ExitConfirmation.EResult result = exitConfirmation.Result;
        // Only a Cancel answer keeps the window open; any other result lets it close.
        e.Cancel = (result == Popup.ExitConfirmation.EResult.Cancel);
      }
      // Set on every attempt, so a close let through without asking does not keep later closes
      // silent.
      _askClosing = true;
    }

    private void Window_Initialized(object sender, EventArgs e)
    {
      SelectedTab? tab = getConfigTab();      
      // The form is shown when no tab was saved, the device is disconnected, or setup is forced.
      if (!tab.HasValue || !monitor.IsI2CConnected || _force) {
        monitor.DeviceStatusChange += OnI2CConnectionChanged;
        // The first pitch and resolution are chosen, so Next always hands a valid index on.
        cmbPixelPitch.SelectedIndex = 0;
        cmbResolution.SelectedIndex = 0;
        toggleRightLeftButtons(false);
        setUSBConectionText(monitor.IsI2CConnected);
      } else {
        _askClosing = false;
        MainWindow main = new MainWindow(tab.Value);
        // Closing here runs Window_Closing with _askClosing false, so no prompt appears.
        Close();
        main.Show();
      }
    }

    protected override void OnContentRendered(EventArgs e)
    {
      base.OnContentRendered(e);
      // From the first render on, closing the window asks for confirmation.
      _askClosing = true;
    }
  }
}
