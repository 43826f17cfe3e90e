/*
 * Applies colour and edge corrections to LED cabinets and their modules, resets them, and handles
 * tab changes, bin file loading and several window events for the main window. Writes to the wall
 * run inside ProgressBar.StartTask delegates, which report progress and check for cancellation as
 * they go. State is shared between methods: cabinetsConfigurationData holds import or
 * configuration data and is emptied after applying, and cabinetsOriginalData caches module gains,
 * where -1 marks a gain to read again. previousTab and PendingChanges decide which tab's apply
 * runs and whether the user is asked first. The bin file path comes from user settings, with a
 * default file name per pixel pitch, and its header gives offsets to a version string and to the
 * picture mode names.
 */
using ColorExpertCinema.Models;
using ColorExpertCinemaModel;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Xceed.Wpf.Toolkit;

namespace ColorExpertCinema
{
  public partial class MainWindow : Window
  {
    /// <summary>
    /// Writes every imported cabinet's serial number, project code and per-module gains and edges
    /// to the wall as one cancellable background task, then empties the import list. Progress is
    /// counted per module, so the task's maximum is the module total summed over all cabinets.
    /// </summary>
    void ApplyImportColorCorrection()
    {
      var total = 0;
      var _colorCorrection = new ColorCorrectionModel();
      cabinetsConfigurationData.ForEach(c => total += c.module.Count);
      int progress = 0;
      ProgressBar.StartTask(this, delegate (object x, DoWorkEventArgs y)
      {
        foreach (var cab in cabinetsConfigurationData)
        {
          // Empty strings mean no value was imported, so nothing is written for that field; both
          // writes happen once per cabinet, before its modules.
          if (cab.serialNumber != "")
          {
            _colorCorrection.WriteCabinetSN(cab.cabinetId, cab.serialNumber, 0);
          }
          if (cab.projectCode != "")
          {
            _colorCorrection.WriteCabinetPC(cab.cabinetId, 0, cab.projectCode);
          }
          foreach (var mod in cab.module)
          {
            // A negative value in any channel marks gains as not imported, so the module's gains
            // are written only when all three are zero or more. After each module write, display
            // changes are switched off and then on again.
            if (mod.gainR >= 0 && mod.gainG >= 0 && mod.gainB >= 0)
            {
              _colorCorrection.ApplyModuleSettings(cab.cabinetId, mod.moduleId,
                                                  mod.gainR, mod.gainG, mod.gainB);
              _colorCorrection.DisplayChangesCC(false);
              _colorCorrection.DisplayChangesCC(true);
            }

            // Edges follow the same rule: all four must be non-negative, otherwise none is
            // written.
            if (mod.edgeTop >= 0 && mod.edgeBottom >= 0 && mod.edgeLeft >= 0 && mod.edgeRight >= 0)
            {
              _edgeCorrection.ImportWriteModuleCorrection(cab.cabinetId, mod.moduleId, mod.edgeTop, mod.edgeBottom,
                                                                                             mod.edgeLeft, mod.edgeRight);
            }

            // DoWork's sender is the BackgroundWorker, which reports one step per module, from 0
            // up to total minus 1.
            BackgroundWorker worker = (x as BackgroundWorker);
            worker.ReportProgress(progress++);
            // return leaves the whole delegate, so a cancel skips every remaining module and
            // cabinet; values already written stay on the wall.
            if (worker.CancellationPending == true) return;
          }
        }
      }, total);
      // The cached gains of the imported cabinets are marked unread, so the module view reads the
      // imported values back from the wall.
      foreach (Cabinet cabinet in cabinetsConfigurationData)
      {
        // Cabinets are matched on cabinetId; an imported cabinet missing from the cache is
        // skipped. Every cached module of a matched cabinet is reset, not only the modules that
        // were imported.
        Cabinet cab = cabinetsOriginalData.Find(delegate (Cabinet _cab)
        {
          return _cab.cabinetId == cabinet.cabinetId;
        });

        if (cab != null)
        {
          foreach (var mod in cab.module)
          {
            mod.gainB = -1; mod.gainR = -1; mod.gainG = -1;
          }
        }
      }
      // A new empty list replaces the import data, so a second call has nothing to write.
      cabinetsConfigurationData = new List<Cabinet>();
    }

