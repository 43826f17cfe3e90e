/*
 * Lets the main window select LED cabinets and modules for color correction and edge correction,
 * using cabinet toggle buttons and clickable module-edge borders. Cabinet buttons are found by
 * walking a fixed nesting of Grid, Grid, Canvas and ToggleButton under exampleGrid or edgeGrid,
 * and the selected cabinet IDs come from each checked button's numeric Content. The two
 * correction-mode radio handlers switch between cabinet mode and module mode by enabling one set
 * of controls and disabling the other, and they reset the cabinet buttons. Edge selection runs
 * through the border mouse handlers, which share dragCount, dragBorder, dragSelection,
 * dragDirection, startedBySelecting and previousHover. ClickBorderHandler compares a clicked
 * border with the origin border and with the first and last selected modules, and extends the
 * selection only when one of its position rules yields a non-negative circuit id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;

namespace ColorExpertCinema
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Returns the cabinet toggle buttons under exampleGrid, in child order, by walking four
        /// levels: outer Grid, column Grid, cabinet Canvas, then the Canvas children. Each level
        /// uses an exact GetType() comparison rather than "is", so derived types such as a CheckBox
        /// or RadioButton (both ToggleButton subclasses) are skipped, and so is any other element
        /// at the wrong level.
        /// </summary>
        private List<System.Windows.Controls.Primitives.ToggleButton> findAllCabinets()
        {
            List<System.Windows.Controls.Primitives.ToggleButton> toggleButtons = new List<System.Windows.Controls.Primitives.ToggleButton>();

            // If exampleGrid has not been assigned yet, callers get an empty list and their loops
            // simply do nothing.
            if (exampleGrid == null)
                return toggleButtons;

            foreach (var gridObject in exampleGrid.Children)
            {
                if (gridObject.GetType() == typeof(Grid))
                {
                    Grid grid = gridObject as Grid;
                    foreach (var colObject in grid.Children)
                    {
                        if (colObject.GetType() == typeof(Grid))
                        {
                            Grid gridCol = colObject as Grid;
                            foreach (var cabinetObject in gridCol.Children)
                            {
                                if (cabinetObject.GetType() == typeof(Canvas))
                                {
                                    Canvas cabinet = cabinetObject as Canvas;
                                    
                                    foreach(var elementObject in cabinet.Children)
                                    {
                                        // Only elements whose runtime type is exactly ToggleButton
                                        // are collected. Labels or shapes drawn on the cabinet
                                        // canvas are ignored.
                                        if (elementObject.GetType() == typeof(ToggleButton))
                                        {
                                            ToggleButton toggleButton = (ToggleButton)elementObject;
                                            toggleButtons.Add(toggleButton);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return toggleButtons;
        }

        /// <summary>
        /// Same four-level walk as findAllCabinets, but over edgeGrid, for the edge-correction
        /// layout. Unlike the color version, it has no null guard on edgeGrid.
        /// </summary>
        private List<System.Windows.Controls.Primitives.ToggleButton> findAllCabinetsEdge()
        {
            List<System.Windows.Controls.Primitives.ToggleButton> toggleButtons = new List<System.Windows.Controls.Primitives.ToggleButton>();
            foreach (var gridObject in edgeGrid.Children)
            {
                if (gridObject.GetType() == typeof(Grid))
                {
                    Grid grid = gridObject as Grid;
                    foreach (var colObject in grid.Children)
                    {
                        if (colObject.GetType() == typeof(Grid))
                        {
                            Grid gridCol = colObject as Grid;
                            foreach (var cabinetObject in gridCol.Children)
                            {
                                if (cabinetObject.GetType() == typeof(Canvas))
                                {
                                    Canvas cabinet = cabinetObject as Canvas;
                                    
                                    foreach(var elementObject in cabinet.Children)
                                    {
                                        // Every child of a cabinet Canvas here is cast directly.
                                        // This expects each edge cabinet canvas to hold only
                                        // ToggleButtons; any other element makes the cast throw.
                                        ToggleButton toggleButton = (ToggleButton)elementObject;
                                        toggleButtons.Add(toggleButton);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return toggleButtons;
        }

        /// <summary>
        /// Collects the IDs of the checked cabinet buttons under exampleGrid, using the same walk
        /// as findAllCabinets. The list follows visual-tree order, not numeric order.
        /// </summary>
        private List<int> GetSelectedColorCabinets()
        {
            List<int> selectedCabinets = new List<int>();

            foreach(var gridObject in exampleGrid.Children)
            {
                if (gridObject.GetType() == typeof(Grid))
                {
                    Grid grid = gridObject as Grid;
                    foreach (var colObject in grid.Children)
                    {
                        if (colObject.GetType() == typeof(Grid))
                        {
                            Grid gridCol = colObject as Grid;
                            foreach (var cabinetObject in gridCol.Children)
                            {
                                if (cabinetObject.GetType() == typeof(Canvas))
                                {
                                    Canvas cabinet = cabinetObject as Canvas;
                                    foreach(var toggleObject in cabinet.Children)
                                    {
                                        if (toggleObject.GetType() == typeof(ToggleButton))
                                        {
                                            ToggleButton toggleButton = (ToggleButton)toggleObject;
                                            // IsChecked is a nullable bool, and .Value assumes the
                                            // button is never in the indeterminate state.
                                            if (toggleButton.IsChecked.Value)
                                            {
                                                // The cabinet ID is the button's Content parsed as
                                                // an integer. Content must be a string of digits: a
                                                // non-string Content fails the cast, and non-numeric
                                                // text makes Int32.Parse throw.
                                                selectedCabinets.Add(Int32.Parse((string)toggleButton.Content));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return selectedCabinets;
        }

        /// <summary>
        /// Copies a cabinet ID from the current color selection into iudCabinetId, so module mode
        /// targets a cabinet the user already picked.
        /// </summary>
        private void MultipleCabinetSelected()
        {
            List<int> selectedCabinets = GetSelectedColorCabinets();

            // The ID box is enabled even when nothing is selected. In that case its previous value
            // stays as it was.
            iudCabinetId.IsEnabled = true;

            // With one or more cabinets checked, the first ID in tree order is shown. For example,
            // with cabinets 7 and 3 checked in that order, the box shows 7.
            switch (selectedCabinets.Count)
            {
                case 0: break;
                case 1:
                    iudCabinetId.Value = selectedCabinets[0];
                    break;
                default:
                    iudCabinetId.Value = selectedCabinets[0];
                    break;
            }
        }

        /// <summary>
        /// Switches color correction to cabinet mode: enables cabinet select/deselect, disables the
        /// module controls, and clears and enables every cabinet button so no earlier choice is
        /// carried over.
        /// </summary>
        private void rBtnCorrectionCabinet_Checked(object sender, RoutedEventArgs e)
        {
            ToggleColorCorrectionModuleButtons(false);
            ToggleColorCorrectionCabinetButtons(true);

            // Unchecking here raises each button's Unchecked handler. Once the last one is
            // cleared, btnCabinet_Color_Unchecked sees no selection and disables the apply button
            // and the correction controls.
            List<ToggleButton> toggleButtons = findAllCabinets();
            foreach (var toggleButton in toggleButtons)
            {
                toggleButton.IsChecked = false;
                toggleButton.IsEnabled = true;
            }

            // Module buttons are looked up by name, btnModule1 to btnModule24. A missing name is
            // skipped, because this handler can run before every named element exists.
            for(int i = 1; i <= 24; i++)
            {
                ToggleButton toggleButton = this.FindName("btnModule" + i) as ToggleButton;
                if (toggleButton != null)
                    toggleButton.IsEnabled = false;
            }

            // The null test covers the case where this Checked event fires while the window is
            // still being built and the apply button field is not assigned yet.
            if (btnColorCorrectionApply != null)
            {
                ToggleApplyButton(false);
            }

            // Correction inputs stay disabled until a cabinet is checked again.
            // btnCabinet_Color_Click enables them at that point.
            disableCC_Controls();
        }

        /// <summary>
        /// Switches color correction to module mode. The order of calls matters:
        /// MultipleCabinetSelected reads the cabinet selection before the loop further down
        /// unchecks every cabinet button, so the first selected cabinet's ID reaches iudCabinetId.
        /// </summary>
        private void rBtnCorrectionModule_Checked(object sender, RoutedEventArgs e)
        {
            ToggleColorCorrectionModuleButtons(true);
            ToggleColorCorrectionCabinetButtons(false);
            MultipleCabinetSelected();
            IsColorCalibrationApplyEnabled();

            // Counts checked module buttons among btnModule1 to btnModule24 and enables each one.
            // This loop does not check for null, so all 24 names must resolve here.
            int selectedCount = 0;
            for(int i = 1; i <= 24; i++)
            {
                ToggleButton toggleButton = this.FindName("btnModule" + i) as ToggleButton;
                toggleButton.IsEnabled = true;
                if (toggleButton.IsChecked.Value)
                    selectedCount++;
            }

            // In module mode, cabinet buttons are cleared and locked, so the only way to choose a
            // cabinet is through iudCabinetId.
            List<ToggleButton> toggleButtons = findAllCabinets();
            foreach (var toggleButton in toggleButtons)
            {
                toggleButton.IsChecked = false;
                toggleButton.IsEnabled = false;
            }

            ToggleApplyButton(false);

            // Correction inputs are enabled only if at least one module was already checked when
            // the mode changed. With zero modules they stay disabled.
            if (selectedCount > 0)
                enableCC_Controls();
            else
                disableCC_Controls();
        }

        /// <summary>
        /// Enables or disables the cabinet-mode select and deselect buttons. Each field is
        /// null-checked, so this can run before the controls are assigned.
        /// </summary>
        private void ToggleColorCorrectionCabinetButtons(bool enabled)
        {
            if (btnColorCorrectionDeselect != null)
                btnColorCorrectionDeselect.IsEnabled = enabled;

            if (btnColorCorrectionSelect != null)
                btnColorCorrectionSelect.IsEnabled = enabled;
        }

        /// <summary>
        /// Enables or disables the module-mode controls, including the cabinet ID box. The null
        /// checks let it run before every field is assigned.
        /// </summary>
        private void ToggleColorCorrectionModuleButtons(bool enable)
        {
            if (chkSelectAllModuleID != null)
                chkSelectAllModuleID.IsEnabled = enable;
            if (btnColorModuleDeselect != null)
                btnColorModuleDeselect.IsEnabled = enable;
            if (btnColorModuleSelect != null)
                btnColorModuleSelect.IsEnabled = enable;
            if (iudCabinetId != null)
                iudCabinetId.IsEnabled = enable;
        }

        /// <summary>
        /// Returns true when selectedBorder lies outside the span of the current edge selection,
        /// past its first or last module. It returns false when no drag is in progress (dragCount
        /// is empty or dragBorder is null). BorderMouseDown uses it to refuse moving the drag
        /// anchor to such a border.
        /// </summary>
        private bool beyondFirstOrLast(Border selectedBorder)
        {
            if (dragCount.Count >= 1 && dragBorder != null)
            {
                // The drag border's Tag holds its side letter from createBorder. T or B marks a
                // vertical drag and L or R a horizontal one; any other tag leaves both flags
                // false, and the function then returns false.
                string dragTag = dragBorder.Tag.ToString();
                bool isVertical = dragTag == "T" || dragTag == "B"; ;
                bool isHorizontal = dragTag == "L" || dragTag == "R";

                // A border's parent is a module Grid and that Grid's parent is a cabinet Grid.
                // Both Tags must hold List<int>: module index 0 is read as top, 1 as left and 2 as
                // right, and cabinet index 0 as left, 5 as top and 6 as bottom.
                Grid selectedModuleGrid = selectedBorder.Parent as Grid;
                Grid selectedCabGrid = selectedModuleGrid.Parent as Grid;

                int selectedModuleTop = (selectedModuleGrid.Tag as List<int>)[0];
                int selectedModuleLeft = (selectedModuleGrid.Tag as List<int>)[1];
                int selectedModuleRight = (selectedModuleGrid.Tag as List<int>)[2];

                int selectedCabTop = (selectedCabGrid.Tag as List<int>)[5];
                int selectedCabBottom = (selectedCabGrid.Tag as List<int>)[6];
                int selectedCabLeft = (selectedCabGrid.Tag as List<int>)[0];

                // The module returned by getFirstModule is called "mid" in this method. Its
                // position and its cabinet's position give the start of the current selection.
                Grid midModuleGrid = getFirstModule();
                Grid firstCabGrid = midModuleGrid.Parent as Grid;

                int midModuleTop = (midModuleGrid.Tag as List<int>)[0];
                int midModuleLeft = (midModuleGrid.Tag as List<int>)[1];
                int midModuleRight = (midModuleGrid.Tag as List<int>)[2];

                int midCabTop = (firstCabGrid.Tag as List<int>)[5];
                int midCabBottom = (firstCabGrid.Tag as List<int>)[6];
                int midCabLeft = (firstCabGrid.Tag as List<int>)[0];

                Grid lastModuleGrid = getLastModule();
                Grid lastCabGrid = lastModuleGrid.Parent as Grid;

                int lastModuleTop = (lastModuleGrid.Tag as List<int>)[0];
                int lastModuleLeft = (lastModuleGrid.Tag as List<int>)[1];
                int lastModuleRight = (lastModuleGrid.Tag as List<int>)[2];

                int lastCabTop = (lastCabGrid.Tag as List<int>)[5];
                int lastCabBottom = (lastCabGrid.Tag as List<int>)[6];
                int lastCabLeft = (lastCabGrid.Tag as List<int>)[0];

                // The border is beyond the first module when both are in cabinets with the same
                // left value and the border's module is more than one step before it. For example,
                // with the first module at top 2, a vertical drag on module top 0 gives 0 < 1,
                // which is true.
                bool firstCabFirstMod = selectedCabLeft == midCabLeft &&
                    (isVertical && selectedModuleTop < midModuleTop - 1 ||
                     isHorizontal && selectedModuleLeft < midModuleLeft - 1);

                // Mirror of the rule above for the end of the selection. For example, with the
                // last module at left 2, a horizontal drag on module left 4 gives 4 > 3, which is
                // true.
                bool lastCabLastMod = selectedCabLeft == lastCabLeft &&
                    (isVertical && selectedModuleTop > lastModuleTop + 1 ||
                     isHorizontal && selectedModuleLeft > lastModuleLeft + 1);

                // Checks a border in the cabinet just before the first module's cabinet: cabinet
                // top one less for vertical drags, cabinet bottom one less for horizontal drags.
                // Which module positions there count as beyond depends on whether the first module
                // sits at 0 or further in. The comparison values are 3 for rows and 5 for columns.
                bool firstCabBeyondMods = isVertical && selectedCabTop == midCabTop - 1 &&
                    (   
                        midModuleTop == 0 && selectedModuleTop < 3 ||
                        midModuleTop > 0 && !(selectedModuleTop > 3)
                    ) ||
                    isHorizontal && selectedCabBottom == midCabBottom - 1 &&
                    (
                        midModuleLeft == 0 && selectedModuleLeft < 5 ||
                        midModuleLeft > 0 && !(selectedModuleLeft > 5)
                    );

                // Mirror rule for the cabinet just after the last module's cabinet. When the last
                // module is not at 3 or 5, the test !(selected < 0) is true for any non-negative
                // index, so every module in that next cabinet counts as beyond.
                bool lastCabBeyondMods = isVertical && selectedCabTop == lastCabTop + 1 &&
                    (
                        lastModuleTop == 3 && selectedModuleTop > 0 ||
                        lastModuleTop < 3 && !(selectedModuleTop < 0)
                    ) ||
                    isHorizontal && selectedCabBottom == lastCabBottom + 1 &&
                    (
                        lastModuleLeft == 5 && selectedModuleLeft > 0 ||
                        lastModuleLeft < 5 && !(selectedModuleLeft < 0)
                    );

                if (firstCabFirstMod || firstCabBeyondMods || lastCabLastMod || lastCabBeyondMods)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Hover feedback: an unselected border takes the highlight brush. While the left button is
        /// held, the brush is left alone. Brushes are compared by reference, so only the exact
        /// unselectedBrush instance counts as unselected.
        /// </summary>
        private void BorderEnter(object sender, MouseEventArgs e)
        {
            if (sender.GetType() == typeof(System.Windows.Controls.Border))
            {
                Border hoveredBorder = (Border)sender;
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                }
                else if (hoveredBorder.BorderBrush == unselectedBrush)
                    hoveredBorder.BorderBrush = highlightBrush;
            }
        }

        /// <summary>
        /// Undoes the hover highlight. Borders with any other brush, such as a selected one, keep
        /// it.
        /// </summary>
        private void BorderLeave(object sender, MouseEventArgs e)
        {
            if (sender.GetType() == typeof(System.Windows.Controls.Border))
            {
                Border hoveredBorder = (Border)sender;
                if (hoveredBorder.BorderBrush == highlightBrush)
                    hoveredBorder.BorderBrush = unselectedBrush;
                // Leaving a border with the button released ends any drag tracked in
                // currentlyDragging.
                if (e.LeftButton != MouseButtonState.Pressed)
                    currentlyDragging = false;
            }
        }

        /// <summary>
        /// Starts or continues edge selection on a click. When no drag exists (dragCount is empty
        /// and dragSelection is null), the clicked border begins a new selection. When a drag
        /// exists and dragBorder is set, the click is passed to ClickBorderHandler. Other state
        /// combinations do nothing.
        /// </summary>
        private void BorderMouseDown(object sender, MouseEventArgs e)
        {
            Border hoveredBorder = (Border)sender;
            // Clearing previousHover makes the next hover step begin fresh instead of continuing
            // from a border seen before this click.
            previousHover = null;
            if (dragCount.Count == 0 && dragSelection == null)
            {
                StartEdgeSelection(hoveredBorder);
                // This brush test runs after StartEdgeSelection, so it sees the border as
                // StartEdgeSelection left it. A border still showing highlight or unselected gives
                // startedBySelecting false; any other brush gives true.
                if (hoveredBorder.BorderBrush == highlightBrush || hoveredBorder.BorderBrush == unselectedBrush)
                    startedBySelecting = false;
                else
                    startedBySelecting = true;
            }
            else if (dragCount.Count > 0 && dragBorder != null)
            {
                string border_tag = dragBorder.Tag.ToString();
                string hov_border_tag = hoveredBorder.Tag.ToString();
                // The anchor moves to the clicked border only when it is inside the selection span
                // and sits on the same side as the current anchor or the opposite side. For
                // example, a T anchor accepts T or B and rejects L.
                if (!beyondFirstOrLast(hoveredBorder) && (border_tag == hov_border_tag || border_tag == OppositeDirection(hov_border_tag)))
                {
                    // Resetting dragDirection makes the next drag work out its direction again
                    // from the new anchor.
                    dragBorder = hoveredBorder;
                    dragDirection = null;
                    if (hoveredBorder.BorderBrush == highlightBrush || hoveredBorder.BorderBrush == unselectedBrush)
                    {
                        dragSelection = true;
                        startedBySelecting = true;
                    }
                    else
                    {
                        dragSelection = false;
                        startedBySelecting = false;
                    }
                }
                // Runs for every click while a drag exists, even when the anchor did not move.
                // ClickBorderHandler reads dragBorder, so when the anchor did move, the new border
                // is both origin and target.
                ClickBorderHandler(hoveredBorder);
            }
        }

        /// <summary>
        /// Toggles the target border, along with its neighbor when selectNeighbor is true, then
        /// records it as previousBorder for the next step.
        /// </summary>
        private void BorderToggleHandler(Border targetBorder)
        {
            if (selectNeighbor == true)
                ToggleBorderAndNeighbor(targetBorder);
            else
                ToggleBorder(targetBorder);
            previousBorder = targetBorder;
        }

        /// <summary>
        /// When a cabinet is checked, shows its stored gains in the R, G and B boxes. This happens
        /// only when the apply button is disabled and at most one cabinet is checked. With pending
        /// changes or a multi-selection, the boxes keep their current text.
        /// </summary>
        private void btnCabinet_Color_Checked(object sender, RoutedEventArgs e)
        {
            // Saves the previous override cursor so the wait cursor can be swapped back afterwards
            // instead of being cleared.
            Cursor currentCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;

            ToggleButton toggleButton = (ToggleButton)sender;
            int cabinetId = Int32.Parse(toggleButton.Content.ToString());
            
            // By the time Checked fires, this button is already checked, so a count of at most 1
            // means it is the only one.
            if (btnColorCorrectionApply.IsEnabled == false && GetSelectedColorCabinets().Count <= 1)
            {
                // Module index 0 of the cabinet supplies the gains shown for the whole cabinet.
                Module module = LoadModuleColor(cabinetId, 0);
                // isDragging is held true while the three gain boxes are written and set back to
                // false right after.
                isDragging = true;
                txtRgain.Text = module.gainR.ToString();
                txtGgain.Text = module.gainG.ToString();
                txtBgain.Text = module.gainB.ToString();
                isDragging = false;
            }

            Mouse.OverrideCursor = currentCursor;
        }

        /// <summary>
        /// On a click that leaves the button checked, this always reloads the gains, whatever the
        /// apply state, and then enables the correction inputs. On a click that unchecks it, only
        /// the background is restored.
        /// </summary>
        private void btnCabinet_Color_Click(object sender, RoutedEventArgs e)
        {
            ToggleButton toggleButton = (ToggleButton)sender;
            if (toggleButton.IsChecked.Value)
            {
                Cursor currentCursor = Mouse.OverrideCursor;
                Mouse.OverrideCursor = Cursors.Wait;

                int cabinetId = Int32.Parse(toggleButton.Content.ToString());
                Module module = LoadModuleColor(cabinetId, 0);
                isDragging = true;
                txtRgain.Text = module.gainR.ToString();
                txtGgain.Text = module.gainG.ToString();
                txtBgain.Text = module.gainB.ToString();
                isDragging = false;

                Mouse.OverrideCursor = currentCursor;
                enableCC_Controls();
            }
            else
            {
                toggleButton.Background = OriginalToggleBackground;
            }
        }

        /// <summary>
        /// When the last cabinet is unchecked, disables the apply button and the correction inputs.
        /// While other cabinets remain checked, nothing changes.
        /// </summary>
        private void btnCabinet_Color_Unchecked(object sender, RoutedEventArgs e)
        {
            List<int> selectedIds = GetSelectedColorCabinets();

            if (selectedIds.Count <= 0)
            {
                ToggleApplyButton(false);
                disableCC_Controls();
            }
        }

        /// <summary>
        /// Shows the four stored edge values of the checked edge cabinet. Values are cached per
        /// cabinet in cabinetsOriginalData, and a cabinet is added on first use.
        /// </summary>
        private void btnCabinet_Edge_Checked(object sender, RoutedEventArgs e)
        {
            Cursor currentCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;

            ColorExpertCinemaModel.EdgeCorrectionModel edgeCorrectionModel = new ColorExpertCinemaModel.EdgeCorrectionModel();
            ToggleButton toggleButton = (ToggleButton)sender;
            int cabinetId = Int32.Parse(toggleButton.Content.ToString());
            // Find returns null when no entry has this ID. A new Cabinet is then created and
            // added, and it is expected to start with -1 edges so the read below runs.
            Cabinet cabinet = cabinetsOriginalData.Find((cab) => cab.cabinetId == cabinetId);
            if (cabinet == null)
            {
                cabinet = new Cabinet();
                cabinet.cabinetId = cabinetId;
                cabinetsOriginalData.Add(cabinet);
            }
            // -1 marks an unread edge. If any one is -1, all four are read again. The side codes
            // passed are 0 for top, 1 for bottom, 2 for left and 3 for right.
            if (cabinet.edgeTop == -1 || cabinet.edgeLeft == -1 || cabinet.edgeRight == -1 || cabinet.edgeBottom == -1)
            {
                cabinet.edgeTop = edgeCorrectionModel.ReadCabinetEdge(cabinetId, 0);
                cabinet.edgeLeft = edgeCorrectionModel.ReadCabinetEdge(cabinetId, 2);
                cabinet.edgeRight = edgeCorrectionModel.ReadCabinetEdge(cabinetId, 3);
                cabinet.edgeBottom = edgeCorrectionModel.ReadCabinetEdge(cabinetId, 1);
            }
            // The displayed text comes from the cache. On later checks of the same cabinet,
            // nothing is read from the device.
            iudEdgeTop.Text = cabinet.edgeTop.ToString();
            iudEdgeLeft.Text = cabinet.edgeLeft.ToString();
            iudEdgeRight.Text = cabinet.edgeRight.ToString();
            iudEdgeBottom.Text = cabinet.edgeBottom.ToString();

            Mouse.OverrideCursor = currentCursor;
        }

        /// <summary>
        /// After a module is unchecked, restores the original edge brush on every unchecked module
        /// button and disables apply when none is checked. The loop expects all 24 btnModule names
        /// to exist, because it casts without a null check.
        /// </summary>
        private void btnModule_Color_Unchecked(object sender, RoutedEventArgs e)
        {
            List<int> allSelected = new List<int>();
            for (int i = 1; i <= 24; i++)
            {
                ToggleButton toggleButton = (ToggleButton)this.FindName("btnModule" + i.ToString());
                if (toggleButton.IsChecked.Value)
                {
                    // Collects zero-based module indices (Content minus 1), though only the count
                    // is used here.
                    allSelected.Add(Int32.Parse(toggleButton.Content.ToString()) - 1);
                    continue;
                }
                else
                {
                    toggleButton.BorderBrush = OriginalToggleEdge;
                }
            }

            if (allSelected.Count <= 0)
            {
                ToggleApplyButton(false);
            }
        }

        /// <summary>
        /// Decides whether a click on hoveredBorder may extend the edge selection. It uses the
        /// click's side, the origin side from dragBorder, and the positions of the hovered module,
        /// the first selected module and the last selected module. Each matching rule sets a
        /// distinct circuitId, and selection starts only when some rule matched. getFirstModule,
        /// getLastModule and getSelectedBorderOnModule must return non-null results.
        /// </summary>
        private void ClickBorderHandler(Border hoveredBorder)
        {
            string originalTag = dragBorder.Tag.ToString();
            string tag = hoveredBorder.Tag.ToString();
            
            // hovered
            Grid hoveredModule = hoveredBorder.Parent as Grid;
            // Module Tag lists are read as [top, left, right]. The cabinet lists are kept whole
            // because the rules below also read their indices 0 to 4.
            Grid hoveredCabinet = hoveredModule.Parent as Grid;
            int hoveredModuleTop = ((List<int>)hoveredModule.Tag)[0];
            int hoveredModuleLeft = ((List<int>)hoveredModule.Tag)[1];
            int hoveredModuleRight = ((List<int>)hoveredModule.Tag)[2];
            List<int> hoveredCabinetDims = hoveredCabinet.Tag as List<int>;
            int hoveredCabTop = hoveredCabinetDims[5];
            int hoveredCabBottom = hoveredCabinetDims[6];

            // origin
            Grid originModule = dragBorder.Parent as Grid;
            Grid originCabinet = originModule.Parent as Grid;
            int originModuleTop = ((List<int>)originModule.Tag)[0];
            int originModuleLeft = ((List<int>)originModule.Tag)[1];
            int originModuleRight = ((List<int>)originModule.Tag)[2];
            List<int> originCabinetDims = originCabinet.Tag as List<int>;
            int originCabTop = originCabinetDims[5];
            int originCabBottom = originCabinetDims[6];

            // first module
            Grid firstModule = getFirstModule();
            // The first and last modules each contribute the side letter of their selected border.
            // Rules compare the clicked side with that letter, or with its opposite from
            // OppositeDirection.
            Grid firstCabinet = firstModule.Parent as Grid;
            Border firstModuleBorder = getSelectedBorderOnModule(firstModule);
            string firstModuleBorderTag = firstModuleBorder.Tag.ToString();

            int firstModuleTop = ((List<int>)firstModule.Tag)[0];
            int firstModuleLeft = ((List<int>)firstModule.Tag)[1];
            int firstModuleRight = ((List<int>)firstModule.Tag)[2];
            List<int> firstCabinetDims = firstCabinet.Tag as List<int>;

            // last module
            Grid lastModule = getLastModule();
            Grid lastCabinet = lastModule.Parent as Grid;
            Border lastModuleBorder = getSelectedBorderOnModule(lastModule);
            string lastModuleBorderTag = lastModuleBorder.Tag.ToString();

            int lastModuleTop = ((List<int>)lastModule.Tag)[0];
            int lastModuleLeft = ((List<int>)lastModule.Tag)[1];
            int lastModuleRight = ((List<int>)lastModule.Tag)[2];
            List<int> lastCabinetDims = lastCabinet.Tag as List<int>;

            // The label that shows the matched rule id is visible only when DeviceMonitor.isDebug
            // is set.
            edgeCorrectionDebugLBL.Visibility = DeviceMonitor.isDebug ? Visibility.Visible : Visibility.Hidden;
            
            // -1 means no rule matched. It stays -1 unless a branch below assigns a value.
            double circuitId = -1;

            // moving vertical pieces
            if (originalTag == "T" || originalTag == "B")
            {
                // Vertical drag, clicked on a T side. Rules are checked against the last module
                // first, then against the first module. The second if is separate from the first
                // chain, so a match against the first module replaces an id already set from the
                // last module.
                if (tag == "T")
                {
                    // sameModule checks the first module's cabinet at or above the first module's
                    // row; diffModule checks the last module's cabinet at or below the last
                    // module's row. Cabinets are matched by Name.
                    bool sameModule = hoveredCabinet.Name == firstCabinet.Name && hoveredModuleTop <= firstModuleTop;
                    bool diffModule = hoveredCabinet.Name == lastCabinet.Name && hoveredModuleTop >= lastModuleTop;

                    // These flags compare the hovered cabinet's index 0 with index 4 of the first
                    // or last cabinet, and they also need that module's selected side to be B.
                    bool lastModuleInSecondPiece = hoveredCabinetDims[0] == lastCabinetDims[4] && lastModuleBorderTag == "B";
                    bool lastModuleInFirstPiece = hoveredCabinetDims[0] == firstCabinetDims[4] && firstModuleBorderTag == "B";

                    // These flags test for a cabinet directly below the last cabinet or directly
                    // above the first one, using cabinet indices 5 and 6. The Module14 and Module1
                    // variants also need the cabinet index 6 to differ by one and require fixed
                    // module positions.
                    bool goingDown = hoveredCabTop == lastCabinetDims[5] + 1 && hoveredCabBottom == lastCabinetDims[6] && lastModuleTop == 3;
                    bool goingUp = hoveredCabTop == firstCabinetDims[5] - 1 && hoveredCabBottom == firstCabinetDims[6] && firstModuleTop == 0;
                    bool goingDownModule14 = hoveredCabTop == lastCabinetDims[5] + 1 && hoveredCabBottom == lastCabinetDims[6] + 1 && lastModuleTop == 3 && lastModuleLeft == 5 && lastModuleBorderTag == "B";
                    bool goingUpModule1InFirstPiece = hoveredCabTop == firstCabinetDims[5] - 1 && hoveredCabBottom == firstCabinetDims[6] + 1 && firstModuleTop == 0 && firstModuleLeft == 5 && firstModuleBorderTag == "B";

                    // Worked example: the last module is at top 1, left 2, selected side T. A
                    // click on T of the module at top 2, left 2 in the same cabinet passes
                    // diffModule (2 >= 1) and the third test (top is last plus 1, left is equal,
                    // same side), which gives 100.2.
                    if (diffModule)
                    {
                        if (hoveredModuleTop == lastModuleTop && hoveredModuleLeft == lastModuleLeft && tag == lastModuleBorderTag)
                            circuitId = 100;
                        else if (hoveredModuleTop == lastModuleTop && hoveredModuleLeft == lastModuleLeft + 1 && tag == OppositeDirection(lastModuleBorderTag))
                            circuitId = 100.1;
                        else if (hoveredModuleTop == lastModuleTop + 1 && hoveredModuleLeft == lastModuleLeft && tag == lastModuleBorderTag)
                            circuitId = 100.2;
                        else if (hoveredModuleTop == lastModuleTop + 1 && hoveredModuleLeft == lastModuleLeft + 1 && tag == OppositeDirection(lastModuleBorderTag))
                            circuitId = 100.3;
                    }
                    else if (lastModuleInSecondPiece)
                    {
                        // In the neighbouring cabinet, a click on the opposite side of column 0,
                        // in the last module's row or the row below, continues the selection.
                        if (hoveredModuleTop == lastModuleTop && hoveredModuleLeft == 0 && tag == OppositeDirection(lastModuleBorderTag))
                            circuitId = 101;
                        else if (hoveredModuleTop == lastModuleTop + 1 && hoveredModuleLeft == 0 && tag == OppositeDirection(lastModuleBorderTag))
                            circuitId = 101.1;
                    }

                    // Same four offsets as the diffModule block, measured upward from the first
                    // module: the same row or the row above, the same column or the next one.
                    if (sameModule)
                    {
                        if (hoveredModuleTop == firstModuleTop && hoveredModuleLeft == firstModuleLeft && tag == firstModuleBorderTag)
                            circuitId = 102;
                        else if (hoveredModuleTop == firstModuleTop && hoveredModuleLeft == firstModuleLeft + 1 && tag == OppositeDirection(firstModuleBorderTag))
                            circuitId = 102.1;
                        else if (hoveredModuleTop == firstModuleTop - 1 && hoveredModuleLeft == firstModuleLeft && tag == firstModuleBorderTag)
                            circuitId = 102.2;
                        else if (hoveredModuleTop == firstModuleTop - 1 && hoveredModuleLeft == firstModuleLeft + 1 && tag == OppositeDirection(firstModuleBorderTag))
                            circuitId = 102.3;
                    }
                    else if (lastModuleInFirstPiece)
                    {
                        if (hoveredModuleTop == firstModuleTop && hoveredModuleLeft == 0 && firstModuleLeft == 5 && tag == OppositeDirection(firstModuleBorderTag))
                            circuitId = 103;
                        else if (hoveredModuleTop == firstModuleTop - 1 && hoveredModuleLeft == 0 && firstModuleLeft == 5 && tag == OppositeDirection(firstModuleBorderTag))
                            circuitId = 103.1;
                    }
                    else if (goingDown)
                    {
                        // Crossing into the cabinet below: this applies only when the last module
                        // is at row 3, and accepts row 0 in the same column with the same side, or
                        // the next column with the opposite side.
                        if (hoveredModuleTop == 0 && hoveredModuleLeft == lastModuleLeft && tag == lastModuleBorderTag)
                            circuitId = 104;
                        else if (hoveredModuleTop == 0 && hoveredModuleLeft == lastModuleLeft + 1 && tag == OppositeDirection(lastModuleBorderTag))
                            circuitId = 104.1;
                    }
                    else if (goingDownModule14)
                    {
                        // Module14 variant: any side of the module at row 0, column 0 matches,
                        // because this test does not check the tag.
                        if (hoveredModuleTop == 0 && hoveredModuleLeft == 0)
                            circuitId = 105;
                    }
                    else if (goingUp)
                    {
                        // Crossing into the cabinet above from a first module at row 0: row 3 of
                        // that cabinet, in the same column or the next, matches.
                        if (hoveredModuleTop == 3 && hoveredModuleLeft == firstModuleLeft && tag == firstModuleBorderTag)
                            circuitId = 106;
                        else if (hoveredModuleTop == 3 && hoveredModuleLeft == firstModuleLeft + 1 && tag == OppositeDirection(firstModuleBorderTag))
                            circuitId = 106.1;
                    }
                    else if (goingUpModule1InFirstPiece)
                    {
                        if (hoveredModuleTop == 3 && hoveredModuleLeft == 0)
                            circuitId = 107;
                    }
                }
                else if (tag == "B")
                {
                    // Vertical drag, clicked on a B side. These rules mirror the T rules, with
                    // column offsets of minus one instead of plus one, and with the
                    // neighbouring-cabinet test using index 2 instead of index 4.
                    bool sameModule = hoveredCabinet.Name == firstCabinet.Name && hoveredModuleTop <= firstModuleTop;
                    bool diffModule = hoveredCabinet.Name == lastCabinet.Name && hoveredModuleTop >= lastModuleTop;

                    bool lastModuleInSecondPiece = hoveredCabinetDims[0] == lastCabinetDims[2] && lastModuleBorderTag == "T";
                    bool lastModuleInFirstPiece = hoveredCabinetDims[0] == firstCabinetDims[2] && firstModuleBorderTag == "T";

                    bool goingDown = hoveredCabTop == lastCabinetDims[5] + 1 && hoveredCabBottom == lastCabinetDims[6] && lastModuleTop == 3;
                    bool goingUp = hoveredCabTop == firstCabinetDims[5] - 1 && hoveredCabBottom == firstCabinetDims[6] && firstModuleTop == 0;
                    // These variants need the cabinet index 6 to be one lower, and they use column
                    // 0 with side T where the T branch used column 5 with side B.
                    bool goingDownModule14 = hoveredCabTop == lastCabinetDims[5] + 1 && hoveredCabBottom == lastCabinetDims[6] - 1 && lastModuleTop == 3 && lastModuleLeft == 0 && lastModuleBorderTag == "T";
                    bool goingUpModule1InFirstPiece = hoveredCabTop == firstCabinetDims[5] - 1 && hoveredCabBottom == firstCabinetDims[6] - 1 && firstModuleTop == 0 && firstModuleLeft == 0 && firstModuleBorderTag == "T";

                    // Example: last module at top 1, left 3, side B. A click on T of the module at
                    // top 1, left 2 matches the second test (same row, left minus 1, opposite
                    // side) and gives 108.1.
                    if (diffModule)
                    {
                        if (hoveredModuleTop == lastModuleTop && hoveredModuleLeft == lastModuleLeft && tag == lastModuleBorderTag)
                            circuitId = 108;
                        else if (hoveredModuleTop == lastModuleTop && hoveredModuleLeft == lastModuleLeft - 1 && tag == OppositeDirection(lastModuleBorderTag))
                            circuitId = 108.1;
                        else if (hoveredModuleTop == lastModuleTop + 1 && hoveredModuleLeft == lastModuleLeft && tag == lastModuleBorderTag)
                            circuitId = 108.2;
                        else if (hoveredModuleTop == lastModuleTop + 1 && hoveredModuleLeft == lastModuleLeft - 1 && tag == OppositeDirection(lastModuleBorderTag))
                            circuitId = 108.3;
                    }
                    else if (lastModuleInSecondPiece)
                    {
                        // Continues into column 5 of the neighbouring cabinet, only when the last
                        // module is in column 0.
                        if (hoveredModuleTop == lastModuleTop && hoveredModuleLeft == 5 && lastModuleLeft == 0 && tag == OppositeDirection(lastModuleBorderTag))
                            circuitId = 109;
                        else if (hoveredModuleTop == lastModuleTop + 1 && hoveredModuleLeft == 5 && lastModuleLeft == 0 && tag == OppositeDirection(lastModuleBorderTag))
                            circuitId = 109.1;
                    }

                    if (sameModule)
                    {
                        if (hoveredModuleTop == firstModuleTop && hoveredModuleLeft == firstModuleLeft && tag == firstModuleBorderTag)
                            circuitId = 110;
                        else if (hoveredModuleTop == firstModuleTop && hoveredModuleLeft == firstModuleLeft - 1 && tag == OppositeDirection(firstModuleBorderTag))
                            circuitId = 110.1;
                        else if (hoveredModuleTop == firstModuleTop - 1 && hoveredModuleLeft == firstModuleLeft && tag == firstModuleBorderTag)
                            circuitId = 110.2;
                        else if (hoveredModuleTop == firstModuleTop - 1 && hoveredModuleLeft == firstModuleLeft - 1 && tag == OppositeDirection(firstModuleBorderTag))
                            circuitId = 110.3;
                    }
                    else if (lastModuleInFirstPiece)
                    {
                        // Mirror of the rule at 644 for the first module, using the row above
                        // instead of the row below.
                        if (hoveredModuleTop == firstModuleTop && hoveredModuleLeft == 5 && firstModuleLeft == 0 && tag == OppositeDirection(firstModuleBorderTag))
                            circuitId = 111;
                        else if (hoveredModuleTop == firstModuleTop - 1 && hoveredModuleLeft == 5 && firstModuleLeft == 0 && tag == OppositeDirection(firstModuleBorderTag))
                            circuitId = 111.1;
                    }
                    else if (goingDown)
                    {
                        // Cabinet below, row 0, same column or the previous column.
                        if (hoveredModuleTop == 0 && hoveredModuleLeft == lastModuleLeft && tag == lastModuleBorderTag)
                            circuitId = 112;
                        else if (hoveredModuleTop == 0 && hoveredModuleLeft == lastModuleLeft - 1 && tag == OppositeDirection(lastModuleBorderTag))
                            circuitId = 112.1;
                    }
                    else if (goingDownModule14)
                    {
                        // Module14 variant for B: any side of the module at row 0, column 5.
                        if (hoveredModuleTop == 0 && hoveredModuleLeft == 5)
                            circuitId = 113;
                    }
                    else if (goingUp)
                    {
                        // Cabinet above, row 3, same column or the previous column.
                        if (hoveredModuleTop == 3 && hoveredModuleLeft == firstModuleLeft && tag == firstModuleBorderTag)
                            circuitId = 114;
                        else if (hoveredModuleTop == 3 && hoveredModuleLeft == firstModuleLeft - 1 && tag == OppositeDirection(firstModuleBorderTag))
                            circuitId = 114.1;
                    }
                    else if (goingUpModule1InFirstPiece)
                    {
                        // Any side of the module at row 3, column 5 in the cabinet above.
                        if (hoveredModuleTop == 3 && hoveredModuleLeft == 5)
                            circuitId = 115;
                    }
                }
            } // end vertical
            else if (originalTag == "L" || originalTag == "R")
            {
                // Horizontal drag, clicked on an L side. The roles of rows and columns swap: the
                // cabinet tests use left positions, and row offsets pair with the opposite side.
                if (tag == "L")
                {
                    // sameModule and diffModule here compare module left, not top, against the
                    // first or last module.
                    bool sameModule = hoveredCabinet.Name == firstCabinet.Name && hoveredModuleLeft <= firstModuleLeft;
                    bool diffModule = hoveredCabinet.Name == lastCabinet.Name && hoveredModuleLeft >= lastModuleLeft;

                    // The neighbouring-cabinet test uses cabinet index 3 and needs the selected
                    // side to be R.
                    bool lastModuleInSecondPiece = hoveredCabinetDims[0] == lastCabinetDims[3] && lastModuleBorderTag == "R";
                    bool lastModuleInFirstPiece = hoveredCabinetDims[0] == firstCabinetDims[3] && firstModuleBorderTag == "R";

                    // goingLeft and goingRight keep cabinet index 5 equal and shift index 6 by
                    // one. The variants at 706 and 707 shift both indices and fix the module
                    // corner.
                    bool goingLeft = hoveredCabTop == lastCabinetDims[5] && hoveredCabBottom == lastCabinetDims[6] + 1 && lastModuleLeft == 5;
                    bool goingRight = hoveredCabTop == firstCabinetDims[5] && hoveredCabBottom == firstCabinetDims[6] - 1 && firstModuleLeft == 0;
                    bool goingHorizontal = hoveredCabTop == lastCabinetDims[5] + 1 && hoveredCabBottom == lastCabinetDims[6] + 1 && lastModuleLeft == 5 && lastModuleTop == 3 && lastModuleBorderTag == "R";
                    bool goingRightModule1InFirstPiece = hoveredCabTop == firstCabinetDims[5] + 1 && hoveredCabBottom == firstCabinetDims[6] - 1 && firstModuleLeft == 0 && firstModuleTop == 3 && firstModuleBorderTag == "R";

                    // Example: last module at top 2, left 4, side L. A click on R of the module at
                    // top 3, left 5 matches the fourth test (row plus 1, column plus 1, opposite
                    // side) and gives 116.3.
                    if (diffModule)
                    {
                        if (hoveredModuleTop == lastModuleTop && hoveredModuleLeft == lastModuleLeft && tag == lastModuleBorderTag)
                            circuitId = 116;
                        else if (hoveredModuleTop == lastModuleTop + 1 && hoveredModuleLeft == lastModuleLeft && tag == OppositeDirection(lastModuleBorderTag))
                            circuitId = 116.1;
                        else if (hoveredModuleTop == lastModuleTop && hoveredModuleLeft == lastModuleLeft + 1 && tag == lastModuleBorderTag)
                            circuitId = 116.2;
                        else if (hoveredModuleTop == lastModuleTop + 1 && hoveredModuleLeft == lastModuleLeft + 1 && tag == OppositeDirection(lastModuleBorderTag))
                            circuitId = 116.3;
                    }
                    else if (lastModuleInSecondPiece)
                    {
                        // These rules do not check the clicked side. They need the last module at
                        // row 3 and a click in row 0 of the same column or the next.
                        if (lastModuleTop == 3 && hoveredModuleTop == 0 && hoveredModuleLeft == lastModuleLeft)
                            circuitId = 117;
                        else if (lastModuleTop == 3 && hoveredModuleTop == 0 && hoveredModuleLeft == lastModuleLeft + 1)
                            circuitId = 117.1;
                    }

                    // First-module rules use row plus one with the opposite side, and column minus
                    // one.
                    if (sameModule)
                    {
                        if (hoveredModuleTop == firstModuleTop && hoveredModuleLeft == firstModuleLeft && tag == firstModuleBorderTag)
                            circuitId = 118;
                        else if (hoveredModuleTop == firstModuleTop + 1 && hoveredModuleLeft == firstModuleLeft && tag == OppositeDirection(firstModuleBorderTag))
                            circuitId = 118.1;
                        else if (hoveredModuleTop == firstModuleTop && hoveredModuleLeft == firstModuleLeft - 1 && tag == firstModuleBorderTag)
                            circuitId = 118.2;
                        else if (hoveredModuleTop == firstModuleTop + 1 && hoveredModuleLeft == firstModuleLeft - 1 && tag == OppositeDirection(firstModuleBorderTag))
                            circuitId = 118.3;
                    }
                    else if (lastModuleInFirstPiece)
                    {
                        // Same as the rule at 722 but for the first module, with column minus one.
                        if (firstModuleTop == 3 && hoveredModuleTop == 0 && hoveredModuleLeft == firstModuleLeft)
                            circuitId = 119;
                        else if (firstModuleTop == 3 && hoveredModuleTop == 0 && hoveredModuleLeft == firstModuleLeft - 1)
                            circuitId = 119.1;
                    }
                    else if (goingLeft)
                    {
                        // Column 0 of the neighbouring cabinet, in the last module's row with the
                        // same side, or the row below with the opposite side.
                        if (hoveredModuleTop == lastModuleTop && hoveredModuleLeft == 0 && tag == lastModuleBorderTag)
                            circuitId = 120;
                        else if (hoveredModuleTop == lastModuleTop + 1 && hoveredModuleLeft == 0 && tag == OppositeDirection(lastModuleBorderTag))
                            circuitId = 120.1;
                    }
                    else if (goingHorizontal)
                    {
                        // Any side of the module at row 0, column 0 in the diagonally shifted
                        // cabinet.
                        if (hoveredModuleTop == 0 && hoveredModuleLeft == 0)
                            circuitId = 121;
                    }
                    else if (goingRight)
                    {
                        // Column 5 of the neighbouring cabinet, in the first module's row or the
                        // row below.
                        if (hoveredModuleTop == firstModuleTop && hoveredModuleLeft == 5 && tag == firstModuleBorderTag)
                            circuitId = 122;
                        else if (hoveredModuleTop == firstModuleTop + 1 && hoveredModuleLeft == 5 && tag == OppositeDirection(firstModuleBorderTag))
                            circuitId = 122.1;
                    }
                    else if (goingRightModule1InFirstPiece)
                    {
                        // Any side of the module at row 0, column 5.
                        if (hoveredModuleTop == 0 && hoveredModuleLeft == 5)
                            circuitId = 123;
                    }
                }
                else if (tag == "R")
                {
                    // Horizontal drag, clicked on an R side. This mirrors the L rules, with row
                    // offsets of minus one and the neighbouring test on cabinet index 1 with side
                    // L.
                    bool sameModule = hoveredCabinet.Name == firstCabinet.Name && hoveredModuleLeft <= firstModuleLeft;
                    bool diffModule = hoveredCabinet.Name == lastCabinet.Name && hoveredModuleLeft >= lastModuleLeft;

                    bool lastModuleInSecondPiece = hoveredCabinetDims[0] == lastCabinetDims[1] && lastModuleBorderTag == "L";
                    bool lastModuleInFirstPiece = hoveredCabinetDims[0] == firstCabinetDims[1] && firstModuleBorderTag == "L";

                    bool goingLeft = hoveredCabTop == lastCabinetDims[5] && hoveredCabBottom == lastCabinetDims[6] + 1 && lastModuleLeft == 5;
                    bool goingRight = hoveredCabTop == firstCabinetDims[5] && hoveredCabBottom == firstCabinetDims[6] - 1 && firstModuleLeft == 0;
                    // These variants shift cabinet index 5 down by one instead of up, and require
                    // the module at row 0 with side L.
                    bool goingHorizontal = hoveredCabTop == lastCabinetDims[5] - 1 && hoveredCabBottom == lastCabinetDims[6] + 1 && lastModuleLeft == 5 && lastModuleTop == 0 && lastModuleBorderTag == "L";
                    bool goingRightModule1InFirstPiece = hoveredCabTop == firstCabinetDims[5] - 1 && hoveredCabBottom == firstCabinetDims[6] - 1 && firstModuleLeft == 0 && firstModuleTop == 0 && firstModuleBorderTag == "L";

                    // Example: last module at top 2, left 1, side R. A click on R of the module at
                    // top 2, left 2 matches the third test and gives 124.2.
                    if (diffModule)
                    {
                        if (hoveredModuleTop == lastModuleTop && hoveredModuleLeft == lastModuleLeft && tag == lastModuleBorderTag)
                            circuitId = 124;
                        else if (hoveredModuleTop == lastModuleTop - 1 && hoveredModuleLeft == lastModuleLeft && tag == OppositeDirection(lastModuleBorderTag))
                            circuitId = 124.1;
                        else if (hoveredModuleTop == lastModuleTop && hoveredModuleLeft == lastModuleLeft + 1 && tag == lastModuleBorderTag)
                            circuitId = 124.2;
                        else if (hoveredModuleTop == lastModuleTop - 1 && hoveredModuleLeft == lastModuleLeft + 1 && tag == OppositeDirection(lastModuleBorderTag))
                            circuitId = 124.3;
                    }
                    else if (lastModuleInSecondPiece)
                    {
                        // No side check here. The last module must be at row 0, and the click must
                        // be in row 3, in the same column or the next.
                        if (hoveredModuleTop == 3 && hoveredModuleLeft == lastModuleLeft && lastModuleTop == 0)
                            circuitId = 125;
                        else if (hoveredModuleTop == 3 && hoveredModuleLeft == lastModuleLeft + 1 && lastModuleTop == 0)
                            circuitId = 125.1;
                    }

                    // First-module rules use row minus one with the opposite side, and column
                    // minus one.
                    if (sameModule)
                    {
                        if (hoveredModuleTop == firstModuleTop && hoveredModuleLeft == firstModuleLeft && tag == firstModuleBorderTag)
                            circuitId = 126;
                        else if (hoveredModuleTop == firstModuleTop - 1 && hoveredModuleLeft == firstModuleLeft && tag == OppositeDirection(firstModuleBorderTag))
                            circuitId = 126.1;
                        else if (hoveredModuleTop == firstModuleTop && hoveredModuleLeft == firstModuleLeft - 1 && tag == firstModuleBorderTag)
                            circuitId = 126.2;
                        else if (hoveredModuleTop == firstModuleTop - 1 && hoveredModuleLeft == firstModuleLeft - 1 && tag == OppositeDirection(firstModuleBorderTag))
                            circuitId = 126.3;
                    }
                    else if (lastModuleInFirstPiece)
                    {
                        // The first module must be at row 0. Row 3 matches, in the same column or
                        // the previous one.
                        if (hoveredModuleTop == 3 && hoveredModuleLeft == firstModuleLeft && firstModuleTop == 0)
                            circuitId = 127;
                        else if (hoveredModuleTop == 3 && hoveredModuleLeft == firstModuleLeft - 1 && firstModuleTop == 0)
                            circuitId = 127.1;
                    }
                    else if (goingLeft)
                    {
                        // Column 0 of the neighbouring cabinet, in the last module's row or the
                        // row above.
                        if (hoveredModuleTop == lastModuleTop && hoveredModuleLeft == 0 && tag == lastModuleBorderTag)
                            circuitId = 128;
                        else if (hoveredModuleTop == lastModuleTop - 1 && hoveredModuleLeft == 0 && tag == OppositeDirection(lastModuleBorderTag))
                            circuitId = 128.1;
                    }
                    else if (goingHorizontal)
                    {
                        // Any side of the module at row 3, column 0.
                        if (hoveredModuleTop == 3 && hoveredModuleLeft == 0)
                            circuitId = 129;
                    }
                    else if (goingRight)
                    {
                        // Column 5 of the neighbouring cabinet, in the first module's row or the
                        // row above.
                        if (hoveredModuleTop == firstModuleTop && hoveredModuleLeft == 5 && tag == firstModuleBorderTag)
                            circuitId = 130;
                        else if (hoveredModuleTop == firstModuleTop - 1 && hoveredModuleLeft == 5 && tag == OppositeDirection(firstModuleBorderTag))
                            circuitId = 130.1;
                    }
                    else if (goingRightModule1InFirstPiece)
                    {
                        // Any side of the module at row 3, column 5.
                        if (hoveredModuleTop == 3 && hoveredModuleLeft == 5)
                            circuitId = 131;
                    }
                }
            }
            // The label always shows the final id, -1 included. In this code, that display and the
            // test below are the only uses of circuitId.
            edgeCorrectionDebugLBL.Content = circuitId;
            // A clicked border that matches no rule is ignored, so the selection grows only
            // through the positions listed above.
            if (circuitId >= 0)
                StartEdgeSelection(hoveredBorder);
        }

        /// <summary>
        /// Builds one clickable side of a module outline. The Tag keeps the side letter that the
        /// selection logic reads, and all three mouse handlers are attached here. An unknown letter
        /// yields a border with no thickness.
        /// </summary>
        private Border createBorder(string borderPosition)
        {
            Border border = new Border();
            // Every border starts with the shared unselectedBrush instance, which the hover
            // handlers compare by reference.
            border.BorderBrush = unselectedBrush;
            switch (borderPosition)
            {
                case "L":
                    border.BorderThickness = new Thickness(1, 0, 0, 0);
                    // Each side draws a 1-pixel line. Its margin insets the line by 1 at both ends
                    // along its length, so a left or right line stops 1 pixel short of the top and
                    // bottom.
                    border.Margin = new Thickness(0, 1, 0, 1);
                    break;
                case "T":
                    border.BorderThickness = new Thickness(0, 1, 0, 0);
                    border.Margin = new Thickness(1, 0, 1, 0);
                    break;
                case "R":
                    border.BorderThickness = new Thickness(0, 0, 1, 0);
                    border.Margin = new Thickness(0, 1, 0, 1);
                    break;
                case "B":
                    border.BorderThickness = new Thickness(0, 0, 0, 1);
                    border.Margin = new Thickness(1, 0, 1, 0);
                    break;
                default:
                    break;
            }
            border.Cursor = Cursors.Hand;
            // Whatever string was passed is stored, so tags other than L, T, R and B reach the
            // drag logic unchanged.
            border.Tag = borderPosition;
            border.MouseEnter += BorderEnter;
            border.MouseLeave += BorderLeave;
            border.MouseDown += BorderMouseDown;
            return border;
        }

        /// <summary>
        /// Makes an empty cabinet grid of square cells, with modulesOnCabinetRow columns and
        /// modulesOnCabinetColumn rows, each moduleSize wide or high. For example, 6 columns and 4
        /// rows at moduleSize 20 give a 120 by 80 grid.
        /// </summary>
        private Grid createCabinet(double moduleSize)
        {
            Grid grid = new Grid();
            // GridLength(moduleSize) is an absolute pixel size, so the cabinet does not stretch
            // with its container.
            for (int i = 0; i < modulesOnCabinetRow; i++)
            {
                ColumnDefinition col = new ColumnDefinition();
                col.Width = new GridLength(moduleSize);
                grid.ColumnDefinitions.Add(col);
            }
            for (int i = 0; i < modulesOnCabinetColumn; i++)
            {
                RowDefinition row = new RowDefinition();
                row.Height = new GridLength(moduleSize);
                grid.RowDefinitions.Add(row);
            }
            return grid;
        }
    }
}
