/*
 * Handles the edge-correction tab of the main window and some steps of colorimeter calibration. In
 * single mode, one cabinet toggle picks the cabinet, its ID is kept in singleEdgeCabinetID (-1
 * when none is picked), the four edge up-downs preview each change through _edgeCorrection, and
 * Apply writes the values on a background task started by ProgressBar.StartTask. In multi mode,
 * the names of the grids whose borders are selected are kept in dragCount, and one offset is
 * written to every module side whose stored edge is 0. The zoom slider and its percent text box
 * update each other. The calibration part reads packed module gains into the cabinetsOriginalData
 * cache, filters number input, and returns the colorimeter controls to the reference step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace ColorExpertCinema
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        #region Edge Correction Methods
        /// <summary>
        /// Leaves the clicked toggle as the only checked one among the ToggleButtons in the grid
        /// named by its Tag, walking edgeGrid, then the named Grid, then inner Grids, then
        /// Canvases. The type checks use exact GetType matches, so subclasses of Grid, Canvas or
        /// ToggleButton are passed over. Only on tab index 1 does the click also pick the single
        /// cabinet and switch the edge inputs on or off.
        /// </summary>
        private void uncheckOtherTogglesInGrid(object sender, RoutedEventArgs e)
        {
            // Each click on tab 1 disables Apply. An edge ValueChanged handler enables it again
            // once a value changes while a cabinet is picked.
            if (tabControl.SelectedIndex == 1)
            {
                ToggleApplyButton(false);
            }

            ToggleButton clickedSender = sender as ToggleButton;
            string clickedCabinetGridName = clickedSender.Tag.ToString();

            bool? stateButton = clickedSender.IsChecked;

            foreach (UIElement row in edgeGrid.Children)
            {
                if (row.GetType() == typeof(Grid))
                {
                    if ((row as Grid).Name == clickedCabinetGridName)
                    {
                        var outerGrid = row as Grid;
                        foreach (UIElement grid2 in outerGrid.Children)
                        {
                            if (grid2.GetType() == typeof(Grid))
                            {
                                var innerGrid = grid2 as Grid;
                                foreach (UIElement canvas in innerGrid.Children)
                                {

                                    if (canvas.GetType() == typeof(Canvas))
                                    {
                                        var innerCanvas = canvas as Canvas;
                                        foreach (UIElement independantToggle in innerCanvas.Children)
                                        {
                                            if (independantToggle.GetType() == typeof(ToggleButton))
                                                (independantToggle as ToggleButton).IsChecked = false;
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            clickedSender.IsChecked = stateButton;
            if (clickedSender.IsChecked == true && tabControl.SelectedIndex == 1)
            {
                // The toggle's Content is the cabinet number and must convert to an int. It stays
                // in singleEdgeCabinetID for edgeCorrectionApply, the restore button and the
                // ValueChanged handlers.
                singleEdgeCabinetID = Convert.ToInt32(clickedSender.Content);
                iudEdgeLeft.IsEnabled = true;
                iudEdgeTop.IsEnabled = true;
                iudEdgeRight.IsEnabled = true;
                iudEdgeBottom.IsEnabled = true;
                rBtnUnit50.IsEnabled = true;
                rBtnUnit100.IsEnabled = true;
                rBtnUnit200.IsEnabled = true;
                ToggleResetButton(true);
            }
            else
            {
                if (tabControl.SelectedIndex == 1)
                {
                    // -1 means no cabinet is picked. Each user of singleEdgeCabinetID tests it
                    // with >= 0.
                    singleEdgeCabinetID = -1;
                    ToggleApplyButton(false);
                    ToggleResetButton(false);
                    iudEdgeLeft.IsEnabled = false;
                    iudEdgeTop.IsEnabled = false;
                    iudEdgeRight.IsEnabled = false;
                    iudEdgeBottom.IsEnabled = false;
                    rBtnUnit50.IsEnabled = false;
                    rBtnUnit100.IsEnabled = false;
                    rBtnUnit200.IsEnabled = false;
                }

            }

        }

        /// <summary>
        /// Clears one selected side border and removes its grid's name from dragCount. When the
        /// last name goes, the whole edge selection is reset. The border's parent must be a named
        /// Grid, because that name is the key kept in dragCount.
        /// </summary>
        private void UnselectBorder(Border currentBorder)
        {
            currentBorder.BorderBrush = unselectedBrush;

            SaveSelectedBorder(currentBorder, false);

            var borderParent = currentBorder.Parent as Grid;

            string p_GridName = borderParent.Name;


            // A name missing from dragCount is skipped, so unselecting the same grid twice does no
            // harm.
            if (dragCount.Contains(p_GridName))
                dragCount.Remove(p_GridName);

            if (dragCount.Count == 0)
            {
                edgeSelectionReset();
            }


        }

        /// <summary>
        /// Drops the multi selection and rebuilds the cabinets without resetting the edge values
        /// already written.
        /// </summary>
        private void btnEdgeCorrectionDeselectMULTI_Click(object sender, RoutedEventArgs e)
        {
            EdgeCorrectionMultiDeselect(false);
        }

        /// <summary>
        /// Same as the deselect button, but ResetEdgeCorrection runs first so that the stored
        /// values go back as well.
        /// </summary>
        private void btnEdgeCorrectionRestoreMULTI_Click(object sender, RoutedEventArgs e)
        {
            EdgeCorrectionMultiDeselect(true);
        }

        /// <summary>
        /// Only runs when a cabinet is picked. Each assignment that changes a value also raises
        /// that up-down's ValueChanged handler, which previews the value. edgeCorrectionApply then
        /// writes the four defaults. resolutionChanged runs even when no cabinet is picked.
        /// </summary>
        private void btnEdgeCorrectionRestoreSINGLE_Click(object sender, RoutedEventArgs e)
        {
            if (singleEdgeCabinetID >= 0)
            {
                iudEdgeTop.Value = defaultEdgeValue;
                iudEdgeBottom.Value = defaultEdgeValue;
                iudEdgeLeft.Value = defaultEdgeValue;
                iudEdgeRight.Value = defaultEdgeValue;
                edgeCorrectionApply();
            }
            resolutionChanged();
        }
        private void btnZoomMinus_Click(object sender, RoutedEventArgs e)
        {
            // The Slider keeps Value within its Minimum and Maximum, so a step past either limit
            // leaves it there. The change runs sdrZoom_ValueChanged.
            sdrZoom.Value = sdrZoom.Value - 1;
        }

        private void btnZoomPlus_Click(object sender, RoutedEventArgs e)
        {
            sdrZoom.Value = sdrZoom.Value + 1;
        }

        /// <summary>
        /// Puts the offset back to 0 and the four sides back to defaultEdgeValue.
        /// </summary>
        private void defaultEdgeUpDowns()
        {
            int edgeValue = defaultEdgeValue;
            iudOffeset.Value = 0;
            iudEdgeLeft.Value = edgeValue;
            iudEdgeRight.Value = edgeValue;
            iudEdgeTop.Value = edgeValue;
            iudEdgeBottom.Value = edgeValue;
            // This must come last, because each assignment above can raise a ValueChanged handler
            // that sets PendingChanges to true.
            PendingChanges = false;
        }

        /// <summary>
        /// Writes the current inputs to the device on a background task. In multi mode the offset
        /// goes to every module of every cabinet. Otherwise the four side values go to the cabinet
        /// in singleEdgeCabinetID. rBtnOptionMulti can still be null while the window is being
        /// built, and then the single path runs.
        /// </summary>
        private void edgeCorrectionApply()
        {
            if ((rBtnOptionMulti != null) && (rBtnOptionMulti.IsChecked == true))
            {
                // A null offset gives 0, because Convert.ToInt32 of a null object is 0. With an
                // offset of 0 no module is written.
                int singleValue = Convert.ToInt32(iudOffeset.Value);

                // maxModules is the total module count, the maximum handed to the progress task,
                // and currentModules counts the modules done inside the worker.
                int maxModules = 0;
                int currentModules = 0;

                foreach (Cabinet currentCabinet in cabinetsConfigurationData)
                {
                    maxModules += currentCabinet.module.Count();
                }


                ProgressBar.StartTask(this,
                    new DoWorkEventHandler(
                        (object o, DoWorkEventArgs args) =>
                        {

                            BackgroundWorker bw = o as BackgroundWorker;

                            // Cancellation is checked once before the loops and again before each
                            // module. A cancel stops the writes part way, and the modules already
                            // written stay written.
                            if (bw.CancellationPending)
                            {
                                args.Cancel = true;
                                return;
                            }
                            else
                            {
                                foreach (Cabinet currentCabinet in cabinetsConfigurationData)
                                {
                                    foreach (Module currentModule in currentCabinet.module)
                                    {
                                        if (bw.CancellationPending)
                                        {
                                            args.Cancel = true;
                                            return;
                                        }
                                        else
                                        {
                                            // A side gets the offset only where the module's
                                            // stored edge is 0, and every other side gets 0. For
                                            // example, with an offset of 50, edgeTop 0 and the
                                            // other sides 30, the write is top 50 and bottom, left
                                            // and right 0.
                                            int topValue = (currentModule.edgeTop == 0) ? singleValue : 0;
                                            int bottomValue = (currentModule.edgeBottom == 0) ? singleValue : 0;
                                            int leftValue = (currentModule.edgeLeft == 0) ? singleValue : 0;
                                            int rightValue = (currentModule.edgeRight == 0) ? singleValue : 0;
                                            // The write is skipped for negative cabinet or module
                                            // IDs and when no side holds a value other than 0 or
                                            // -1. An offset of 0 or -1 therefore writes nothing.
                                            if ((currentCabinet.cabinetId >= 0) && (currentModule.moduleId >= 0) &&
                                                ((topValue != 0 && topValue != -1) ||
                                                (bottomValue != 0 && bottomValue != -1) ||
                                                (leftValue != 0 && leftValue != -1) ||
                                                (rightValue != 0 && rightValue != -1)))
                                            {
                                                _edgeCorrection.WriteModuleCorrection(
                                                    currentCabinet.cabinetId,
                                                    currentModule.moduleId,
                                                    topValue,
                                                    bottomValue,
                                                    leftValue,
                                                    rightValue);
                                            }
                                        }
                                        // Progress advances for each module, whether or not it was
                                        // written, so the count reaches maxModules.
                                        bw.ReportProgress(++currentModules);
                                    }
                                }
                            }

                        }),
                    maxModules,
                    null);
            }
            else
            {
                // The up-down values are read here on the UI thread, because the worker can't
                // touch WPF controls. The worker only uses these copies.
                int topEdgeValue = Convert.ToInt32(iudEdgeTop.Value);
                int rightEdgeValue = Convert.ToInt32(iudEdgeRight.Value);
                int leftEdgeValue = Convert.ToInt32(iudEdgeLeft.Value);
                int bottomEdgeValue = Convert.ToInt32(iudEdgeBottom.Value);
                ProgressBar.StartTask(this,
                    new DoWorkEventHandler(
                        (object o, DoWorkEventArgs args) =>
                        {

                            BackgroundWorker bw = o as BackgroundWorker;

                            if (bw.CancellationPending)
                            {
                                args.Cancel = true;
                                return;
                            }
                            else
                            {
                                // singleEdgeCabinetID is read when the worker runs, not when the
                                // task is started.
                                if (singleEdgeCabinetID >= 0)
                                {
                                    _edgeCorrection.WriteCabinetCorrection(singleEdgeCabinetID,
                                        topEdgeValue,
                                        bottomEdgeValue,
                                        leftEdgeValue,
                                        rightEdgeValue);
                                }
                                bw.ReportProgress(50);
                            }

                        }),
                    1,
                    null);

                // Marks the cached copy of the picked cabinet in cabinetsOriginalData with -1 on
                // every edge, after StartTask returns. When no cabinet has that ID, for example
                // -1, Find gives null and nothing changes.
                Cabinet currentCabinet = cabinetsOriginalData.Find(cab => cab.cabinetId == singleEdgeCabinetID);

                if (currentCabinet != null)
                {
                    currentCabinet.edgeBottom = -1;
                    currentCabinet.edgeLeft = -1;
                    currentCabinet.edgeRight = -1;
                    currentCabinet.edgeTop = -1;
                }
            }

        }

        /// <summary>
        /// Clears the multi selection. resetValues first restores the stored edge values. Then
        /// cabinetsConfigurationData is replaced by an empty list before CreateCabinets runs, and
        /// the offset is set back to 0.
        /// </summary>
        private void EdgeCorrectionMultiDeselect(bool resetValues)
        {
            if (resetValues)
                ResetEdgeCorrection();

            cabinetsConfigurationData = new List<Cabinet>();
            CreateCabinets();

            iudOffeset.Value = 0;

            edgeSelectionReset();

            //trik
            sdrZoom.Value = sdrZoom.Value++;

            // Together with the line above this leaves the zoom where it was. Value++ sets the
            // slider one higher and then assigns the old value back, and Value-- does the same one
            // lower, so sdrZoom_ValueChanged can run again and redraw the new cabinets. This does
            // not happen when a limit clamps the step.
            sdrZoom.Value = sdrZoom.Value--;

            ToggleApplyButton(false);
        }

        /// <summary>
        /// An emptied box is set to 0. That assignment raises this handler again at once, and the
        /// inner call handles the 0. The outer call then goes on with a value present.
        /// </summary>
        private void iudEdgeBottom_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            PendingChanges = true;
            if (!iudEdgeBottom.Value.HasValue)
            {
                iudEdgeBottom.Value = 0;
            }

            if (iudEdgeBottom.Value.HasValue)
            {
                bool isSingleMode = rBtnOptionSingle.IsChecked.Value;
                int newValue = iudEdgeBottom.Value.Value;

                // Only positive values are previewed, and none while isDragging is set. The
                // trailing zeros are passed as they stand.
                if (newValue > 0 && !isDragging)
                    _edgeCorrection.PreviewBottom(isSingleMode, newValue, 0, 0);

                // Apply is enabled only while a single cabinet is picked. The null check covers
                // calls made before that button field is assigned.
                if (btnColorCorrectionApply != null && singleEdgeCabinetID >= 0)
                    ToggleApplyButton(true);
                else if (btnColorCorrectionApply != null)
                    ToggleApplyButton(false);
            }
        }

        /// <summary>
        /// Same steps as the bottom handler, for the left side.
        /// </summary>
        private void iudEdgeLeft_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            PendingChanges = true;
            if (!iudEdgeLeft.Value.HasValue)
            {
                iudEdgeLeft.Value = 0;
            }

            if (iudEdgeLeft.Value.HasValue)
            {
                bool isSingleMode = rBtnOptionSingle.IsChecked.Value;
                int newValue = iudEdgeLeft.Value.Value;

                if (newValue > 0 && !isDragging)
                    _edgeCorrection.PreviewLeft(isSingleMode, newValue, 0, 0);

                if (btnColorCorrectionApply != null && singleEdgeCabinetID >= 0)
                    ToggleApplyButton(true);
                else if (btnColorCorrectionApply != null)
                    ToggleApplyButton(false);
            }
        }

        /// <summary>
        /// Same steps as the bottom handler, for the right side.
        /// </summary>
        private void iudEdgeRight_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            PendingChanges = true;
            if (!iudEdgeRight.Value.HasValue)
            {
                iudEdgeRight.Value = 0;
            }

            if (iudEdgeRight.Value.HasValue)
            {
                bool isSingleMode = rBtnOptionSingle.IsChecked.Value;
                int newValue = iudEdgeRight.Value.Value;

                if (newValue > 0 && !isDragging)
                    _edgeCorrection.PreviewRight(isSingleMode, newValue, 0, 0);

                if (btnColorCorrectionApply != null && singleEdgeCabinetID >= 0)
                    ToggleApplyButton(true);
                else if (btnColorCorrectionApply != null)
                    ToggleApplyButton(false);
            }
        }

        /// <summary>
        /// Same steps as the bottom handler, for the top side.
        /// </summary>
        private void iudEdgeTop_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            PendingChanges = true;
            if (!iudEdgeTop.Value.HasValue)
            {
                iudEdgeTop.Value = 0;
            }

            if (iudEdgeTop.Value.HasValue)
            {
                bool isSingleMode = rBtnOptionSingle.IsChecked.Value;
                int newValue = iudEdgeTop.Value.Value;

                if (newValue > 0 && !isDragging)
                    _edgeCorrection.PreviewTop(isSingleMode, newValue, 0, 0);

                if (btnColorCorrectionApply != null && singleEdgeCabinetID >= 0)
                    ToggleApplyButton(true);
                else if (btnColorCorrectionApply != null)
                    ToggleApplyButton(false);
            }
        }

        /// <summary>
        /// Handles the multi-mode offset. No preview is drawn here.
        /// </summary>
        private void iudOffeset_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (!iudOffeset.Value.HasValue)
            {
                iudOffeset.Value = 0;
            }

            if (iudOffeset.Value.HasValue)
            {
                bool isSingleMode = rBtnOptionSingle.IsChecked.Value;
                int newValue = iudOffeset.Value.Value;
                PendingChanges = true;
                // Apply needs at least one selected border and an offset other than 0. For
                // example, an offset of 50 with nothing selected leaves Apply off.
                if (btnColorCorrectionApply != null && dragCount.Count > 0 && newValue != 0)
                    ToggleApplyButton(true);
                else if (btnColorCorrectionApply != null)
                    ToggleApplyButton(false);
            }
        }

        /// <summary>
        /// Clamps the up-down into its Minimum and Maximum. A null Value compares false both times
        /// and stays null.
        /// </summary>
        private void NumericLimitValidation(Xceed.Wpf.Toolkit.IntegerUpDown iud)
        {
            if (iud.Value > iud.Maximum) iud.Value = iud.Maximum;
            if (iud.Value < iud.Minimum) iud.Value = iud.Minimum;
        }

        /// <summary>
        /// Runs on both check and uncheck. Checking selects, for each selected grid, the neighbor
        /// of the border on the side named by dragBorder's Tag. Unchecking unselects every selected
        /// border facing the opposite side.
        /// </summary>
        private void oppositeToggle_Checked(object sender, RoutedEventArgs e)
        {
            var currentsender = sender as CheckBox;

            if (currentsender != null)
            {
                if (currentsender.IsChecked == true)
                {
                    selectNeighbor = true;
                    // The loop goes over a copy, because selectBorder and UnselectBorder can
                    // change dragCount. Changing a List while foreach walks it throws.
                    List<string> dragCountArray = dragCount.GetRange(0, dragCount.Count);
                    foreach (string gridName in dragCountArray)
                    {
                        Grid selectedGrid = this.FindName(gridName) as Grid;
                        if (selectedGrid != null)
                        {
                            string currentDirection = dragBorder.Tag.ToString();
                            Border currentBorder = getSideBorderOnModule(currentDirection, selectedGrid);
                            Border neighbor = getNeighboringBorder(currentBorder);
                            selectBorder(neighbor);
                        }
                    }

                }
                else
                {
                    selectNeighbor = false;
                    List<string> dragCountArray = dragCount.GetRange(0, dragCount.Count);

                    foreach (string gridName in dragCountArray)
                    {
                        Grid selectedGrid = this.FindName(gridName) as Grid;
                        if (selectedGrid != null)
                        {
                            string currentDirection = dragBorder.Tag.ToString();
                            foreach (UIElement element in selectedGrid.Children)
                            {
                                if (element.GetType() == typeof(Border))
                                {
                                    Border tempBorder = element as Border;
                                    if (tempBorder.BorderBrush != unselectedBrush)
                                    {
                                        string tempDirection = tempBorder.Tag.ToString();
                                        // Only borders facing opposite to the dragged side are
                                        // removed. UnselectBorder may also drop the grid from
                                        // dragCount and reset the selection once none are left.
                                        if (tempDirection == OppositeDirection(currentDirection))
                                            UnselectBorder(tempBorder);
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Sets the step of the multi-mode offset up-down. The 50 and 200 handlers below do the
        /// same.
        /// </summary>
        private void rBtnMultiUnit100_Checked(object sender, RoutedEventArgs e)
        {
            iudOffeset.Increment = 100;
        }

        private void rBtnMultiUnit200_Checked(object sender, RoutedEventArgs e)
        {
            iudOffeset.Increment = 200;
        }

        private void rBtnMultiUnit50_Checked(object sender, RoutedEventArgs e)
        {
            iudOffeset.Increment = 50;
        }

        /// <summary>
        /// Shows the wait cursor while the panels swap and resolutionChanged runs, then puts back
        /// whatever override cursor was set before. The null checks cover Checked events raised
        /// before the panels exist.
        /// </summary>
        private void rBtnOptionMulti_Checked(object sender, RoutedEventArgs e)
        {

            Cursor currentCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            if (singleControls != null)
            {
                singleControls.Visibility = Visibility.Collapsed;
            }
            if (multiControls != null)
            {
                multiControls.Visibility = Visibility.Visible;
                // The second argument is false for multi mode, and the single-mode handler passes
                // true.
                _edgeCorrection.ShowEdge(chkShowEdgeCorrection.IsChecked.Value, false);
            }
            resolutionChanged();

            Mouse.OverrideCursor = currentCursor;
        }

        private void rBtnOptionSingle_Checked(object sender, RoutedEventArgs e)
        {
            Cursor currentCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
            if (singleControls != null)
            {
                singleControls.Visibility = Visibility.Visible;
                _edgeCorrection.ShowEdge(chkShowEdgeCorrection.IsChecked.Value, true);
            }
            if (multiControls != null)
            {
                multiControls.Visibility = Visibility.Collapsed;
            }
            resolutionChanged();

            Mouse.OverrideCursor = currentCursor;
        }

        /// <summary>
        /// All three single-mode unit buttons share setEdgeIncrement, which gets the button that
        /// was checked.
        /// </summary>
        private void rBtnUnit100_Checked(object sender, RoutedEventArgs e)
        {
            setEdgeIncrement(sender);
        }

        private void rBtnUnit200_Checked(object sender, RoutedEventArgs e)
        {
            setEdgeIncrement(sender);
        }

        private void rBtnUnit50_Checked(object sender, RoutedEventArgs e)
        {
            setEdgeIncrement(sender);
        }

        /// <summary>
        /// Shows the zoom rounded to a whole percent. Convert.ToInt32 of a double rounds halves to
        /// even, so 150.5 shows as 150%. Setting the text raises zoomValue_TextChanged, but that
        /// does nothing while the box is not focused.
        /// </summary>
        private void sdrZoom_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider s = (Slider)sender;
            zoomValue.Text = Convert.ToInt32(s.Value) + "%";
            sliderZoom(s);
            moveRectangleByMouse(new Point());
        }
        #endregion


        #region Adjusting Calibration Methods
        private void zoomValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only typing by the user is handled. The focus test stops text written by
            // sdrZoom_ValueChanged from being parsed back.
            if (zoomValue.IsFocused)
            {

                if (!string.IsNullOrWhiteSpace(zoomValue.Text))
                {

                    string textValue = zoomValue.Text.TrimEnd('%');
                    int value;
                    // Text that is not a whole number, or is too large for one, is left as typed.
                    if (int.TryParse(textValue, out value))
                    {

                        // Values under 100 leave the slider alone so that typing can go on. For
                        // example, "1" becomes "1%", then "15%", then "150%", and only then does
                        // the slider move to 150. "600" is held to 500 and shown as "500%".
                        if (value >= 100)
                        {
                            if (value > 500)
                                value = 500;
                            sdrZoom.Value = value;
                            sliderZoom(sdrZoom);
                            textValue = value.ToString();
                        }

                        zoomValue.Text = textValue + "%";
                        // The caret goes just before the "%", so the next digit lands in the
                        // number.
                        zoomValue.Select(zoomValue.Text.Length - 1, 0);
                    }

                }

            }
        }


        /// <summary>
        /// Checks each of the 24 module toggles whose module is listed by the colorimeter for the
        /// chosen cabinet, and counts them. The button content is 1-based and moduleId is 0-based,
        /// so the button showing 5 stands for module 4.
        /// </summary>
        private void iudCabinet_ValueChanged_Adjusting(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            Xceed.Wpf.Toolkit.IntegerUpDown currentIud = (Xceed.Wpf.Toolkit.IntegerUpDown)sender;

            List<Module> modulesOfCabintUpDown = colorimeter.GetModulesOfCabinetId(currentIud.Value.Value);

            int count = 0;

            for (int i = 1; i <= 24; i++)
            {
                ToggleButton btn = this.FindName("btnModuleId" + i) as ToggleButton;
                // The Unchecked handler is detached while IsChecked is set here and attached again
                // afterwards, so unchecking from code does not run the adjusting logic.
                btn.Unchecked -= new RoutedEventHandler(btnModuleId_Unchecked_Adjusting);

                int moduleId = Convert.ToInt32(btn.Content) - 1;

                btn.IsChecked = false;
                if (modulesOfCabintUpDown.Exists(m => m.moduleId == moduleId))
                {
                    btn.IsChecked = true;
                    count++;
                }
                btn.Unchecked += new RoutedEventHandler(btnModuleId_Unchecked_Adjusting);
            }

            ToggleButton btnReferenceModule = this.FindName("btnModuleId" + (colorimeter.ReferenceModule.moduleId + 1)) as ToggleButton;
            // The reference module's button is disabled only on the reference cabinet.
            btnReferenceModule.IsEnabled = (currentIud.Value.Value != colorimeter.ReferenceCabinet);


            // Detached for the same reason as the module handlers: setting IsChecked to false from
            // code must not run the select-all uncheck logic.
            chkSelectAllModule.Unchecked -= new RoutedEventHandler(chkSelectAllModule_Unchecked_Adjusting);

            if (currentIud.Value.Value != colorimeter.ReferenceCabinet)
            {
                // Cabinets other than the reference count as all-selected only when all 24 modules
                // are checked. On the reference cabinet the reference module can't be checked, so
                // 23 are enough.
                chkSelectAllModule.IsChecked = (count >= 24);
            }
            else
            {
                chkSelectAllModule.IsChecked = (count >= 23);
            }

            chkSelectAllModule.Unchecked += new RoutedEventHandler(chkSelectAllModule_Unchecked_Adjusting);

        }


        /// <summary>
        /// Makes sure the cabinet and its module 0 are in cabinetsOriginalData, then returns the
        /// cabinet. LoadModuleColor adds a missing cabinet, so this Find finds one.
        /// </summary>
        private Cabinet LoadCabinetColor(int cabinetId)
        {
            LoadModuleColor(cabinetId, 0);

            return cabinetsOriginalData.Find(cab => cab.cabinetId == cabinetId);
        }

        /// <summary>
        /// Finds or creates the cabinet and module in the cabinetsOriginalData cache. Gains are
        /// read from the device only while any of the three is -1. Once stored, later calls return
        /// the cached module without another read.
        /// </summary>
        private Module LoadModuleColor(int cabinetId, int moduleId)
        {
            Cabinet c = cabinetsOriginalData.Find(cab => cab.cabinetId == cabinetId);
            if (c == null)
            {
                c = new Cabinet();
                c.cabinetId = cabinetId;
                cabinetsOriginalData.Add(c);
            }

            Module m = c.module.Find(mod => mod.moduleId == moduleId);
            if (m == null)
            {
                m = new Module();
                m.moduleId = moduleId;
                c.module.Add(m);
            }

            if (m.gainR == -1 || m.gainG == -1 || m.gainB == -1)
            {
                ColorExpertCinemaModel.ColorCorrectionModel _cm = new ColorExpertCinemaModel.ColorCorrectionModel();

                int zeroValue = 100;

                int buffer = _cm.ReadModuleGain(c.cabinetId, m.moduleId, 0);

                // The gain comes back packed as three decimal groups, RRRGGGBBB, each offset by
                // 100. For example, 105098100 splits into r=105, g=98, b=100, which are stored as
                // gains 5, 0 and 0 (green's -2 is held to 0 below).
                int r = (int)Math.Floor((double)(buffer / 1000000));
                // Green is the middle three digits: 105098100 - 105000000 = 98100, and 98100 /
                // 1000 = 98.
                int g = (int)Math.Floor((double)((buffer - (r * 1000000)) / 1000));
                int b = (int)Math.Floor((double)(buffer - (r * 1000000) - (g * 1000)));

                // Each channel below 100 is raised to it, so each channel's gain is at least 0
                // after the offset of 100 is removed and the other channels keep their values. A
                // zero or failed reading therefore gives gains of 0,0,0 rather than negative values.
                m.gainR = Math.Max(r, zeroValue) - zeroValue;
                m.gainG = Math.Max(g, zeroValue) - zeroValue;
                m.gainB = Math.Max(b, zeroValue) - zeroValue;
            }

            return m;
        }

        /// <summary>
        /// Typing a digit, from the top row or the keypad, or Backspace into a box already at
        /// MaxLength empties it first, so the key starts a new value. Other keys are left as they
        /// are.
        /// </summary>
        private void NumberValidationKeyPress(object sender, KeyEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key == Key.Back)
            {
                if (tb.Text.Length == tb.MaxLength)
                    tb.Text = "";

                if (tb.Text.Length < 3)
                    e.Handled = false;
            }
        }

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {

            Xceed.Wpf.Toolkit.IntegerUpDown iud = sender as Xceed.Wpf.Toolkit.IntegerUpDown;

            // A "-" is accepted only into an empty up-down. A full box is cleared first so that a
            // new negative value can be typed. The plain text boxes of the colorimeter take digits
            // only.
            if (e.Text == "-" && iud != null)
            {
                //if text already has max length, delete text
                if (iud.Text.Length == iud.MaxLength)
                    iud.Text = "";

                // if just '-' char, still valid
                if (iud.Text.Length == 0)
                    e.Handled = false;
                else
                    e.Handled = true;
            }
            else
            {
                int i;
                // Other text is accepted only when it parses as an Int32, so "5" goes in while
                // "a", "." or "+" are refused.
                if (Int32.TryParse(e.Text, out i))
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }

            // Afterwards the up-down's current value is clamped into its range.
            if (iud != null)
                NumericLimitValidation(iud);


        }
        #endregion


        #region Adjusting Calibration Aux Method


        /// <summary>
        /// Returns the colorimeter controls to step 1, where the reference module is picked. Inputs
        /// are cleared and disabled, the manual-input buttons lose both sets of click handlers, and
        /// the module buttons are switched to the reference handlers. The colorimeter parameters
        /// start fresh.
        /// </summary>
        private void resetColorimeterCalibrationControls()
        {
            // Detached so that setting the cabinet to 0 does not run the adjusting handler. It is
            // not attached again here.
            iudCabinet.ValueChanged -= new RoutedPropertyChangedEventHandler<object>(iudCabinet_ValueChanged_Adjusting);

            iudCabinet.IsEnabled = true;

            iudCabinet.Value = 0;

            chkSelectAllModule.IsChecked = false;

            chkSelectAllModule.IsEnabled = false;

            btnManualInput.IsEnabled = false;

            // Removing a handler that is not attached does nothing, so both variants can be
            // removed whichever one was active.
            btnManualInput.Click -= new RoutedEventHandler(btnManualInput_Click_Adjusting);

            btnManualInput.Click -= new RoutedEventHandler(btnManualInput_Click_Reference);

            btnManualInputComplete.IsEnabled = false;

            btnManualInputComplete.Click -= new RoutedEventHandler(btnManualInputComplete_Click_Adjusting);

            btnManualInputComplete.Click -= new RoutedEventHandler(btnManualInputComplete_Click_Reference);

            txtBlueTargetLV.IsEnabled = false;

            txtGreenTargetLV.IsEnabled = false;

            txtRedTargetLV.IsEnabled = false;

            txtBlueTargetLV.Text = string.Empty;

            txtGreenTargetLV.Text = string.Empty;

            txtRedTargetLV.Text = string.Empty;

            txtBlueReferenceLV.IsEnabled = false;

            txtGreenReferenceLV.IsEnabled = false;

            txtRedReferenceLV.IsEnabled = false;

            txtBlueReferenceLV.Text = string.Empty;

            txtGreenReferenceLV.Text = string.Empty;

            txtRedReferenceLV.Text = string.Empty;

            ToggleApplyButton(false);


            for (int i = 1; i <= 24; i++)
            {
                ToggleButton btn = this.FindName("btnModuleId" + i) as ToggleButton;
                btn.IsEnabled = true;
                // The unchecking happens before the handlers are swapped, so a checked button's
                // previous Unchecked handler still runs here.
                btn.IsChecked = false;
                btn.Checked -= new RoutedEventHandler(btnModuleId_Checked_Adjusting);
                btn.Checked -= new RoutedEventHandler(btnModuleId_Checked_Reference);
                // The reference handler is removed before it is added, so repeated resets don't
                // attach it a second time.
                btn.Checked += new RoutedEventHandler(btnModuleId_Checked_Reference);

                btn.Unchecked -= new RoutedEventHandler(btnModuleId_Unchecked_Adjusting);
                btn.Unchecked -= new RoutedEventHandler(btnModuleId_Unchecked_Reference);
                btn.Unchecked += new RoutedEventHandler(btnModuleId_Unchecked_Reference);
            }

            tbColorimeterHelper.Text = "Select a module from the menu below to be the reference for calibration, and measure the current value.";
            lblColorimeterStep.Content = "1";

            // Replaces the shared colorimeter state read by the adjusting handlers, dropping the
            // earlier reference cabinet and module.
            colorimeter = new Models.ColorimeterParam();

        }
        #endregion


    }
}