    /// <summary>
    /// Applies the slider gains to the checked modules of the cabinet in iudCabinetId. When
    /// isButton is false nothing is written; the apply button is only enabled, or disabled if no
    /// module is checked.
    /// </summary>
    void ApplyModuleColorCorrection(bool isButton)
    {
      var _colorCorrection = new ColorCorrectionModel();
      List<int> selectedModules = new List<int>();
      for (int i = 1; i <= 24; i++)
      {
        ToggleButton btnModule = (ToggleButton)FindName("btnModule" + i);
        if (btnModule.IsChecked.Value)
        {
          // Buttons btnModule1 to btnModule24 carry a one-based number in their Content, stored
          // here zero-based: a button showing "5" gives module index 4.
          selectedModules.Add((int.Parse(btnModule.Content.ToString()) - 1));
        }
      }
      if (selectedModules.Count > 0)
      {
        int progress = 0;
        int targetCabinetId = iudCabinetId.Value.Value;
        // Slider values are cast to int, which drops any fractional part.
        int gainR = (int)sdrRGain.Value;
        int gainG = (int)sdrGGain.Value;
        int gainB = (int)sdrBGain.Value;

        // With all 24 modules checked, the cabinet is written in one call instead of 24 module
        // writes, and the task has a single progress step.
        if (selectedModules.Count >= 24)
        {
          if (isButton)
          {
            ToggleApplyButton(!isButton);

            ProgressBar.StartTask(this, delegate (object x, DoWorkEventArgs y)
            {
              _colorCorrection.ApplyCabinetSettings(targetCabinetId, gainR, gainG, gainB);
              BackgroundWorker worker = (x as BackgroundWorker);
              worker.ReportProgress(progress++);
              // Only one step runs, so on cancel the apply button is just re-enabled.
              if (worker.CancellationPending == true) { ToggleApplyButton(isButton); }
            }, 1);
          }
          else
          {
            // When isButton is false, this passes true: the apply button is enabled so the user
            // can confirm the change later.
            ToggleApplyButton(!isButton);
          }
        }
        else
        {
          if (isButton)
          {
            ToggleApplyButton(!isButton);
            ProgressBar.StartTask(this, delegate (object x, DoWorkEventArgs y)
            {
              // Even module indexes are written first and shown together, then the odd ones. For
              // checked indexes 0, 3 and 4, the order is 0, 4, display refresh, 3, display
              // refresh. Each flag keeps a refresh from running when its pass wrote nothing.
              bool evenM = false, oddM = false;
              foreach (int m in selectedModules)
              {
                if (m % 2 == 0)
                {
                  evenM = true;
                  _colorCorrection.ApplyModuleSettings(targetCabinetId, m, gainR, gainG, gainB);
                  BackgroundWorker worker = (x as BackgroundWorker);
                  worker.ReportProgress(progress++);
                  // On cancel, the display is still refreshed so the modules written so far become
                  // visible, and the apply button comes back.
                  if (worker.CancellationPending == true)
                  {
                    ToggleApplyButton(isButton);
                    _colorCorrection.DisplayChangesCC(false);
                    _colorCorrection.DisplayChangesCC(true);
                    return;
                  }
                }
              }
              if (evenM)
              {
                _colorCorrection.DisplayChangesCC(false);
                _colorCorrection.DisplayChangesCC(true);
              }

              foreach (int m in selectedModules)
              {
                if (m % 2 != 0)
                {
                  oddM = true;
                  _colorCorrection.ApplyModuleSettings(targetCabinetId, m, gainR, gainG, gainB);
                  BackgroundWorker worker = (x as BackgroundWorker);
                  worker.ReportProgress(progress++);
                  if (worker.CancellationPending == true)
                  {
                    ToggleApplyButton(isButton);
                    _colorCorrection.DisplayChangesCC(false);
                    _colorCorrection.DisplayChangesCC(true);
                    return;
                  }
                }
              }
              if (oddM)
              {
                _colorCorrection.DisplayChangesCC(false);
                _colorCorrection.DisplayChangesCC(true);
              }
            }, selectedModules.Count);
          }
          else { ToggleApplyButton(!isButton); }
        }

        // This runs in both the button and the non-button paths: the import list is emptied, and
        // each checked module is removed from the cached cabinet by matching moduleId to the
        // zero-based index.
        cabinetsConfigurationData = new List<Cabinet>();
        var cabinet = cabinetsOriginalData.Find(delegate (Cabinet _cab)
        {
          return _cab.cabinetId == targetCabinetId;
        });
        if (cabinet != null)
        {
          foreach (int id in selectedModules)
          {
            Module module = cabinet.module.Find(delegate (Module mod)
            {
              return mod.moduleId == id;
            });
            if (module != null)
            {
              cabinet.module.Remove(module);
            }
          }
        }
      }
      else
      {
        // When no module is checked, the button path does nothing at all.
        if (!isButton) { ToggleApplyButton(false); }
      }
    }

