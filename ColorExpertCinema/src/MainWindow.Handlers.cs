/*
 * Event handlers for the main calibration window. They cover the R/G/B gain controls, importing
 * and exporting cabinet settings, and keeping the resolution and pixel-pitch selections paired.
 * They also run a two-step manual colorimeter workflow on the 24 module buttons: a reference
 * module is chosen and measured first, then one or more target modules. The workflow moves from
 * step to step by detaching one set of Click, Checked and Unchecked handlers and attaching
 * another, so the reference step must finish before any target can be chosen. Rubber-band drag
 * selection over the cabinet grid and the module canvas shares StartPoint, PointWhereMouseIs and
 * the saved original brushes between the mouse-down, mouse-move and mouse-up handlers.
 */
using ColorExpertCinemaModel;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Xceed.Wpf.Toolkit;
using static System.Windows.Controls.ComboBox;

namespace ColorExpertCinema
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Looks the slider up by name instead of using the sdrBGain field. WPF range controls
        /// coerce Value into Minimum..Maximum, so pressing plus at the top of the range leaves the
        /// value unchanged.
        /// </summary>
        private void btnBgainPlus_Click(object sender, RoutedEventArgs e)
        {
            var slider = (Slider)FindName("sdrBGain");
            slider.Value += 1;
        }

        /// <summary>
        /// The project code is taken from the current resolution and pitch selections, as worked
        /// out in GetProjectCode.
        /// </summary>
        private void btnDataExport_Click(object sender, RoutedEventArgs e)
        {
            var xmlFileDirectory = new XMLFileDirectory();
            xmlFileDirectory.Owner = this;
            xmlFileDirectory.ExportSettingsToFile(GetProjectCode());
        }

        /// <summary>
        /// An import that returns no cabinets keeps the current cabinetsConfigurationData and
        /// applies nothing. A non-empty import replaces it and pushes it through
        /// ApplyColorCorrection(true).
        /// </summary>
        private void btnDataImport_Click(object sender, RoutedEventArgs e)
        {
            var xmlFileDirectory = new XMLFileDirectory();
            xmlFileDirectory.Owner = this;
            List<Cabinet> cabinetsLoaded = xmlFileDirectory.ImportSettingsFromFile();
            cabinetsConfigurationData = cabinetsLoaded.Count > 0 ? cabinetsLoaded : cabinetsConfigurationData;
            if (cabinetsLoaded.Count > 0)
            {
                ApplyColorCorrection(true);
            }
        }

        private void btnGainRestore_Click(object sender, RoutedEventArgs e)
        {
            // Restores by reading the cabinet's colour data again through GetCabinetColorData.
            GetCabinetColorData();
        }

        private void btnGgainMinus_Click(object sender, RoutedEventArgs e)
        {
            sdrGGain.Value -= 1;
        }

        private void btnGgainPlus_Click(object sender, RoutedEventArgs e)
        {
            sdrGGain.Value += 1;
        }

        /// <summary>
        /// Second manual-input step, for the targets. The cabinet selector, the select-all box and
        /// all 24 module buttons are locked so the target set cannot change while the levels are
        /// typed in.
        /// </summary>
        private void btnManualInput_Click_Adjusting(object sender, RoutedEventArgs e)
        {
            iudCabinet.IsEnabled = false;
            chkSelectAllModule.IsEnabled = false;
            for (int i = 1; i <= 24; i++)
            {
                var toggleBtn_ = FindName("btnModuleId" + i.ToString()) as ToggleButton;
                toggleBtn_.IsEnabled = false;
            }
            // With more than one target the field shows "Multiple"; otherwise it shows the single
            // selected module's moduleId.
            if(colorimeter.CountTargetModules() > 1)
            {
                txtModuleNumberTarget.Text = "Multiple";
            }
            else
            {
                Module target = colorimeter.GetSingleSelectedModule();
                txtModuleNumberTarget.Text = target.moduleId.ToString();
            }
            btnManualInput.IsEnabled = false;
            txtBlueTargetLV.IsEnabled = true;
            txtGreenTargetLV.IsEnabled = true;
            txtRedTargetLV.IsEnabled = true;
            txtBlueTargetLV.Focus();
            // Switches the Complete button from the reference handler to the target handler.
            // Removing a delegate that is not attached does nothing, so this is correct whichever
            // handler was attached.
            btnManualInputComplete.Click -= btnManualInputComplete_Click_Reference;
            btnManualInputComplete.Click += btnManualInputComplete_Click_Adjusting;
        }

        /// <summary>
        /// First manual-input step, for the reference module. Checking a module in this step
        /// unchecks all the others, so the loop normally finds one checked button. Every button is
        /// disabled while the reference levels are entered.
        /// </summary>
        private void btnManualInput_Click_Reference(object sender, RoutedEventArgs e)
        {
            ToggleButton refModBtn = null;
            for (int i = 1; i <= 24; i++)
            {
                var toggleBtn_ = FindName("btnModuleId" + i.ToString()) as ToggleButton;
                toggleBtn_.IsEnabled = false;
                if (toggleBtn_.IsChecked.Value)
                {
                    refModBtn = toggleBtn_;
                }
            }
            txtModuleNumberReference.Text = refModBtn.Content.ToString();
            iudCabinet.IsEnabled = false; // disable the cabinet selector
            // Detached so that later presses of the input button do not repeat the reference step.
            // btnManualInputComplete_Click_Reference later attaches the target handler in its
            // place.
            btnManualInput.Click -= btnManualInput_Click_Reference;
            btnManualInput.IsEnabled = false; // disable the manual input for the ref module
            txtRedReferenceLV.IsEnabled = true;
            txtGreenReferenceLV.IsEnabled = true;
            txtBlueReferenceLV.IsEnabled = true;
            txtBlueReferenceLV.Focus();
            btnManualInputComplete.Click += btnManualInputComplete_Click_Reference;

            // The button label is the module's 1-based number and moduleId is 0-based. For
            // example, the button labelled "5" gives moduleId 4.
            Module refModule = new Module();
            refModule.moduleId = Convert.ToInt32(refModBtn.Content) - 1;
            colorimeter.ReferenceCabinet = iudCabinet.Value.Value;
            // The wall answers all three gains packed in one reading, which LoadModuleColor
            // decodes.
            Module refGains = LoadModuleColor(colorimeter.ReferenceCabinet, refModule.moduleId);
            refModule.gainR = refGains.gainR;
            refModule.gainG = refGains.gainG;
            refModule.gainB = refGains.gainB;
            // ReferenceModule has to be set here because btnManualInputComplete_Click_Reference
            // writes the measured levels into it.
            colorimeter.ReferenceModule = refModule;
        }

        /// <summary>
        /// Checks the fields in the order blue, green, red and focuses the first empty one, so the
        /// user fills them in that order. Convert.ToInt32 throws FormatException on text that is
        /// not an integer. Only whitespace is screened out here.
        /// </summary>
        private void btnManualInputComplete_Click_Adjusting(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(txtBlueTargetLV.Text.Trim()))
            {
                txtBlueTargetLV.Focus();
            }
            else if (String.IsNullOrEmpty(txtGreenTargetLV.Text.Trim()))
            {
                txtGreenTargetLV.Focus();
            }
            else if (String.IsNullOrEmpty(txtRedTargetLV.Text.Trim()))
            {
                txtRedTargetLV.Focus();
            }
            else
            {
                // Arguments are passed in R, G, B order, although the fields were checked in B, G,
                // R order.
                colorimeter.SetAdjustedValues(
                        Convert.ToInt32(txtRedTargetLV.Text),
                        Convert.ToInt32(txtGreenTargetLV.Text),
                        Convert.ToInt32(txtBlueTargetLV.Text)
                    );
                txtBlueTargetLV.IsEnabled = false;
                txtGreenTargetLV.IsEnabled = false;
                txtRedTargetLV.IsEnabled = false;
                btnManualInput.IsEnabled = false;
                btnManualInputComplete.IsEnabled = false;
                // Every entry control is disabled, so the next step open to the user is applying
                // the calibration.
                ToggleApplyButton(true);
            }
        }

        /// <summary>
        /// Finishes the reference step. Once all three levels are present they are stored on
        /// colorimeter.ReferenceModule, and the window is rewired for choosing targets.
        /// </summary>
        private void btnManualInputComplete_Click_Reference(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(txtBlueReferenceLV.Text.Trim()))
            {
                txtBlueReferenceLV.Focus();
            }
            else if (String.IsNullOrEmpty(txtGreenReferenceLV.Text.Trim()))
            {
                txtGreenReferenceLV.Focus();
            }
            else if (String.IsNullOrEmpty(txtRedReferenceLV.Text.Trim()))
            {
                txtRedReferenceLV.Focus();
            }
            else
            {
                colorimeter.ReferenceModule.LVBlue = Convert.ToInt32(txtBlueReferenceLV.Text);
                colorimeter.ReferenceModule.LVGreen = Convert.ToInt32(txtGreenReferenceLV.Text);
                colorimeter.ReferenceModule.LVRed = Convert.ToInt32(txtRedReferenceLV.Text);
                txtBlueReferenceLV.IsEnabled = false;
                txtGreenReferenceLV.IsEnabled = false;
                txtRedReferenceLV.IsEnabled = false;
                btnManualInputComplete.IsEnabled = false;
                // Already detached in btnManualInput_Click_Reference. Detaching again is a no-op,
                // and the next line makes the input button start the target step.
                btnManualInput.Click -= btnManualInput_Click_Reference;
                btnManualInput.Click += btnManualInput_Click_Adjusting;
                iudCabinet.IsEnabled = true;
                // Detaching before attaching keeps a single subscription if this block runs more
                // than once.
                iudCabinet.ValueChanged -= iudCabinet_ValueChanged_Adjusting;
                iudCabinet.ValueChanged += iudCabinet_ValueChanged_Adjusting;
                chkSelectAllModule.IsEnabled = true;
                chkSelectAllModule.Checked += chkSelectAllModule_Checked_Adjusting;
                chkSelectAllModule.Unchecked += chkSelectAllModule_Unchecked_Adjusting;
                // Each module button swaps its reference handlers for the target handlers. From
                // now on, checking a button adds a target instead of choosing the reference.
                for (int i = 1; i <= 24; i++)
                {
                    var toggleBtn_ = FindName("btnModuleId" + i.ToString()) as ToggleButton;
                    toggleBtn_.IsEnabled = true;
                    toggleBtn_.Checked -= btnModuleId_Checked_Reference;
                    toggleBtn_.Unchecked -= btnModuleId_Unchecked_Reference;
                    toggleBtn_.Checked += btnModuleId_Checked_Adjusting;
                    toggleBtn_.Unchecked += btnModuleId_Unchecked_Adjusting;
                }
                // The button name is rebuilt from the 0-based moduleId plus one. The reference
                // module's button stays disabled so it cannot also become a target.
                var refBtn = FindName("btnModuleId" + (colorimeter.ReferenceModule.moduleId + 1)) as ToggleButton;
                if (refBtn != null)
                    refBtn.IsEnabled = false;
                lblColorimeterStep.Content = "2";
                tbColorimeterHelper.Text = "Select a module from the menu below to be the target of calibration, and measure the current value. Calibration will be available after all measurements are finished. Multiple target select is available, target’s measure will be progressed the chosen one of selected items.";
            }
        }

        private void btnModuleId_Checked_Adjusting(object sender, RoutedEventArgs e)
        {
            ToggleButton btn = (ToggleButton)sender;
            Module targetModule = new Module();
            targetModule.moduleId = Convert.ToInt32(btn.Content) - 1; // The btn content corresponds to the Real appearance of the module in the Panel, while
                                                                      // The moduleId corresponds to the index in the Grid to move inside the Model methods,
                                                                      // e.g. real module 1 index is 0.
            colorimeter.AddTargetModule(iudCabinet.Value.Value, targetModule);
            btnManualInput.IsEnabled = true;
        }

        /// <summary>
        /// Makes the module buttons behave like radio buttons during the reference step. Unchecking
        /// the other buttons fires their Unchecked_Reference handlers, which detach Click_Reference
        /// and disable the input button. Re-enabling and attaching afterwards leaves exactly the
        /// last-checked button in charge.
        /// </summary>
        private void btnModuleId_Checked_Reference(object sender, RoutedEventArgs e)
        {
            ToggleButton btn = (ToggleButton)sender;
            for (int i = 1; i <= 24; i++)
            {
                var toggleBtn_ = FindName("btnModuleId" + i.ToString()) as ToggleButton;
                if (btn != toggleBtn_)
                {
                    toggleBtn_.IsChecked = false;
                }
            }
            btnManualInput.IsEnabled = true;
            btnManualInput.Click += btnManualInput_Click_Reference;
        }

        private void btnModuleId_Unchecked_Adjusting(object sender, RoutedEventArgs e)
        {
            ToggleButton btn = (ToggleButton)sender;
            // Converts the 1-based label back to the 0-based index, so the label "1" removes
            // module 0.
            colorimeter.RemoveModule(iudCabinet.Value.Value, Convert.ToInt32(btn.Content) - 1);
            // Input stays available only while targets remain. Unchecking the last target makes
            // Adjust.Count 0 and disables the button.
            btnManualInput.IsEnabled = colorimeter.Adjust.Count > 0;
        }

        private void btnModuleId_Unchecked_Reference(object sender, RoutedEventArgs e)
        {
            btnManualInput.Click -= btnManualInput_Click_Reference;
            btnManualInput.IsEnabled = false;
        }

        private void btnPositionLeft_Click(object sender, RoutedEventArgs e)
        {
            resolutionChanged();
        }

        private void btnReadSetFile_Click_1(object sender, RoutedEventArgs e)
        {
            // True only when the first pixel-pitch entry is selected.
            SetUserBinFilePath(cmbPixelPitch.SelectedIndex == 0);
        }

        private void btnRgainMinus_Click(object sender, RoutedEventArgs e)
        {
            sdrRGain.Value -= 1;
        }

        private void btnRgainPlus_Click(object sender, RoutedEventArgs e)
        {
            sdrRGain.Value += 1;
        }

        private void btnTestPatternOpen_Click(object sender, RoutedEventArgs e)
        {
            // The bin info follows the same first-pitch-entry rule as btnReadSetFile_Click_1. The
            // Edge connection shows a popup itself if it fails, and the panel stays open either
            // way.
            SetBinInfo(cmbPixelPitch.SelectedIndex == 0);
            showHideColorPatternPanel(true);
            ConnectUSB("Edge");
            btnColor0.Focus();
        }

        private void canvas1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            showHideColorPatternPanel(false);
            // Marking the event handled stops it from routing further, so elements under the
            // canvas do not also react to the click.
            e.Handled = true;
        }

        /// <summary>
        /// Each IsChecked change raises btnModuleId_Checked_Adjusting, so every module is added as
        /// a target one at a time. Buttons that are already checked raise nothing.
        /// </summary>
        private void chkSelectAllModule_Checked_Adjusting(object sender, RoutedEventArgs e)
        {
            for (int i = 1; i <= 24; i++)
            {
                var toggleBtn_ = FindName("btnModuleId" + i.ToString()) as ToggleButton;
                toggleBtn_.IsChecked = true;
            }
        }

        private void chkSelectAllModule_Unchecked_Adjusting(object sender, RoutedEventArgs e)
        {
            // Each button that is unchecked raises btnModuleId_Unchecked_Adjusting and is removed
            // from the targets.
            for (int i = 1; i <= 24; i++)
            {
                var toggleBtn_ = FindName("btnModuleId" + i.ToString()) as ToggleButton;
                toggleBtn_.IsChecked = false;
            }
        }

        private void chkSelectAllModuleID_Checked(object sender, RoutedEventArgs e)
        {
            // btnModule_Color_Checked is detached from all 24 buttons during the bulk toggle so it
            // does not run once per button. It is attached again after
            // toggleAllColorCorrectionModule.
            for (int i = 1; i <= 24; i++)
            {
                ToggleButton btn = (ToggleButton)this.FindName("btnModule" + i);
                btn.Checked -= btnModule_Color_Checked;
            }

            // With all modules selected, the gain fields show the values of the cabinet's first
            // module, index 0.
            Cabinet cabinet = LoadCabinetColor(iudCabinetId.Value.Value);
            Module module = cabinet.module[0];
            txtRgain.Text = module.gainR.ToString();
            txtGgain.Text = module.gainG.ToString();
            txtBgain.Text = module.gainB.ToString();
            toggleAllColorCorrectionModule(true);

            for (int i = 1; i <= 24; i++)
            {
                ToggleButton btn = (ToggleButton)this.FindName("btnModule" + i);
                btn.Checked += btnModule_Color_Checked;
            }

            IsColorCalibrationApplyEnabled();
            ToggleApplyButton(false);
            enableCC_Controls();
        }

        private void chkSelectAllModuleID_Unchecked(object sender, RoutedEventArgs e)
        {
            toggleAllColorCorrectionModule(false);
            IsColorCalibrationApplyEnabled();
            disableCC_Controls();
        }

        /// <summary>
        /// SelectedValue can be empty while items are being built or cleared. The null guard
        /// returns early in that case.
        /// </summary>
        private void cmbPixelPitch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox sPixelPitch = (ComboBox)sender;
            ComboBoxItem sSelectedValue = (ComboBoxItem)sPixelPitch.SelectedValue;
            if (sSelectedValue == null || sSelectedValue.Content == null)
            {
                return;
            }

            // For the special pitch, the item cbix1 is hidden and the resolution is forced to 4K.
            // Together with cmbResolution_SelectionChanged forcing pitch 2.5 for 2K, this keeps
            // pitch and resolution a valid pair.
            if (sSelectedValue.Content.ToString() == ResolutionPixelPitch)
            {
                this.cbix1.Visibility = Visibility.Collapsed;
                this.cmbResolution.Text = Resolution4K;
            }
            else
            {
                this.cbix1.Visibility = Visibility.Visible;
            }
            resolutionChanged();
            setMaxCabinetId();
        }

        private void cmbResolution_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox mResolution = (ComboBox)sender;
            ComboBoxItem s1SelectedValue = (ComboBoxItem)mResolution.SelectedValue;
            if (s1SelectedValue == null || s1SelectedValue.Content == null)
            {
                return;
            }

            // For 2K, the pitch is forced to "2.5" and the left/right position buttons are hidden.
            // Any other resolution shows them.
            if (s1SelectedValue.Content.ToString() == "2K")
            {
                this.cmbPixelPitch.Text = "2.5";
                toggleRightLeftButtons(false);
            }
            else
            {
                toggleRightLeftButtons(true);
            }

            // When the pitch is the special one, this changes the text of the selected item itself
            // to Resolution4K, not which item is selected.
            if (cmbPixelPitch.Text == ResolutionPixelPitch)
            {
                s1SelectedValue.Content = Resolution4K;
            }
            // Calls setMaxCabinetId before resolutionChanged, the reverse of the order used in
            // cmbPixelPitch_SelectionChanged.
            setMaxCabinetId();
            resolutionChanged();
        }

        /// <summary>
        /// On .NET Framework this attribute lets the bare catch blocks below also catch
        /// corrupted-state exceptions, such as access violations, raised during the USB calls.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        private void ConnectUSB(string Wrapper)
        {
            // Callers get no signal that the device did not connect; the user is told of a failed
            // Edge connection. An unknown wrapper name does nothing.
            switch (Wrapper)
            {
                case "Color":
                    try
                    {
                        // The Color and Mode models are only locals and are dropped after
                        // connecting. Only the Edge model is kept in _edgeCorrection for later
                        // use.
                        ColorCorrectionModel ccm = new ColorCorrectionModel();
                        ccm.ConnectUSB();
                    }
                    catch
                    {
                        return;
                    }
                    break;
                case "Edge":
                    try
                    {
                        _edgeCorrection = new EdgeCorrectionModel();
                        // Init returning false shows the same popup as an exception but does not
                        // return early. Either way, _edgeCorrection keeps the new instance.
                        if (!_edgeCorrection.Init())
                            MessagePopup.Show(this, EdgeConnectionFailed);
                    }
                    catch
                    {
                        MessagePopup.Show(this, EdgeConnectionFailed);
                        return;
                    }
                    break;
                case "Mode":
                    try
                    {
                        CabinetModeModel cmm = new CabinetModeModel();
                        cmm.ConnectUSB();
                    }
                    catch
                    {
                        return;
                    }
                    break;
            }

        }

        /// <summary>
        /// Both combo boxes must have a selected ComboBoxItem, or reading Content throws. 4K with
        /// the special pitch gives ProjectCode4KXL, 4K with any other pitch gives ProjectCode4K,
        /// and every other resolution gives ProjectCode2K.
        /// </summary>
        private int GetProjectCode()
        {
            string resolution = ((ComboBoxItem)cmbResolution.SelectedValue).Content.ToString();
            string pitch = ((ComboBoxItem)cmbPixelPitch.SelectedValue).Content.ToString();
            if (resolution == Resolution4K)
                return ResolutionPixelPitch == pitch ? ProjectCode4KXL : ProjectCode4K;
            else
                return ProjectCode2K;
        }

        private void I2CDeviceStatusChanged(bool isConnected )
        {
            // Events that arrive before Initialize sets isReady are ignored. By then the window's
            // controls exist.
            if (!isReady) return;
            if (!isConnected)
            {
                // The UI work runs through Dispatcher.Invoke so it happens on the window's thread
                // even when the status event is raised elsewhere.
                this.Dispatcher.Invoke(() =>
                {
                    MessagePopup.Show(this, "I2C Device is not connected", null);
                    // Unsubscribing before the window closes stops further status changes from
                    // reaching a closed window.
                    App.DeviceMonitor.DeviceStatusChange -= I2CDeviceStatusChanged;
                    Setup Setup = new Setup(true);
                    _askExit = false;
                    Close();
                    Setup.Show();
                });
            }
        }

        /// <summary>
        /// isDragging stays true while the components are built, and isReady becomes true only
        /// after that. Handlers that run during InitializeComponent therefore see the window as not
        /// ready.
        /// </summary>
        private void Initialize()
        {
            isDragging = true;
            App.DeviceMonitor.DeviceStatusChange += I2CDeviceStatusChanged;
            App.DeviceMonitor.Method = DeviceMonitor.Device.I2C_DEVICE;
            this.InitializeComponent();
            CheckColorCalibrationModules();

            PendingChanges = false;

            isReady = true;

            instance = this;
            isDragging = false;
            ComboBoxItem sResolution = (ComboBoxItem)this.cmbResolution.SelectedValue;
            // The left/right position buttons are shown only when the starting resolution is 4K,
            // matching what cmbResolution_SelectionChanged does later.
            toggleRightLeftButtons((string)sResolution.Content == Resolution4K);

            setMaxCabinetId();

            // The per-module colour handlers are attached only after InitializeComponent, because
            // FindName needs the named buttons to exist.
            for (int i = 1; i <= 24; i++)
            {
                ToggleButton btn = (ToggleButton)this.FindName("btnModule" + i.ToString());
                btn.Checked += new RoutedEventHandler(btnModule_Color_Checked);
                btn.Unchecked += new RoutedEventHandler(btnModule_Color_Unchecked);
            }
        }

        private void checkIfCC_CabinetSelected()
        {
            int counter = 0;
            while (counter < getResolution())
            {
                counter++;
            }
        }

        /// <summary>
        /// Every control is null-checked, so this can run before InitializeComponent has assigned
        /// the named fields. enableCC_Controls has no such checks.
        /// </summary>
        private void disableCC_Controls()
        {
            if (sdrRGain != null)
                sdrRGain.IsEnabled = false;
            if (sdrGGain != null)
                sdrGGain.IsEnabled = false;
            if (sdrBGain != null)
                sdrBGain.IsEnabled = false;
            if (txtRgain != null)
                txtRgain.IsEnabled = false;
            if (txtGgain != null)
                txtGgain.IsEnabled = false;
            if (txtBgain != null)
                txtBgain.IsEnabled = false;
            if (btnColorCorrectionReset != null)
                ToggleResetButton(false);
            if (btnRgainMinus != null)
                btnRgainMinus.IsEnabled = false;
            if (btnRgainPlus != null)
                btnRgainPlus.IsEnabled = false;
            if (btnGgainMinus != null)
                btnGgainMinus.IsEnabled = false;
            if (btnGgainPlus != null)
                btnGgainPlus.IsEnabled = false;
            if (btnBgainMinus != null)
                btnBgainMinus.IsEnabled = false;
            if (btnBgainPlus != null)
                btnBgainPlus.IsEnabled = false;
        }

        /// <summary>
        /// A press outside the allowed area resets StartPoint to the default Point (0,0). The move
        /// and button-up handlers treat that value as "no drag in progress".
        /// </summary>
        private void EditedItems_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            StartPoint = Mouse.GetPosition(exampleGrid);
            if (
                StartPoint.X < canvasMinPoint ||
                StartPoint.Y < canvasMinPoint ||
                StartPoint.X > canvasMaxPointX ||
                StartPoint.Y > canvasMaxPointY
                )
            {
                StartPoint = new Point();
            }
            dragSelectionCanvas.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Cabinet-mode drag finish. It runs only when the cabinet radio button is checked and a
        /// valid drag start was recorded. The rectangle spans from StartPoint to the last in-bounds
        /// point that the move handler tracked.
        /// </summary>
        private void EditedItems_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (rBtnCorrectionCabinet.IsChecked.Value && StartPoint != new Point())
            {
                Rect rect = new Rect(StartPoint, PointWhereMouseIs);
                StartPoint = new Point();
                SelectionRectangle.Opacity = 0.0;
                int checkedCounter = 0;

                // A rectangle under 20 in both width and height counts as a click and selects
                // nothing. A drag 15 wide and 30 tall still selects, because its height is 20 or
                // more.
                if (rect.Width < 20 && rect.Height < 20)
                {
                    return;
                }

                // Buttons are found by walking Grid, then Grid, then Canvas, then ToggleButton.
                // Exact GetType comparisons mean subclasses of these types are skipped.
                foreach (object gChild in exampleGrid.Children)
                {
                    if (gChild.GetType() == typeof(System.Windows.Controls.Grid))
                    {
                        foreach (object ggChild in (gChild as System.Windows.Controls.Grid).Children)
                        {
                            if (ggChild.GetType() == typeof(System.Windows.Controls.Grid))
                            {
                                foreach (object item in (ggChild as System.Windows.Controls.Grid).Children)
                                {
                                    if (item.GetType() == typeof(System.Windows.Controls.Canvas))
                                    {
                                        foreach (object prop in (item as System.Windows.Controls.Canvas).Children)
                                        {
                                            if (prop.GetType() == typeof(ToggleButton))
                                            {
                                                ToggleButton toggleButton = (ToggleButton)prop;
                                                Point topLeftOfToggleButton = toggleButton.TranslatePoint(new Point(0, 0), exampleGrid);
                                                Rect toggleButtonRect = new Rect(topLeftOfToggleButton.X, topLeftOfToggleButton.Y, toggleButton.Width, toggleButton.Height);
                                                if (toggleButtonRect.IntersectsWith(rect))
                                                {
                                                    toggleButton.IsChecked = true;
                                                    checkedCounter++;
                                                }
                                                // Every visited button gets back the single saved
                                                // background, whether or not it was selected.
                                                toggleButton.Background = OriginalToggleBackground;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The gain controls are enabled when at least one button was checked in this drag,
                // and disabled otherwise.
                if (checkedCounter > 0)
                    enableCC_Controls();
                else
                    disableCC_Controls();
            }
            // Resets the sentinel on every path, including releases outside cabinet mode.
            StartPoint = new Point();
        }

        /// <summary>
        /// Live preview for the cabinet drag. It updates only while the left button is held in
        /// cabinet mode with a valid start.
        /// </summary>
        private void EditedItems_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed &&
                rBtnCorrectionCabinet.IsChecked.Value)
            {
                if (StartPoint != new Point())
                {
                    Point lastMousePosition = PointWhereMouseIs;
                    PointWhereMouseIs = Mouse.GetPosition(exampleGrid);
                    if (
                        PointWhereMouseIs.X < canvasMinPoint ||
                        PointWhereMouseIs.Y < canvasMinPoint ||
                        PointWhereMouseIs.X > canvasMaxPointX ||
                        PointWhereMouseIs.Y > canvasMaxPointY
                        )
                    {
                        // Outside the bounds the previous point is kept, so the rectangle stays at
                        // the last in-bounds position instead of following the cursor out.
                        PointWhereMouseIs = lastMousePosition;
                    }
                    else
                    {
                        // Below 20 in both dimensions, neither the rectangle nor the highlights
                        // are updated.
                        Rect rect = new Rect(StartPoint, PointWhereMouseIs);
                        if (rect.Width < 20 && rect.Height < 20)
                        {
                            return;
                        }
                        // The rectangle's top-left is the smaller of each coordinate and its size
                        // is the absolute difference. For example, start (100,80) and cursor
                        // (40,120) give left 40, top 80, width 60 and height 40.
                        Canvas.SetLeft(SelectionRectangle, Math.Min(StartPoint.X, PointWhereMouseIs.X));
                        Canvas.SetTop(SelectionRectangle, Math.Min(StartPoint.Y, PointWhereMouseIs.Y));
                        SelectionRectangle.Width = Math.Abs(PointWhereMouseIs.X - StartPoint.X);
                        SelectionRectangle.Height = Math.Abs(PointWhereMouseIs.Y - StartPoint.Y);

                        foreach (object gChild in exampleGrid.Children)
                        {
                            if (gChild.GetType() == typeof(System.Windows.Controls.Grid))
                            {
                                foreach (object ggChild in (gChild as System.Windows.Controls.Grid).Children)
                                {
                                    if (ggChild.GetType() == typeof(System.Windows.Controls.Grid))
                                    {
                                        foreach (object item in (ggChild as System.Windows.Controls.Grid).Children)
                                        {
                                            if (item.GetType() == typeof(System.Windows.Controls.Canvas))
                                            {
                                                foreach (object prop in (item as System.Windows.Controls.Canvas).Children)
                                                {
                                                    if (prop.GetType() == typeof(ToggleButton))
                                                    {
                                                        ToggleButton toggleButton = (ToggleButton)prop;
                                                        Point topLeftOfToggleButton = toggleButton.TranslatePoint(new Point(0, 0), exampleGrid);
                                                        Rect toggleButtonRect = new Rect(topLeftOfToggleButton.X, topLeftOfToggleButton.Y, toggleButton.Width, toggleButton.Height);
                                                        if (toggleButtonRect.IntersectsWith(rect))
                                                        {

                                                            // The first non-highlighted background seen is saved
                                                            // once and reused to restore every button. This
                                                            // relies on all cabinet buttons sharing one default
                                                            // background.
                                                            if (toggleButton.Background != Brushes.LightBlue && OriginalToggleBackground == null)
                                                            {
                                                                OriginalToggleBackground = toggleButton.Background;
                                                            }
                                                            toggleButton.Background = Brushes.LightBlue;
                                                        }
                                                        else
                                                        {
                                                            if (OriginalToggleBackground == null)
                                                            {
                                                                OriginalToggleBackground = toggleButton.Background;
                                                            }
                                                            toggleButton.Background = OriginalToggleBackground;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// No null checks here, so this needs InitializeComponent to have run.
        /// </summary>
        private void enableCC_Controls()
        {
            sdrRGain.IsEnabled = true;
            sdrGGain.IsEnabled = true;
            sdrBGain.IsEnabled = true;
            txtRgain.IsEnabled = true;
            txtGgain.IsEnabled = true;
            txtBgain.IsEnabled = true;
            ToggleResetButton(true);
            btnRgainMinus.IsEnabled = true;
            btnRgainPlus.IsEnabled = true;
            btnGgainMinus.IsEnabled = true;
            btnGgainPlus.IsEnabled = true;
            btnBgainMinus.IsEnabled = true;
            btnBgainPlus.IsEnabled = true;
        }

        /// <summary>
        /// Same drag-start rule as the cabinet grid, using moduleCanvas coordinates and the module
        /// bounds.
        /// </summary>
        private void Modules_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            StartPoint = Mouse.GetPosition(moduleCanvas);
            if (
                StartPoint.X < canvasModuleMinPoint ||
                StartPoint.Y < canvasModuleMinPoint ||
                StartPoint.X > canvasModuleMaxPointX ||
                StartPoint.Y > canvasModuleMaxPointY
                )
            {
                StartPoint = new Point();
            }
            dragSelectionCanvas.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Module-mode drag finish. It mirrors the cabinet version on moduleCanvas's direct
        /// ToggleButton children and uses border brushes instead of backgrounds.
        /// </summary>
        private void Modules_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (rBtnCorrectionModule.IsChecked.Value && StartPoint != new Point())
            {
                Rect rect = new Rect(StartPoint, PointWhereMouseIs);
                StartPoint = new Point();
                SelectionRectangle.Opacity = 0.0;
                int checkedCounter = 0;

                if (rect.Width < 20 && rect.Height < 20)
                {
                    return;
                }

                foreach (object item in moduleCanvas.Children)
                {
                    if (item.GetType() == typeof(System.Windows.Controls.Primitives.ToggleButton))
                    {
                        ToggleButton toggleButton = (ToggleButton)item;
                        Point topLeftOfToggleButton = toggleButton.TranslatePoint(new Point(0, 0), moduleCanvas);
                        Rect toggleButtonRect = new Rect(topLeftOfToggleButton.X, topLeftOfToggleButton.Y, toggleButton.Width, toggleButton.Height);
                        if (toggleButtonRect.IntersectsWith(rect))
                        {
                            // moduleDragging is false when the first intersecting button is
                            // checked and true for every later one, then reset. With three hits,
                            // the Checked handler sees false, true, true.
                            moduleDragging = checkedCounter > 0;
                            toggleButton.IsChecked = true;
                            moduleDragging = false;
                            checkedCounter++;
                        }
                        // Every button gets back the saved border brush, whether or not it was
                        // selected.
                        toggleButton.BorderBrush = OriginalToggleEdge;
                    }
                }
                if (checkedCounter > 0)
                    enableCC_Controls();
                else
                    disableCC_Controls();
            }
            StartPoint = new Point();
        }

        /// <summary>
        /// Live preview for the module drag. It follows the cabinet version's bounds and 20-unit
        /// rules but highlights borders with moduleEdgeBrush.
        /// </summary>
        private void Modules_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed &&
                rBtnCorrectionModule.IsChecked.Value)
            {
                if (StartPoint != new Point())
                {
                    Point lastMousePosition = PointWhereMouseIs;
                    PointWhereMouseIs = Mouse.GetPosition(moduleCanvas);
                    if (
                        PointWhereMouseIs.X < canvasModuleMinPoint ||
                        PointWhereMouseIs.Y < canvasModuleMinPoint ||
                        PointWhereMouseIs.X > canvasModuleMaxPointX ||
                        PointWhereMouseIs.Y > canvasModuleMaxPointY
                        )
                    {
                        PointWhereMouseIs = lastMousePosition;
                    }
                    else
                    {
                        Rect rect = new Rect(StartPoint, PointWhereMouseIs);
                        if (rect.Width < 20 && rect.Height < 20)
                        {
                            return;
                        }
                        Canvas.SetLeft(SelectionRectangle, Math.Min(StartPoint.X, PointWhereMouseIs.X));
                        Canvas.SetTop(SelectionRectangle, Math.Min(StartPoint.Y, PointWhereMouseIs.Y));
                        SelectionRectangle.Width = Math.Abs(PointWhereMouseIs.X - StartPoint.X);
                        SelectionRectangle.Height = Math.Abs(PointWhereMouseIs.Y - StartPoint.Y);

                        foreach (object item in moduleCanvas.Children)
                        {
                            if (item.GetType() == typeof(System.Windows.Controls.Primitives.ToggleButton))
                            {
                                ToggleButton toggleButton = (ToggleButton)item;
                                Point topLeftOfToggleButton = toggleButton.TranslatePoint(new Point(0, 0), moduleCanvas);
                                Rect toggleButtonRect = new Rect(topLeftOfToggleButton.X, topLeftOfToggleButton.Y, toggleButton.Width, toggleButton.Height);
                                if (toggleButtonRect.IntersectsWith(rect))
                                {
                                    // As with backgrounds, one border brush is saved once and
                                    // reused for every module button.
                                    if (toggleButton.BorderBrush != moduleEdgeBrush && OriginalToggleEdge == null)
                                    {
                                        OriginalToggleEdge = toggleButton.BorderBrush;
                                    }
                                    toggleButton.BorderBrush = moduleEdgeBrush;
                                }
                                else
                                {
                                    if (OriginalToggleEdge == null)
                                    {
                                        OriginalToggleEdge = toggleButton.BorderBrush;
                                    }
                                    toggleButton.BorderBrush = OriginalToggleEdge;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
