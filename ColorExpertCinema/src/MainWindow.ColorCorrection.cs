/*
 * Event handlers for the main window's color-correction, test-pattern and picture-mode controls,
 * plus helpers that size and enable parts of the window. Each red, green and blue gain has a
 * slider and a text box that copy values into each other, and every committed gain change goes
 * through ApplyColorCorrection. That method chooses the imported-data path, the cabinet path or
 * the module path from cabinetsConfigurationData and the correction radio buttons. The isDragging
 * flag, set and cleared by the slider drag events, holds back hardware writes until a thumb drag
 * ends. The pattern radio buttons and the brightness slider drive _edgeCorrection through
 * ApplyBypassSliderValue. Picture modes and colorimeter uploads run on BackgroundWorker threads,
 * so they read control values on the UI thread before the work starts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ColorExpertCinema.Properties;
using ColorExpertCinemaModel;

namespace ColorExpertCinema
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private void sdrBGain_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The null check skips the text update when the event fires before the text box
            // exists, but the correction below still runs.
            if (txtBgain != null)
            {
                Slider slider = (Slider)sender;
                txtBgain.Text = Convert.ToInt32(slider.Value).ToString();
                // PendingChanges is set only here, after the text has been synced, so a change
                // raised before the text box exists does not mark the window as changed.
                PendingChanges = true;
            }
            // While a thumb is being dragged the slider raises many ValueChanged events, and none
            // of them writes to hardware; Slider_DragEnded makes a single ApplyColorCorrection
            // call when the drag ends. Keyboard, click and text-box changes have no drag, so they
            // apply at once.
            if (!isDragging)
            {
                ApplyColorCorrection(false);
            }
        }

        private void sdrBrightness_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            ApplyBypassSliderValue();
        }

        /// <summary>
        /// Re-sends the test pattern of the checked pattern radio button at the current slider
        /// brightness. It runs whenever the brightness slider moves and again after a picture mode
        /// finishes. Only RadioButtons that are direct children of pnlColorBypassPattern are
        /// examined, and if none is checked, nothing is sent.
        /// </summary>
        private void ApplyBypassSliderValue()
        {
            if (txtBrightness != null)
            {
                Slider slider = sdrBrightness;
                txtBrightness.Text = Convert.ToInt32(slider.Value).ToString();
                // Each child is tested by its exact type, so a subclass of RadioButton or a radio
                // button inside a nested panel is never matched.
                foreach (var stackPanel in this.pnlColorBypassPattern.Children)
                {
                    if (stackPanel.GetType() == typeof(RadioButton))
                    {
                        var radioButton = stackPanel as RadioButton;

                        if (radioButton.IsChecked == true)
                        {
                            switch (radioButton.Name)
                            {
                                // btnColor0 sends bypass and ignores brightness; btnColor1,
                                // btnColor8 and btnColor9 all send white at the slider value. A
                                // name that is not listed falls through to default and sends
                                // nothing.
                                case "btnColor0":
                                    _edgeCorrection.ApplyBypass();
                                    break;
                                case "btnColor1":
                                    _edgeCorrection.ApplyPatternWhite(sdrBrightness.Value);
                                    break;
                                case "btnColor2":
                                    _edgeCorrection.ApplyPatternRed(sdrBrightness.Value);
                                    break;
                                case "btnColor3":
                                    _edgeCorrection.ApplyPatternBlue(sdrBrightness.Value);
                                    break;
                                case "btnColor4":
                                    _edgeCorrection.ApplyPatternGreen(sdrBrightness.Value);
                                    break;
                                case "btnColor5":
                                    _edgeCorrection.ApplyPatternCyan(sdrBrightness.Value);
                                    break;
                                case "btnColor6":
                                    _edgeCorrection.ApplyPatternMagenta(sdrBrightness.Value);
                                    break;
                                case "btnColor7":
                                    _edgeCorrection.ApplyPatternYellow(sdrBrightness.Value);
                                    break;
                                case "btnColor8":
                                    _edgeCorrection.ApplyPatternWhite(sdrBrightness.Value);
                                    break;
                                case "btnColor9":
                                    _edgeCorrection.ApplyPatternWhite(sdrBrightness.Value);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }

        private void sdrGGain_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (txtGgain != null)
            {
                Slider slider = (Slider)sender;
                txtGgain.Text = Convert.ToInt32(slider.Value).ToString();
                PendingChanges = true;
            }
            if (!isDragging)
            {
                ApplyColorCorrection(false);
            }
        }

        private void sdrRGain_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (txtRgain != null)
            {
                Slider slider = (Slider)sender;
                txtRgain.Text = Convert.ToInt32(slider.Value).ToString();
                PendingChanges = true;
            }
            if (!isDragging)
            {
                ApplyColorCorrection(false);
            }
        }

        /// <summary>
        /// DoWork handler that writes each module's stored R, G and B gains from colorimeter.Adjust
        /// to the hardware. Each entry's Key is passed as the cabinet, and its Value is the
        /// collection of modules belonging to it.
        /// </summary>
        private void sendColorimeterCalibration(object sender, DoWorkEventArgs e)
        {
            ColorCorrectionModel _colorCorrection = new ColorCorrectionModel();

            var worker = sender as BackgroundWorker;
            var progressCount = 0;
            foreach (var cabinet in colorimeter.Adjust)
            {
                foreach (var module in cabinet.Value)
                {
                    // Cancellation is checked before each module, so a module that has started
                    // writing always finishes; e.Cancel then marks the run as cancelled for
                    // RunWorkerCompleted.
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    _colorCorrection.ApplyModuleSettings(cabinet.Key, module.moduleId, module.gainR, module.gainG, module.gainB);

                    // The count is pre-incremented, so the reports run 1, 2, … and the last one
                    // equals the total module count. For example, two cabinets with 12 modules
                    // each report 1 through 24.
                    worker.ReportProgress(++progressCount);
                }
            }
        }

        /// <summary>
        /// Sets the same step on all four edge spinners from the clicked radio button's label. The
        /// label content must be a string holding an integer, otherwise the cast or int.Parse
        /// throws.
        /// </summary>
        private void setEdgeIncrement(object sender)
        {
            RadioButton radioButton = (RadioButton)sender;
            var increment = int.Parse((string)radioButton.Content);
            iudEdgeTop.Increment = increment;
            iudEdgeLeft.Increment = increment;
            iudEdgeRight.Increment = increment;
            iudEdgeBottom.Increment = increment;
        }

        /// <summary>
        /// Sets the upper limit of both cabinet-number spinners from the selected resolution and
        /// pixel pitch, then pulls any current value that is now too high down to that limit.
        /// </summary>
        private void setMaxCabinetId()
        {
            var resolution = ((ComboBoxItem)cmbResolution.SelectedValue).Content.ToString();
            var pixelPitch = ((ComboBoxItem)cmbPixelPitch.SelectedValue).Content.ToString();

            // The three checks are independent, so when several match, the last one wins. When
            // none matches, the previous maxima stay in place.
            if (pixelPitch == "2.5" && resolution == "2K")
            {
                iudCabinet.Maximum = ProjectCode2K;
                iudCabinetId.Maximum = ProjectCode2K;
            }
            if (pixelPitch == "2.5" && resolution == Resolution4K)
            {
                iudCabinet.Maximum = ProjectCode4K;
                iudCabinetId.Maximum = ProjectCode4K;
            }
            if (pixelPitch == ResolutionPixelPitch && resolution == Resolution4K)
            {
                iudCabinet.Maximum = ProjectCode4KXL;
                iudCabinetId.Maximum = ProjectCode4KXL;
            }

            // A lifted comparison with a null Value or a null Maximum is false, so the value is
            // kept. For example, a Value of 30 with a Maximum of 20 becomes 20, while a Value of
            // 15 stays 15.
            iudCabinet.Value = iudCabinet.Value > iudCabinet.Maximum && iudCabinet.Maximum.HasValue ? iudCabinet.Maximum : iudCabinet.Value;
            iudCabinetId.Value = iudCabinetId.Value > iudCabinetId.Maximum && iudCabinetId.Maximum.HasValue ? iudCabinetId.Maximum : iudCabinetId.Value;
        }

        /// <summary>
        /// Slides the pattern panel 360 units left (show) or back to 0 (hide) over 0.2 s and turns
        /// the blocking overlay on or off at the same moment. BeginAnimation replaces any animation
        /// already running on X, so a quick show-then-hide starts again from the From value.
        /// </summary>
        private void showHideColorPatternPanel(bool show)
        {
            var animation = new DoubleAnimation();
            if (show)
            {
                animation.From = 0;
                animation.To = -360;
                blockerOverlay(true);
            }
            else
            {
                animation.From = -360;
                animation.To = 0;
                blockerOverlay(false);
            }
            animation.Duration = TimeSpan.FromSeconds(0.2);
            pnlColorPatternAnimation.BeginAnimation(TranslateTransform.XProperty, animation);
        }

        /// <summary>
        /// Shows the scroll bars of both content viewers only when the restored window is smaller
        /// than 902 in height or 1260 in width, each axis on its own. A maximized window always
        /// hides them.
        /// </summary>
        private void ShowHideScrollBars()
        {
            bool isMaximized = this.WindowState == WindowState.Maximized;
            if (this.Height < 902 && !isMaximized)
            {
                edgeContent.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                colorContent.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            }
            else
            {
                edgeContent.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
                colorContent.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
            }

            if (this.Width < 1260 && !isMaximized)
            {
                edgeContent.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
                colorContent.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
            }
            else
            {
                edgeContent.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
                colorContent.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
            }
        }

        /// <summary>
        /// Clears the drag flag before applying, so value changes raised after the drag apply
        /// immediately again. The single apply call here sends the final thumb position.
        /// </summary>
        private void Slider_DragEnded(object sender, DragCompletedEventArgs e)
        {
            isDragging = false;
            ApplyColorCorrection(false);
        }

        private void Slider_DragStarted(object sender, DragStartedEventArgs e)
        {
            isDragging = true;
        }

        /// <summary>
        /// Checks or unchecks btnModule1 to btnModule24, which are looked up by name. All 24 must
        /// exist, because a missing name gives null and the assignment throws.
        /// </summary>
        private void toggleAllColorCorrectionModule(bool check)
        {
            for (int i = 1; i <= 24; i++)
            {
                var btnModule = this.FindName("btnModule" + i) as ToggleButton;
                btnModule.IsChecked = check;
            }
        }

        private void ToggleApplyButton(bool isEnabled)
        {
            // Progress work calls this from its worker; the buttons belong to the UI thread.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(() => ToggleApplyButton(isEnabled));
                return;
            }
            if (btnColorCorrectionApply != null) btnColorCorrectionApply.IsEnabled = isEnabled;
            if (btnApplyColorCorrection != null) btnApplyColorCorrection.IsEnabled = isEnabled;
            if (btnEdgeCorrectionSingleApply != null) btnEdgeCorrectionSingleApply.IsEnabled = isEnabled;
            if (btnEdgeCorrectionMultiApply != null) btnEdgeCorrectionMultiApply.IsEnabled = isEnabled;
        }

        /// <summary>
        /// Unlike ToggleApplyButton, this method does not marshal to the dispatcher, so it must be
        /// called on the UI thread.
        /// </summary>
        private void ToggleResetButton(bool isEnabled)
        {
            if (btnColorCorrectionReset != null) btnColorCorrectionReset.IsEnabled = isEnabled;
            if (btnDefaultColorCorrection != null) btnDefaultColorCorrection.IsEnabled = isEnabled;
            if (btnEdgeCorrectionSingleRestore != null) btnEdgeCorrectionSingleRestore.IsEnabled = isEnabled;
            if (btnEdgeCorrectionMultiDeselect != null) btnEdgeCorrectionMultiDeselect.IsEnabled = isEnabled;
            if (btnEdgeCorrectionMultiRestore != null) btnEdgeCorrectionMultiRestore.IsEnabled = isEnabled;
        }

        /// <summary>
        /// Disabling both position buttons also forces left to be checked and right unchecked, so a
        /// stale right selection never survives while the buttons are locked.
        /// </summary>
        private void toggleRightLeftButtons(bool enabled)
        {
            btnPositionLeft.IsEnabled = enabled;
            btnPositionRight.IsEnabled = enabled;

            if (!enabled)
            {
                btnPositionLeft.IsChecked = true;
                btnPositionRight.IsChecked = false;
            }
        }

        /// <summary>
        /// Keeps the text box and sdrBGain in step. Spaces are stripped and an empty box becomes
        /// "0". Each of these Text assignments raises this handler again before the outer call goes
        /// on.
        /// </summary>
        private void txtBgain_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textboxBgain = (TextBox)sender;
            textboxBgain.Text = textboxBgain.Text.Replace(" ", "");
            if (string.IsNullOrWhiteSpace(textboxBgain.Text))
            {
                textboxBgain.Text = "0";
            }
            int bgainValue = 0;
            // Text that does not parse leaves bgainValue at 0, so the slider moves to 0. Negative
            // numbers are not checked here; the slider coerces them to its Minimum.
            int.TryParse(textboxBgain.Text, out bgainValue);
            // A value above the limit rewrites the text to the Maximum. The slider is still given
            // the larger number, and WPF coerces it to the Maximum, so 300 against a limit of 255
            // ends with both showing 255.
            if (bgainValue > sdrBGain.Maximum)
            {
                textboxBgain.Text = sdrBGain.Maximum.ToString();
            }
            sdrBGain.Value = bgainValue;
        }

        /// <summary>
        /// The three reference handlers and the three target handlers all set the same button, so
        /// its state follows whichever group was edited last. It is enabled only when all three of
        /// that group's boxes are non-empty.
        /// </summary>
        private void txtBlueReferenceLV_TextChanged(object sender, TextChangedEventArgs e)
        {
            btnManualInputComplete.IsEnabled = !string.IsNullOrEmpty(txtGreenReferenceLV.Text) && !string.IsNullOrEmpty(txtBlueReferenceLV.Text) && !string.IsNullOrEmpty(txtRedReferenceLV.Text);
        }

        private void txtBlueTargetLV_TextChanged(object sender, TextChangedEventArgs e)
        {
            btnManualInputComplete.IsEnabled = !string.IsNullOrEmpty(txtGreenTargetLV.Text) && !string.IsNullOrEmpty(txtBlueTargetLV.Text) && !string.IsNullOrEmpty(txtRedTargetLV.Text);
        }

        /// <summary>
        /// Same clean-up and clamping as the gain boxes. Setting sdrBrightness raises
        /// sdrBrightness_ValueChanged, which re-sends the checked test pattern at the new level.
        /// </summary>
        private void txtBrightness_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textboxBrightness = (TextBox)sender;
            int brightnessValue = 0;
            textboxBrightness.Text = textboxBrightness.Text.Replace(" ", "");
            if (string.IsNullOrWhiteSpace(textboxBrightness.Text))
            {
                textboxBrightness.Text = "0";
            }
            int.TryParse(textboxBrightness.Text, out brightnessValue);
            if (brightnessValue > sdrBrightness.Maximum)
            {
                textboxBrightness.Text = sdrBrightness.Maximum.ToString();
            }
            sdrBrightness.Value = brightnessValue;
        }

        private void txtGgain_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textboxGgain = (TextBox)sender;
            textboxGgain.Text = textboxGgain.Text.Replace(" ", "");
            if (string.IsNullOrWhiteSpace(textboxGgain.Text))
            {
                textboxGgain.Text = "0";
            }
            int ggainValue = 0;
            int.TryParse(textboxGgain.Text, out ggainValue);
            if (ggainValue > sdrGGain.Maximum)
            {
                textboxGgain.Text = sdrGGain.Maximum.ToString();
            }
            sdrGGain.Value = ggainValue;
        }

        private void txtGreenReferenceLV_TextChanged(object sender, TextChangedEventArgs e)
        {
            btnManualInputComplete.IsEnabled = !string.IsNullOrEmpty(txtGreenReferenceLV.Text) && !string.IsNullOrEmpty(txtBlueReferenceLV.Text) && !string.IsNullOrEmpty(txtRedReferenceLV.Text);
        }

        private void txtGreenTargetLV_TextChanged(object sender, TextChangedEventArgs e)
        {
            btnManualInputComplete.IsEnabled = !string.IsNullOrEmpty(txtGreenTargetLV.Text) && !string.IsNullOrEmpty(txtBlueTargetLV.Text) && !string.IsNullOrEmpty(txtRedTargetLV.Text);
        }

        /// <summary>
        /// Clears this box when its text matches the target box, so the reference and target module
        /// numbers cannot be the same. The matching handler below does the reverse.
        /// </summary>
        private void txtModuleNumberReference_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textboxModuleNumberReference = (TextBox)sender;
            if (textboxModuleNumberReference.Text == txtModuleNumberTarget.Text)
            {
                textboxModuleNumberReference.Text = string.Empty;
            }
        }

        private void txtModuleNumberTarget_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textboxModuleNumberTarget = (TextBox)sender;
            if (textboxModuleNumberTarget.Text == txtModuleNumberReference.Text)
            {
                textboxModuleNumberTarget.Text = string.Empty;
            }
        }

        private void txtRedReferenceLV_TextChanged(object sender, TextChangedEventArgs e)
        {
            btnManualInputComplete.IsEnabled = !string.IsNullOrEmpty(txtGreenReferenceLV.Text) && !string.IsNullOrEmpty(txtBlueReferenceLV.Text) && !string.IsNullOrEmpty(txtRedReferenceLV.Text);
        }

        private void txtRedTargetLV_TextChanged(object sender, TextChangedEventArgs e)
        {
            btnManualInputComplete.IsEnabled = !string.IsNullOrEmpty(txtGreenTargetLV.Text) && !string.IsNullOrEmpty(txtBlueTargetLV.Text) && !string.IsNullOrEmpty(txtRedTargetLV.Text);
        }

        private void txtRgain_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textboxRgain = (TextBox)sender;
            textboxRgain.Text = textboxRgain.Text.Replace(" ", "");
            if (string.IsNullOrWhiteSpace(textboxRgain.Text))
            {
                textboxRgain.Text = "0";
            }
            int rgainValue = 0;
            int.TryParse(textboxRgain.Text, out rgainValue);
            if (rgainValue > sdrRGain.Maximum)
            {
                textboxRgain.Text = sdrRGain.Maximum.ToString();
            }
            sdrRGain.Value = rgainValue;
        }

        /// <summary>
        /// Activated fires every time the window gains focus, so cabinet start-up is retried on
        /// each activation for as long as cabinetInitilized stays false. Debug mode skips start-up
        /// and instead enables the four display checkboxes.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            if (!cabinetInitilized && !DeviceMonitor.isDebug)
            {
                initializeCabinet();
            }

            if(DeviceMonitor.isDebug)
            {
                chkShowCabinetID.IsEnabled = true;
                chkShowPixelRGB.IsEnabled = true;
                chkShowModuleRGB.IsEnabled = true;
                chkShowEdgeCorrection.IsEnabled = true;
            }
        }

        /// <summary>
        /// Each display checkbox handler keeps the current override cursor, shows the wait cursor
        /// during the blocking hardware call, and then puts the saved cursor back.
        /// </summary>
        private void chkShowCabinetID_Click(object sender, RoutedEventArgs e)
        {
            var mouseCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            ColorCorrectionModel _colorCorrection = new ColorCorrectionModel();
            _colorCorrection.DisplayCabinetID(chkShowCabinetID.IsChecked.Value);
            Mouse.OverrideCursor = mouseCursor;
        }

        private void chkShowEdgeCorrection_Click(object sender, RoutedEventArgs e)
        {
            var mouseCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            // The choice is saved to the user settings before the device call, so the stored value
            // reflects the click even if the device call fails.
            Settings.Default.EdgeCorrection = chkShowEdgeCorrection.IsChecked.Value;
            Settings.Default.Save();
            // The USB link is opened for edge work before ShowEdge is sent; a checked Single
            // option is passed as the 2K edge mode.
            ConnectUSB("Edge");
            bool isEdge2KMode = this.rBtnOptionSingle.IsChecked.Value;
            _edgeCorrection.ShowEdge(chkShowEdgeCorrection.IsChecked.Value, isEdge2KMode);
            Mouse.OverrideCursor = mouseCursor;
        }


        private void chkShowModuleRGB_Click(object sender, RoutedEventArgs e)
        {
            var mouseCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            Settings.Default.ColorCorrection = chkShowModuleRGB.IsChecked.Value;
            Settings.Default.Save();
            ColorCorrectionModel _colorCorrection = new ColorCorrectionModel();
            _colorCorrection.DisplayModuleRGB(chkShowModuleRGB.IsChecked.Value);
            Mouse.OverrideCursor = mouseCursor;
        }

        private void chkShowPixelRGB_Click(object sender, RoutedEventArgs e)
        {
            var mouseCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            Settings.Default.PixelRGB = chkShowPixelRGB.IsChecked.Value;
            Settings.Default.Save();
            ColorCorrectionModel _colorCorrection = new ColorCorrectionModel();
            _colorCorrection.DisplayPixelRGB(chkShowPixelRGB.IsChecked.Value);
            Mouse.OverrideCursor = mouseCursor;
        }

        /// <summary>
        /// Bypass locks the brightness slider and its text box at 50. Any other pattern unlocks
        /// them.
        /// </summary>
        private void BrightnessBypassToggle(bool isBypass)
        {
            if (isBypass)
            {
                sdrBrightness.IsEnabled = false;
                txtBrightness.IsEnabled = false;
                sdrBrightness.Value = 50;
            }
            else
            {
                sdrBrightness.IsEnabled = true;
                txtBrightness.IsEnabled = true;
            }
        }

        private void btnColor0_Click(object sender, RoutedEventArgs e)
        {
            // Init runs before bypass here and before white in btnColor1, but the coloured
            // patterns below skip it.
            BrightnessBypassToggle(true);
            _edgeCorrection.Init();
            _edgeCorrection.ApplyBypass();
        }
        private void btnColor1_Click(object sender, RoutedEventArgs e)
        {
            BrightnessBypassToggle(false);
            _edgeCorrection.Init();
            // A change in the slider value already makes sdrBrightness_ValueChanged re-send the
            // checked pattern. The explicit call still sends it when the slider was already at
            // this level and no event fired.
            sdrBrightness.Value = 100;
            _edgeCorrection.ApplyPatternWhite(sdrBrightness.Value);
        }
        private void btnColor2_Click(object sender, RoutedEventArgs e)
        {
            BrightnessBypassToggle(false);
            sdrBrightness.Value = 50;
            _edgeCorrection.ApplyPatternRed(sdrBrightness.Value);
        }
        private void btnColor3_Click(object sender, RoutedEventArgs e)
        {
            BrightnessBypassToggle(false);
            sdrBrightness.Value = 50;
            _edgeCorrection.ApplyPatternBlue(sdrBrightness.Value);
        }
        private void btnColor4_Click(object sender, RoutedEventArgs e)
        {
            BrightnessBypassToggle(false);
            sdrBrightness.Value = 50;
            _edgeCorrection.ApplyPatternGreen(sdrBrightness.Value);
        }
        private void btnColor5_Click(object sender, RoutedEventArgs e)
        {
            BrightnessBypassToggle(false);
            sdrBrightness.Value = 50;
            _edgeCorrection.ApplyPatternCyan(sdrBrightness.Value);
        }
        private void btnColor6_Click(object sender, RoutedEventArgs e)
        {
            BrightnessBypassToggle(false);
            sdrBrightness.Value = 50;
            _edgeCorrection.ApplyPatternMagenta(sdrBrightness.Value);
        }
        private void btnColor7_Click(object sender, RoutedEventArgs e)
        {
            BrightnessBypassToggle(false);
            sdrBrightness.Value = 50;
            _edgeCorrection.ApplyPatternYellow(sdrBrightness.Value);
        }
        private void btnColor8_Click(object sender, RoutedEventArgs e)
        {
            BrightnessBypassToggle(false);
            sdrBrightness.Value = 50;
            _edgeCorrection.ApplyPatternWhite(sdrBrightness.Value);
        }
        private void btnColor9_Click(object sender, RoutedEventArgs e)
        {
            BrightnessBypassToggle(false);
            // This pattern is white at brightness 0, unlike btnColor1 (white at 100) and btnColor8
            // (white at 50).
            sdrBrightness.Value = 0;
            _edgeCorrection.ApplyPatternWhite(sdrBrightness.Value);

        }

        /// <summary>
        /// Picture-mode buttons are numbered from 1 and modes from 0: btnPictureModeN passes N−1,
        /// so btnPictureMode10 passes 9.
        /// </summary>
        private void btnPictureMode1_Click(object sender, RoutedEventArgs e)
        {
            PictureMode(0);
        }

        private void btnPictureMode10_Click(object sender, RoutedEventArgs e)
        {
            PictureMode(9);
        }

        private void btnPictureMode2_Click(object sender, RoutedEventArgs e)
        {
            PictureMode(1);
        }

        private void btnPictureMode3_Click(object sender, RoutedEventArgs e)
        {
            PictureMode(2);
        }

        private void btnPictureMode4_Click(object sender, RoutedEventArgs e)
        {
            PictureMode(3);
        }

        private void btnPictureMode5_Click(object sender, RoutedEventArgs e)
        {
            PictureMode(4);
        }

        private void btnPictureMode6_Click(object sender, RoutedEventArgs e)
        {
            PictureMode(5);
        }

        private void btnPictureMode7_Click(object sender, RoutedEventArgs e)
        {
            PictureMode(6);
        }

        private void btnPictureMode8_Click(object sender, RoutedEventArgs e)
        {
            PictureMode(7);
        }

        private void btnPictureMode9_Click(object sender, RoutedEventArgs e)
        {
            PictureMode(8);
        }
        /// <summary>
        /// mode is false on every path, so picture-mode buttons 1 to 7 are disabled and 8 to 10 are
        /// left as they are. The label shows the fixed version string.
        /// </summary>
        private void btnReadSetFile_Click(object sender, RoutedEventArgs e)
        {
            const string fileVersion = "1.0";
            var mode = false;

            if (!mode)
            {
                mode = false;
            }

            btnPictureMode1.IsEnabled = mode;
            btnPictureMode2.IsEnabled = mode;
            btnPictureMode3.IsEnabled = mode;
            btnPictureMode4.IsEnabled = mode;
            btnPictureMode5.IsEnabled = mode;
            btnPictureMode6.IsEnabled = mode;
            btnPictureMode7.IsEnabled = mode;

            lblFileVersion.Content = "Setting File Version: " + fileVersion;
        }

        /// <summary>
        /// Runs a demo mode on a BackgroundWorker behind a modal "Applying..." popup. ShowDialog
        /// blocks until the completion handler closes the popup, after which the pattern panel
        /// slides back in and the current test pattern is re-sent at the slider brightness.
        /// </summary>
        private void PictureMode(int mode)
        {
            CabinetModeModel _cabinetMode = new CabinetModeModel();
            BackgroundWorker progress = new BackgroundWorker();
            MessagePopup popup = new MessagePopup(this, "Applying...", null);
            // The pixel-pitch choice is read here on the UI thread, because the worker thread
            // cannot touch controls. Index 0 is treated as 2.5 pitch.
            bool isPixel25 = cmbPixelPitch.SelectedIndex == 0;
            popup.ShowOkButton = false;

            // Hiding the panel also turns the overlay off, so the overlay is switched back on just
            // before the popup opens.
            showHideColorPatternPanel(false);

            // RunWorkerCompleted is raised through the UI dispatcher, so it runs while ShowDialog
            // pumps messages. An error stored in Result is shown only after the popup has closed.
            progress.RunWorkerCompleted += (object sender, RunWorkerCompletedEventArgs args) =>
            {
                popup.Close();
                Exception error = args.Result as Exception;
                if (error != null)
                    MessagePopup.Show(this, error.Message);
            };
            progress.DoWork += (object seneder, DoWorkEventArgs args) =>
            {
                // Any exception from DemoMode is caught, so the popup still closes; the error is
                // shown once it has, and the UI then continues.
                try
                {
                    _cabinetMode.DemoMode(mode, isPixel25, GetBinPath(isPixel25));
                }
                catch (Exception ex)
                {
                    args.Result = ex;
                }
            };

            // The handlers are attached before the worker starts. Completion is queued to the
            // dispatcher, so even a very fast demo run cannot close the popup before ShowDialog
            // has opened it.
            progress.RunWorkerAsync();
            blockerOverlay(true);
            popup.ShowDialog();
            showHideColorPatternPanel(true);

            ApplyBypassSliderValue();
        }

        /// <summary>
        /// Writes the slider gains to every selected cabinet when the Apply button was used. With a
        /// slider change (isButton false), it only enables Apply, leaving the write for the button.
        /// </summary>
        private void ApplyCabinetColorCorrection(bool isButton)
        {
            ColorCorrectionModel _colorCorrection = new ColorCorrectionModel();
            List<int> selectedCabinets = GetSelectedColorCabinets();
            int progress = 0;
            // With no cabinets selected nothing is sent. A slider change then disables Apply,
            // while a button press leaves the button state alone.
            if (selectedCabinets.Count == 0)
            {
                if (!isButton)
                {
                    ToggleApplyButton(false);
                }
                return;
            }


            if (isButton)
            {
                // The gains are read on the UI thread before the task starts, because the worker
                // lambda cannot read the sliders.
                int gainR = (int)sdrRGain.Value;
                int gainG = (int)sdrGGain.Value;
                int gainB = (int)sdrBGain.Value;
                ToggleApplyButton(!isButton);

                ProgressBar.StartTask(this, (x, y) =>
                {
                    foreach (int cabinetId in selectedCabinets)
                    {
                        _colorCorrection.ApplyCabinetSettings(cabinetId, gainR, gainG, gainB);
                        var worker = x as BackgroundWorker;
                        // Post-increment makes the first report 0 and the last one count−1; for 3
                        // cabinets the reports are 0, 1, 2. sendColorimeterCalibration instead
                        // reports from 1.
                        worker.ReportProgress(progress++);
                        // Cancellation is checked after each cabinet, so the current cabinet is
                        // always written first. ToggleApplyButton marshals to the UI thread before
                        // re-enabling Apply.
                        if (worker.CancellationPending)
                        {
                            ToggleApplyButton(isButton);
                            return;
                        }
                    }
                }, selectedCabinets.Count, null);
            }
            else
            {
                ToggleApplyButton(!isButton);
            }

            // Both paths clear the imported configuration, so the next ApplyColorCorrection takes
            // the cabinet or module branch instead of the imported one.
            cabinetsConfigurationData = new List<Cabinet>();

            foreach (var cabinetId in selectedCabinets)
            {
                // For each selected cabinet found in cabinetsOriginalData, every module's R, G and
                // B gains are set to -1. Selected cabinets that are not in that list are skipped.
                Cabinet cabinet = cabinetsOriginalData.Find(cab => cab.cabinetId == cabinetId);
                if (cabinet != null)
                {
                    foreach (var module in cabinet.module)
                    {
                        module.gainB = -1;
                        module.gainR = -1;
                        module.gainG = -1;
                    }
                }
            }
        }


        /// <summary>
        /// Single entry point for gain changes. Imported configuration data takes priority over the
        /// radio buttons; with none, the Cabinet or Module radio button picks the path. With
        /// neither checked, only the Apply button state changes.
        /// </summary>
        private void ApplyColorCorrection(bool isButton)
        {
            // A slider or text change (isButton false) enables Apply to show there is unsent work,
            // and a button press disables it while sending.
            ToggleApplyButton(!isButton);

            if (cabinetsConfigurationData.Count > 0)
            {
                // For example, with three imported cabinets the import path runs whichever
                // correction radio button is checked.
                ApplyImportColorCorrection();
            }
            else if (cabinetsConfigurationData.Count == 0 && this.rBtnCorrectionCabinet.IsChecked.Value)
            {
                ApplyCabinetColorCorrection(isButton);
            }
            else if (cabinetsConfigurationData.Count == 0 && this.rBtnCorrectionModule.IsChecked.Value)
            {
                ApplyModuleColorCorrection(isButton);
            }

        }
    }
}