    /// <summary>
    /// Handles both the select-all and the deselect-all buttons; selection is true only when the
    /// sender has the name of btnColorCorrectionSelect.
    /// </summary>
    private void btnColorCorrectionDeselect_Click(object sender, RoutedEventArgs e)
    {
      bool selection = (sender as Button).Name == btnColorCorrectionSelect.Name;

      foreach (var item in exampleGrid.Children)
      {
        // The walk goes exampleGrid, Grid, Grid, Canvas, ToggleButton. It uses exact type
        // comparison, so subclasses of these types are passed over.
        if (item.GetType() == typeof(Grid))
        {
          Grid outerGrid = item as Grid;
          foreach (var outerGridChild in outerGrid.Children)
          {
            if (outerGridChild.GetType() == typeof(Grid))
            {
              Grid innerGrid = outerGridChild as Grid;
              foreach (var innerGridChild in innerGrid.Children)
              {
                if (innerGridChild.GetType() == typeof(Canvas))
                {
                  Canvas canvasItem = innerGridChild as Canvas;
                  foreach (var canvasChild in canvasItem.Children)
                  {
                    if (canvasChild.GetType() == typeof(System.Windows.Controls.Primitives.ToggleButton))
                    {
                      ToggleButton btn = canvasChild as ToggleButton;
                      btn.IsChecked = selection;
                    }
                  }
                }
              }
            }
          }
        }
      }

      // Controls follow the new state: enabled after select-all, disabled after deselect-all.
      if (selection)
        enableCC_Controls();
      else
        disableCC_Controls();
    }

    private void btnModule_Click(object sender, EventArgs e)
    {
      IsColorCalibrationApplyEnabled();
      int cntCheckItem = 0;
      // The loop stops at the first checked button, so cntCheckItem ends as 0 or 1 and only means
      // that at least one module is checked.
      for (int i = 1; i <= 24; i++)
      {
        ToggleButton btn = (ToggleButton)FindName("btnModule" + i);
        if (btn.IsChecked.Value)
        {
          cntCheckItem++;
          break;
        }
      }
      if (cntCheckItem > 0)
        enableCC_Controls();
      else
        disableCC_Controls();
    }

    /// <summary>
    /// Subscribes btnModule_Click on all 24 module buttons and leaves every button disabled;
    /// something else has to enable them.
    /// </summary>
    void CheckColorCalibrationModules()
    {
      for (int i = 1; i <= 24; i++)
      {
        ToggleButton btn = (ToggleButton)FindName("btnModule" + i);
        btn.Click += new RoutedEventHandler(btnModule_Click);
        btn.IsEnabled = false;
      }
    }

    private void ClrPcker_Background_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color?> e)
    {
      string selectedColorR = ClrPcker_Background.SelectedColor.Value.R.ToString();
      string selectedColorG = ClrPcker_Background.SelectedColor.Value.G.ToString();
      string selectedColorB = ClrPcker_Background.SelectedColor.Value.B.ToString();

      // Colour channels 0 to 255 are halved with integer division, so 255 gives 127 and 201 gives
      // 100.
      sdrRGain.Value = Convert.ToInt32(selectedColorR) / 2;
      sdrGGain.Value = Convert.ToInt32(selectedColorG) / 2;
      sdrBGain.Value = Convert.ToInt32(selectedColorB) / 2;
    }

    [Obsolete("GetCabinetColorData, please use LoadModuleColor or LoadCabinetColor instead.")]
    private void GetCabinetColorData()
    {
      int targetModuleId = 0;
      int targetCabinetId = -1;
      ColorCorrectionModel _colorCorrection = new ColorCorrectionModel();
      List<int> listSelectedCabinetNo = new List<int>();

      // In cabinet mode the first selected cabinet is read, with module 0. In module mode the
      // first checked module is used, and with none checked targetModuleId stays 0. If neither
      // radio button is checked, targetCabinetId stays -1 and nothing is read.
      if (this.rBtnCorrectionCabinet.IsChecked.Value)
      {
        listSelectedCabinetNo = GetSelectedColorCabinets();
      }
      else if (this.rBtnCorrectionModule.IsChecked.Value)
      {
        targetCabinetId = iudCabinetId.Value.Value;

        for (int i = 1; i <= 24; i++)
        {
          ToggleButton btnModule = (ToggleButton)this.FindName("btnModule" + i);
          if (btnModule.IsChecked.Value)
          {
            targetModuleId = (int.Parse(btnModule.Content.ToString()) - 1);
            break;
          }
        }
        if (targetModuleId < 0)
          return;
      }

      if ((targetCabinetId == -1) && (listSelectedCabinetNo.Count > 0))
        targetCabinetId = listSelectedCabinetNo[0];

      if (targetCabinetId != -1)
      {
        // isDragging stays true while the sliders and text boxes are written and goes back to
        // false afterwards.
        isDragging = true;
        int _addingFactor = 100;

        int R_DEC_Val = 0;
        int G_DEC_Val = 0;
        int B_DEC_Val = 0;

        int packedGain = 0;

        packedGain = _colorCorrection.ReadModuleGain(targetCabinetId, targetModuleId, 0);

        // The gain is packed in decimal as RRRGGGBBB. For example, 150127080 gives R=150, G=127
        // and B=80. After subtracting _addingFactor, the sliders get 50, 27 and -20, which each
        // slider's Minimum raises to 0 without touching the other channels; a zero or failed
        // reading gives 0 on all three.
        R_DEC_Val = (int)(Math.Floor((double)(packedGain / 1000000)));
        // Integer division already truncates, so the Math.Floor calls never change these results;
        // each line works the millions and thousands parts out again from packedGain.
        G_DEC_Val = (int)(Math.Floor((double)((packedGain - ((int)Math.Floor((double)(packedGain / 1000000))) * 1000000) / 1000)));
        B_DEC_Val = (int)(Math.Floor((double)(packedGain - ((int)Math.Floor((double)(packedGain / 1000000))) * 1000000 - ((int)Math.Floor((double)(packedGain - ((int)Math.Floor((double)(packedGain / 1000000))) * 1000000) / 1000)) * 1000)));


        sdrRGain.Value = R_DEC_Val - _addingFactor;
        // Each text box copies the slider after it is set, so it shows the value the slider keeps
        // once its Minimum or Maximum applies.
        this.txtRgain.Text = sdrRGain.Value.ToString();
        sdrGGain.Value = G_DEC_Val - _addingFactor;
        this.txtGgain.Text = sdrGGain.Value.ToString();
        sdrBGain.Value = B_DEC_Val - _addingFactor;
        this.txtBgain.Text = sdrBGain.Value.ToString();

        isDragging = false;
      }
    }

    private void IsColorCalibrationApplyEnabled()
    {
    }

    private void ResetColorCalibration()
    {
      // 127 is what a full 255 channel maps to in ClrPcker_Background_SelectedColorChanged. The
      // reset is written at once through the button path.
      sdrRGain.Value = 127;
      sdrGGain.Value = 127;
      sdrBGain.Value = 127;

      ApplyColorCorrection(true);
    }

    /// <summary>
    /// Applies the pending work of the tab in previousTab, not of the tab now selected, so a caller
    /// switching tabs applies the tab being left. Any other index only disables the button and
    /// clears PendingChanges.
    /// </summary>
    private void ApplyHandler()
    {

      switch (previousTab)
      {
        case 0:
          ApplyColorCorrection(true);
          break;
        case 1:
          edgeCorrectionApply();
          break;
        case 2:
          colorimeter.CalculateGain();
          // Gains are calculated first, and the task maximum is the number of target modules. In
          // the loop below, a cabinet missing from the cache gives null through ?. and its modules
          // are skipped.
          ProgressBar.StartTask(this, sendColorimeterCalibration, colorimeter.CountTargetModules());
          // The work has ended here, so the cached gains of the calibrated modules are marked
          // unread and the module view reads them back from the wall.
          foreach (var target in colorimeter.Adjust)
          {
            Cabinet cab = cabinetsOriginalData.Find(_cab => _cab.cabinetId == target.Key);
            foreach (Module module in target.Value)
            {
              Module mod = cab?.module.Find(_mod => _mod.moduleId == module.moduleId);
              if (mod != null)
              {
                mod.gainB = -1; mod.gainR = -1; mod.gainG = -1;
              }
            }
          }
          break;
      }

      ToggleApplyButton(false);
      PendingChanges = false;

    }
     
    private void btnColorCorrectionApply_Click(object sender, RoutedEventArgs e)
    {
      ApplyHandler();

    }

    /// <summary>
    /// Unlike ApplyHandler, reset follows the tab that is selected now.
    /// </summary>
    private void btnColorCorrectionReset_Click(object sender, RoutedEventArgs e)
    {
      if(tabControl.SelectedItem != null)
      {
        switch (tabControl.SelectedIndex)
        {
          case 0:
            ResetColorCalibration();
            break;
          case 1:
            ResetEdgeCorrection();
            break;
          case 2:
            resetColorimeterCalibrationControls();
            break;
        }
      }
     
    }

    /// <summary>
    /// Asks once before changes are lost, and only when changes are pending and the apply button is
    /// enabled. The colorimeter tab (2) is never prompted. Answering anything other than OK leaves
    /// the changes unapplied.
    /// </summary>
    private void ReminderToApply()
    {
      if (PendingChanges && btnColorCorrectionApply.IsEnabled)
      {
        if (previousTab != 2)
        {
          var confirmation = ConfirmationPopup.Show(this, "You have changes pending to apply.", "Do you want to apply the changes?");
          if (confirmation == ConfirmationPopup.Confirmation.OK)
          {
            ApplyHandler();
          }
        }
      }
    }

    /// <summary>
    /// Resets edge correction either for every module in cabinetsConfigurationData, when the multi
    /// option is checked, or for the single cabinet singleEdgeCabinetID. Both paths run as
    /// background tasks.
    /// </summary>
    private void ResetEdgeCorrection()
    {
      defaultEdgeUpDowns();
      int maxCabinets = getResolution();

      if (rBtnOptionMulti.IsChecked == true)
      {
        var total = 0;
        cabinetsConfigurationData.ForEach(c => total += c.module.Count);
        // With no modules listed, no task is started.
        if (total == 0) { return; }
        ProgressBar.StartTask(this, delegate (object sender, DoWorkEventArgs args)
        {
          int progress = 0;
          BackgroundWorker worker = (sender as BackgroundWorker);
          foreach (Cabinet cab in cabinetsConfigurationData)
          {
            foreach (Module mod in cab.module)
            {
              // Modules with a negative cabinet or module id are skipped without a progress step,
              // so the bar can stop short of total.
              if (cab.cabinetId >= 0 && mod.moduleId >= 0)
              {
                // Setting args.Cancel marks the BackgroundWorker's run as cancelled before the
                // delegate returns.
                if (worker.CancellationPending == true)
                {
                  args.Cancel = true;
                  return;
                }
                else
                {
                  // Progress starts at 1 here, so the last report equals total.
                  worker.ReportProgress(++progress);
                  int edgeTop = mod.edgeTop;
                  int edgeBottom =  mod.edgeBottom;
                  int edgeLeft = mod.edgeLeft;
                  int edgeRight =  mod.edgeRight;
                  _edgeCorrection.ResetModuleCorrection(cab.cabinetId, mod.moduleId, edgeTop, edgeBottom, edgeLeft, edgeRight);
                }
              }
            }
          }
        }, total);
      }
      else
      {
        ProgressBar.StartTask(this, delegate (object sender, DoWorkEventArgs args)
        {
          int progress = 0;
          BackgroundWorker worker = (sender as BackgroundWorker);
          // The flag passed is true when getResolution reports more than 96 cabinets.
          _edgeCorrection.ResetCabinet(1, maxCabinets > 96, false, singleEdgeCabinetID);
          worker.ReportProgress(++progress);
        }, 1);

      }
    }

    /// <summary>
    /// Stores value in the Tab setting and saves the settings at once.
    /// </summary>
    private void SaveConfig(string config, string value)
    {
      Properties.Settings.Default.Tab = value;
      Properties.Settings.Default.Save();
    }

    /// <summary>
    /// The order matters: the reminder runs while previousTab still names the tab being left, and
    /// previousTab is updated only after the new tab is set up.
    /// </summary>
    private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {

      if (tabControl.SelectedItem != null)
      {
        int tabItemIndex = tabControl.SelectedIndex;
        SaveConfig("tab", tabItemIndex.ToString());
        // Re-selecting the same tab does not prompt.
        if (tabItemIndex != previousTab)
        {
          ReminderToApply();
        }

        switch (tabItemIndex)
        {
          case 0:
            break;
          case 1:
            ConnectUSB("Edge");
            defaultEdgeUpDowns();
            break;
          case 2:
            resetColorimeterCalibrationControls();
            break;
        }

        // Any change not applied by the reminder is dropped here, because PendingChanges is
        // cleared and the apply button disabled.
        ToggleApplyButton(false);
        previousTab = tabItemIndex;
        PendingChanges = false;
        resolutionChanged();
      }   
    }

    /// <summary>
    /// Returns the user-chosen bin path for the pitch, or a fixed file name when the setting is
    /// null, empty or blank. That file name resolves against the current working directory.
    /// </summary>
    private String GetBinPath(bool isPixel25)
    {
      var default25 = "ONYX_P25.bin";
      var default33 = "ONYX_P33.bin";
      var settings25 = Properties.Settings.Default.binFile25;
      var settings33 = Properties.Settings.Default.binFile33;

      if (isPixel25)
      {
        return (string.IsNullOrWhiteSpace(settings25)) ? default25 : settings25;
      }
      else
      {
        return (string.IsNullOrWhiteSpace(settings33)) ? default33 : settings33;
      }
    }

    /// <summary>
    /// Cuts text at its first NUL character: "ABC\0xyz" gives "ABC", and a string without NUL comes
    /// back whole.
    /// </summary>
    private String GetModeDataFromString(string text)
    {
      int index = text.IndexOf('\0');

      if (index < 0)
        return text.ToString();
      else
        return text.Substring(0, index);
    }

    /// <summary>
    /// Opens the bin file for the given pitch for reading; the caller owns the stream and must
    /// close it. Returns null only when the default file cannot be opened.
    /// </summary>
    private FileStream ReadBinFile(bool isPixel25)
    {
      FileStream file;
      var default25 = "ONYX_P25.bin";
      var default33 = "ONYX_P33.bin";
      var settings25 = Properties.Settings.Default.binFile25;
      var settings33 = Properties.Settings.Default.binFile33;

      string path;
      if (isPixel25)
      {
        path = (string.IsNullOrWhiteSpace(settings25)) ? default25 : settings25;
      }
      else
      {
        path = (string.IsNullOrWhiteSpace(settings33)) ? default33 : settings33;
      }

      try
      {
        file = new FileStream(path, FileMode.Open, FileAccess.Read);
      }
      catch (Exception)
      {
        // If the setting was already blank, the default name has just failed, so null is returned.
        if (String.IsNullOrWhiteSpace(isPixel25 ? settings25 : settings33)) { return null; }

        if (isPixel25)
        {
          Properties.Settings.Default.binFile25 = string.Empty;
        }
        else
        {
          Properties.Settings.Default.binFile33 = string.Empty;
        }

        Properties.Settings.Default.Save();
        // The recursive call sees the cleared setting and tries the default name. That call
        // returns either a stream or null, so the recursion goes at most one level deep.
        return ReadBinFile(isPixel25);
      }

      return file;

    }
    /// <summary>
    /// Reads the whole bin file, shows its version in lblFileVersion, and labels one btnPictureMode
    /// button for each mode name found; the others stay hidden.
    /// </summary>
    private void SetBinInfo(bool isPixel25)
    {
      var file = ReadBinFile(isPixel25);
      if (file == null)
      {
        MessagePopup.Show(this, "Binary File not found.");
      }
      else
      {
        int len;
        len = (int)file.Length;
        byte[] bytes = new byte[len];
        // The version buffer holds 255 chars, the most a length byte can give; unused slots stay
        // '\0'.
        char[] document = new char[255];

        file.Read(bytes, 0, len);
        file.Close();

        int index = 0;

        int fileVersion;
        // Bytes 1 to 3 hold a 24-bit little-endian offset: bytes 0x10, 0x02, 0x00 give 0x000210,
        // that is 528. At that offset there is a length byte, then the version characters.
        fileVersion = (bytes[index + 0x03] << 16) + (bytes[index + 0x02] << 8) + bytes[index + 0x01];
        byte fileVersionLength = bytes[fileVersion++];

        int fileVersionIndex = fileVersion;
        for (int i = 0; i < fileVersionLength; i++)
        {
          document[i] = (char)bytes[fileVersionIndex++];
        }

        String strFileVersion = new string(document);
        // The first 15 chars are kept, and an underscore goes after the eighth, so
        // "ABCDEFGHIJKLMNO" becomes "ABCDEFGH_IJKLMNO". A shorter version leaves '\0' characters
        // inside these 15.
        strFileVersion = strFileVersion.Substring(0, 15);
        lblFileVersion.Content = "Setting File Version: " + strFileVersion.Insert(8, "_");
        //  end of BIN fileversion

        int read;
        int indexTable;
        byte items;
        int[] itemAddress;
        String[] itemData;

        // Bytes 0x0D to 0x0F give, in the same 24-bit little-endian form, the offset of an index
        // table: a count byte, then one 3-byte little-endian address per picture mode.
        read = (bytes[index + 0x0F] << 16) + (bytes[index + 0x0E] << 8) + bytes[index + 0x0D];
        indexTable = read;
        items = bytes[indexTable++];

        // The address and name arrays have room for 10 entries, one for each of btnPictureMode1 to
        // btnPictureMode10.
        itemAddress = new int[10];

        for (int i = 0; i < items; i++)
        {
          int addr;
          addr = (bytes[indexTable++]);
          addr = addr + (bytes[indexTable++] << 8);
          addr = addr + (bytes[indexTable++] << 16);
          itemAddress[i] = addr;
        }
        itemData = new String[10];

        for (int i = 0; i < items; i++)
        {
          int addr = itemAddress[i] + 6; // skipping the first 6 leading zero from ALPU .bin
          // Only 32 bytes go into a 33-char buffer, so the last char is always '\0' and
          // GetModeDataFromString always finds a NUL to cut at.
          char[] data = new char[33];
          for (int j = 0; j < 32; j++)
          {
            data[j] = (char)bytes[addr++];
          }
          itemData[i] = new string(data);
        }

        // All ten buttons are hidden first, so modes from an earlier file don't stay visible.
        for (int i = 1; i <= 10; i++)
        {
          ToggleButton btnPictureMode = (ToggleButton)this.FindName("btnPictureMode" + i);
          btnPictureMode.Visibility = System.Windows.Visibility.Hidden;
        }

        for (int i = 0; i < itemData.Length; i++)
        {
          ToggleButton btnPictureMode = (ToggleButton)this.FindName("btnPictureMode" + (i + 1));
          // Only the first items entries are filled; the rest stay null and their buttons stay
          // hidden.
          if (itemData[i] != null)
          {
            itemData[i] = GetModeDataFromString(itemData[i]);
            btnPictureMode.Content = ("MODE " + (i + 1) + ": " + itemData[i]);
            btnPictureMode.Visibility = System.Windows.Visibility.Visible;
          }
        }
      }
    }

    /// <summary>
    /// Stores the chosen .bin path for the pitch, saves it and reloads the mode labels; cancelling
    /// the dialog changes nothing.
    /// </summary>
    private void SetUserBinFilePath(bool isPixel25)
    {
      OpenFileDialog fileOpen = new OpenFileDialog();
      fileOpen.Filter = "Bin file (*.bin)|*.bin";
      fileOpen.Title = "Read Bin File";
      if (fileOpen.ShowDialog() == true)
      {
        if (isPixel25)
        {
          Properties.Settings.Default.binFile25 = fileOpen.FileName;
        }
        else
        {
          Properties.Settings.Default.binFile33 = fileOpen.FileName;
        }

        Properties.Settings.Default.Save();
        SetBinInfo(isPixel25);
      }
    }

    private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
    {
      ShowHideScrollBars();
    }

    private void Window_StateChanged(object sender, EventArgs e)
    {
      ShowHideScrollBars();
    }
    /// <summary>
    /// The window handle exists only once the source is initialized, so this is where WndProc is
    /// hooked; a null source means no hook.
    /// </summary>
    protected override void OnSourceInitialized(EventArgs e)
    {
      base.OnSourceInitialized(e);

      var source = PresentationSource.FromVisual(this) as HwndSource;
      if (source != null)
      {
        source.AddHook(WndProc);
      }
    }

    private void btnAbout_Click(object sender, RoutedEventArgs e)
    {
      About about = new About(this, (Canvas)this.FindName("canvas"));
      about.ShowDialog();
    }

    private void btnCloseColorPattern_Click(object sender, RoutedEventArgs e)
    {
      this.showHideColorPatternPanel(false);
    }

    /// <summary>
    /// result starts at 2 when nothing is pending. When the popup is shown, 1 cancels the edit and
    /// 3 applies the current tab first. Tab 2 has no apply in this path.
    /// </summary>
    private void btnEdit_Click(object sender, RoutedEventArgs e)
    {
      var hasPending = btnColorCorrectionApply.IsEnabled;

      var result = 2;

      if (hasPending)
      {
        var popup = new ApplyChangesConfirmation(this);
        popup.ShowDialog();
        result = popup.Result;
        if (result == 1) { return; }

      }

      // The setup window is built and given the current pitch, resolution and position before this
      // window closes.
      Setup setup = new Setup(true);
      setup.cmbPixelPitch.SelectedIndex = this.cmbPixelPitch.SelectedIndex;
      setup.cmbResolution.SelectedIndex = this.cmbResolution.SelectedIndex;
      setup.btnPositionLeft.IsChecked = this.btnPositionLeft.IsChecked;
      setup.btnPositionRight.IsChecked = this.btnPositionRight.IsChecked;


      if (hasPending && result == 3)
      {
        switch (tabControl.SelectedIndex)
        {
          case 0:
            ApplyColorCorrection(true);
            break;
          case 1:
            edgeCorrectionApply();
            break;
        }
      }


      // The handler is removed before closing, so the device monitor no longer calls into the
      // closed window.
      App.DeviceMonitor.DeviceStatusChange -= I2CDeviceStatusChanged;
      // _askExit is cleared before Close() is called, so closing code that reads the flag sees
      // false.
      _askExit = false;
      this.Close();
      setup.Show();
    }

    /// <summary>
    /// Loads the stored gains of the toggled module and shows them in the text boxes, with a wait
    /// cursor shown during the load. Nothing happens while moduleDragging is true; this check comes
    /// before the cursor changes.
    /// </summary>
    private void btnModule_Color_Checked(object sender, RoutedEventArgs e)
    {
      ToggleButton toggleButton = (ToggleButton)sender;
      int targetModuleId = int.Parse(toggleButton.Content.ToString()) - 1;

      if (moduleDragging) { return; }
      var oldCursor = Mouse.OverrideCursor;
      Mouse.OverrideCursor = Cursors.Wait;
      List<int> listSelectedCabinetNo = new List<int>(); ;
      for (int i = 1; i <= 24; i++)
      {
        ToggleButton btnModule = (ToggleButton)this.FindName("btnModule" + i);
        if (btnModule.IsChecked.Value)
        {
          listSelectedCabinetNo.Add(int.Parse(btnModule.Content.ToString()) - 1);
        }
      }
      var loadData = LoadModuleColor(iudCabinetId.Value.Value, targetModuleId);

      isDragging = true;
      this.txtRgain.Text = loadData.gainR.ToString();
      this.txtGgain.Text = loadData.gainG.ToString();
      this.txtBgain.Text = loadData.gainB.ToString();

      isDragging = false;
      Mouse.OverrideCursor = oldCursor;
    }

    /// <summary>
    /// Records the spin direction, which ValueChanged uses to decide which side of a gap in cabinet
    /// ids to jump to.
    /// </summary>
    private void iudCabinetId_Spinned(object sender, SpinEventArgs e)
    {
      direction = e.Direction;
    }

    /// <summary>
    /// Keeps cabinet ids out of gaps that depend on the layout. At 2.5 pitch and 2K, ids 8 to 15
    /// and 24 to 31 are skipped: spinning up from 7 lands on 16, and spinning down from 16 lands on
    /// 7. At 3.3 pitch and 4K, ids 88 to 199 are skipped. A typed value uses the direction of the
    /// last spin.
    /// </summary>
    private void iudCabinetId_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
      IntegerUpDown iud = (IntegerUpDown)sender;

      // A cleared box becomes 0, which raises this handler again with a value.
      if (!iud.Value.HasValue)
      {
        iud.Value = 0;
      }

      int? spinVal = iud.Value;
      // Each combo holds two items, at indexes 0 and 1, whose values in Enums.cs are 0 and 2.
      PixelPitchItems pixelPitch = (PixelPitchItems)(cmbPixelPitch.SelectedIndex * 2);
      ResolutionItems resolution = (ResolutionItems)(cmbResolution.SelectedIndex * 2);

      if ((pixelPitch == PixelPitchItems.PixelPitch2_5) && (resolution == ResolutionItems.Resolution_2K))
      {
        if (spinVal >= 8 && spinVal <= 15)
        {
          iud.Value = (direction == Xceed.Wpf.Toolkit.SpinDirection.Increase) ? 16 : 7;
        }
        if (spinVal >= 24 && spinVal <= 31)
        {
          iud.Value = (direction == Xceed.Wpf.Toolkit.SpinDirection.Increase) ? 32 : 23;
        }

      }

      if ((pixelPitch == PixelPitchItems.PixelPitch3_3) && (resolution == ResolutionItems.Resolution_4K))
      {
        if (spinVal >= 88 && spinVal <= 199)
        {
          // The new value lies outside the gap, so the nested ValueChanged it raises makes no
          // further change.
          iud.Value = (direction == Xceed.Wpf.Toolkit.SpinDirection.Increase) ? 200 : 87;
        }
      }

    }

    /// <summary>
    /// Arrow keys and Tab that reach the window are marked handled; other keys pass on unchanged.
    /// </summary>
    private void Window_KeyDown(object sender, KeyEventArgs e)
    {
      Key key = e.Key;
      if (key == Key.Up || key == Key.Down
        || key == Key.Left || key == Key.Right || key == Key.Tab)
      {
        e.Handled = true;
      }
    }



    /// <summary>
    /// Rejects any typed text that int.Parse cannot read, so digits pass, while a lone '-' or a
    /// letter is blocked. Only the new input is checked, not the whole contents or its range.
    /// </summary>
    private void txtRgain_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      int? temp = null;

      try
      {
        temp = int.Parse(e.Text);
      }
      catch { }

      if (!temp.HasValue)
      {
        e.Handled = true;
      }
    }

  }
}
