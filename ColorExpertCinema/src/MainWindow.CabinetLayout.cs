/*
 * Builds the clickable cabinet layout on the example or edge tab and supports dragging an edge
 * selection across the module borders of those cabinets. CreateCabinets picks a layout size from
 * getResolution(), clears the tab's previous layout grid and adds one named, tagged Grid per
 * cabinet, each holding a toggle button. On the edge tab in multi mode it also calls
 * CreateModules, which fills each cabinet with hover-sensitive module cells that each carry four
 * side borders. FirstOrLastBorderHandler later reads the integer tags set here (module [column,
 * row, id]; cabinet [5] and [6] as its column and row in the layout) to decide whether a hovered
 * border extends the current selection. edgeSelectionReset clears the shared drag fields and
 * disables the controls tied to a selection.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace ColorExpertCinema
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Rebuilds the cabinet layout for the selected tab, so it must run again whenever the
        /// resolution, position option or multi mode changes for the layout to match them.
        /// </summary>
        private void CreateCabinets()
        {
            // Index 0 and 1 replace this grid with the example or edge grid; any other index keeps
            // this unattached grid, so anything built there is never shown.
            Grid tabGrid = new();

            if (tabControl!.SelectedItem != null)
            {
                switch (tabControl.SelectedIndex)
                {
                    case 0: //EXAMPLE TAB
                        tabGrid = exampleGrid!;
                        break;
                    case 1: //EDGE TAB
                        tabGrid = edgeGrid!;
                        break;
                    default: break;
                }

                int totalModules = getResolution();
                int existingCabinet = existingCabinetGrid(tabGrid);

                // existingCabinetGrid returns the index of the first child whose exact type is
                // Grid, so this loop removes every earlier layout grid and stops once none is left
                // or the tab grid is empty.
                while ((existingCabinet >= 0) && (tabGrid.Children.Count > 0))
                {
                    tabGrid.Children.RemoveAt(existingCabinet);
                    existingCabinet = existingCabinetGrid(tabGrid);
                }

                int columns;
                int rows;
                double module_size;

                // The module count picks the cabinet columns and rows; 24, 48 and 88 also move the
                // canvas's maximum point to a fixed offset from canvasMinPoint.
                switch (totalModules)
                {
                    case 1:
                        columns = 1;
                        rows = 1;
                        break;
                    case 24:
                        columns = columns2K;
                        rows = rows2K;
                        canvasMaxPointX = canvasMinPoint + 384;
                        canvasMaxPointY = canvasMinPoint + 144;
                        break;
                    case 48:
                        columns = columns4K;
                        rows = rows4K;
                        canvasMaxPointX = canvasMinPoint + 384;
                        canvasMaxPointY = canvasMinPoint + 288;
                        break;
                    case 88:
                        columns = columns8K;
                        rows = rows8K;
                        canvasMaxPointX = canvasMinPoint + 528;
                        canvasMaxPointY = canvasMinPoint + 384;
                        break;
                    // Any other count leaves columns at zero, so the check below skips building
                    // and the tab keeps no layout.
                    default:
                        columns = 0;
                        rows = 0;
                        module_size = 0;
                        break;
                }

                if (columns > 0)
                {
                    // Each module gets the smaller of the per-module width and height, so the
                    // whole layout fits the canvas both ways; e.g. a 960-wide canvas with 6
                    // columns of 4 modules gives 40, and if the height gives 35, module_size is
                    // 35.
                    double width = canvasWidth / (columns * modulesOnCabinetRow);
                    double height = canvasHeight / (rows * modulesOnCabinetColumn);
                    if (height < width) module_size = height;
                    else module_size = width;

                    Grid tabGridCabinet;

                    tabGridCabinet = new Grid();
                    tabGridCabinet.MaxHeight = canvasHeight;
                    tabGridCabinet.MaxWidth = canvasWidth;
                    tabGridCabinet.HorizontalAlignment = HorizontalAlignment.Left;
                    tabGridCabinet.VerticalAlignment = VerticalAlignment.Top;

                    // NaN sets the example grid's Height and Width to Auto, so it sizes to the new
                    // layout.
                    exampleGrid!.Height = double.NaN;
                    exampleGrid!.Width = double.NaN;
                    tabGridCabinet.Name = "mainGrid";

                    double modHeight;
                    double modWidth;

                    // Multi mode on the edge tab scales cells to real module sizes; every other
                    // case uses fixed 45 by 53 cells that hold a 41 by 49 button with a 4 margin.
                    if (rBtnOptionMulti != null && rBtnOptionMulti.IsChecked == true && tabControl.SelectedIndex == 1)
                    {
                        modWidth = module_size * modulesOnCabinetRow;
                        modHeight = module_size * modulesOnCabinetColumn;
                    }
                    else
                    {
                        int marginLeft = 4;
                        // The negative left and top margin cancels the button's 4-unit margin, so
                        // the first button sits at the grid's corner.
                        tabGridCabinet.Margin = new Thickness(0 - marginLeft, 0 - marginLeft, 0, 0);
                        modHeight = 49 + marginLeft;
                        modWidth = 41 + marginLeft;
                    }

                    for (int i = 0; i < columns; i++)
                    {
                        ColumnDefinition column = new();
                        column.Width = new GridLength(modWidth);
                        tabGridCabinet.ColumnDefinitions.Add(column);
                    }
                    for (int i = 0; i < rows; i++)
                    {
                        RowDefinition row = new();
                        row.Height = new GridLength(modHeight);
                        tabGridCabinet.RowDefinitions.Add(row);
                    }

                    // Numbering depends on the row count: with 8 rows each row's IDs get a flat 0
                    // or 200 offset, otherwise the offset starts at 0 or 8 and grows by 8 per row.
                    // Unchecked btnPositionLeft starts at the larger value; e.g. 6 rows gives
                    // offsets 8, 16, 24 for rows 0, 1, 2.
                    int toAddCheck = rows == 8 ? 200 : 8;
                    int multiplier = (btnPositionLeft.IsChecked!.Value) ? 0 : toAddCheck;
                    // setMultiplier adds that same per-row step of 8 to the up and down neighbour
                    // distances, and is 0 when rows are not renumbered.
                    int setMultiplier = toAddCheck == 200 ? 0 : 8;

                    for (int r = 0; r < rows; r++)
                    {
                        for (int c = 0; c < columns; c++)
                        {
                            // The button number is the module ID from getModuleID plus the running
                            // offset, and the grid is named from that number.
                            int modID = getModuleID(c, r, columns);
                            int modIDwithM = modID + multiplier;
                            string strInner = modIDwithM.ToString();
                            Grid nestedTabGrid = new();
                            nestedTabGrid = createCabinet(module_size * 1);
                            nestedTabGrid.Name = "C" + strInner;

                            object existing = this.FindName(nestedTabGrid.Name);
                            // RegisterName throws when a name is already in the window's name
                            // scope, so a name left from an earlier build is removed first.
                            if (existing != null)
                            {
                                this.UnregisterName(nestedTabGrid.Name);
                            }

                            this.RegisterName(nestedTabGrid.Name, nestedTabGrid);

                            // The cabinet tag holds its own ID, then the left, up, right and down
                            // neighbour IDs, then its column and row in the layout;
                            // FirstOrLastBorderHandler reads positions 5 and 6.
                            List<int> cabinetTag = new();
                            cabinetTag.Add(modIDwithM);
                            cabinetTag.Add(modIDwithM - 1);
                            cabinetTag.Add(modIDwithM - (columns + setMultiplier));
                            cabinetTag.Add(modIDwithM + 1);
                            cabinetTag.Add(modIDwithM + (columns + setMultiplier));
                            cabinetTag.Add(c);
                            cabinetTag.Add(r);

                            nestedTabGrid.Tag = cabinetTag;

                            Grid.SetColumn(nestedTabGrid, c);
                            Grid.SetRow(nestedTabGrid, r);

                            ToggleButton innerContent = new();

                            // Button labels are padded to three digits, e.g. 7 shows as "007" and
                            // 42 as "042", while the registered name keeps the unpadded number.
                            switch (strInner.Length)
                            {
                                case 1:
                                    strInner = "00" + strInner;
                                    break;
                                case 2:
                                    strInner = "0" + strInner;
                                    break;
                                default: break;
                            }

                            innerContent.Content = strInner;
                            innerContent.HorizontalAlignment = HorizontalAlignment.Stretch;
                            innerContent.VerticalAlignment = VerticalAlignment.Stretch;
                            innerContent.HorizontalContentAlignment = HorizontalAlignment.Center;
                            innerContent.VerticalContentAlignment = VerticalAlignment.Center;
                            // The tag carries the layout grid's name "mainGrid", which the click
                            // handler receives with the button.
                            innerContent.Tag = tabGridCabinet.Name;
                            innerContent.Click += uncheckOtherTogglesInGrid;
                            innerContent.FontFamily = new FontFamily("Tahoma");
                            innerContent.FontSize = 11;

                            BrushConverter converter = new();
                            innerContent.BorderBrush = converter.ConvertFromString("#FF656768") as Brush;
                            innerContent.BorderThickness = new Thickness(2);

                            innerContent.Foreground = Brushes.White;
                            innerContent.Style = FindResource("CabinetToggleButton") as Style;
                            innerContent.Cursor = Cursors.Hand;

                            Canvas innerCanvas = new();
                            innerCanvas.Children.Add(innerContent);

                            // In multi mode the button is only a disabled label stretched across
                            // the cabinet, and the module cells added by CreateModules take the
                            // mouse input instead.
                            if (rBtnOptionMulti != null && rBtnOptionMulti.IsChecked == true && tabControl.SelectedIndex == 1)
                            {
                                switch (rows)
                                {
                                    case 6:
                                        // For 6 and 8 rows the width is half of the 4-module span
                                        // plus a small constant, which lines the buttons up as the
                                        // existing comment notes; other row counts span the full 4
                                        // modules.
                                        innerContent.Width = width * 4 / 2 + 3.85; //added so the buttons line up
                                        break;
                                    case 8:
                                        innerContent.Width = width * 4 / 2 + 4; //added so the buttons line up
                                        break;
                                    default:
                                        innerContent.Width = width * 4;
                                        break;
                                }
                                innerContent.IsEnabled = false;
                                innerContent.Height = modHeight;
                                innerContent.HorizontalAlignment = HorizontalAlignment.Stretch;
                                innerContent.VerticalAlignment = VerticalAlignment.Stretch;
                                // The canvas is added before the module cells, so the cells sit
                                // above the button in the grid's drawing order.
                                nestedTabGrid.Children.Add(innerCanvas);
                                CreateModules(nestedTabGrid);
                            }
                            else
                            {
                                innerContent.Width = 41;
                                innerContent.Height = 49;
                                innerContent.Margin = new Thickness(4);
                                nestedTabGrid.Children.Add(innerCanvas);
                            }

                            tabGridCabinet.Children.Add(nestedTabGrid);
                        } //end of column
                        // With 8 rows the offset stays fixed, so IDs never step by row.
                        if (rows != 8)
                            multiplier += toAddCheck;
                    } //end of row

                    tabGrid!.Children.Add(tabGridCabinet);
                }
            }
        }

        /// <summary>
        /// Fills a cabinet grid with one transparent module cell per grid cell, visiting columns in
        /// the outer loop, so it needs the cabinet's column and row definitions to exist already.
        /// </summary>
        private void CreateModules(Grid cabinetGrid)
        {
            int columnCount = cabinetGrid.ColumnDefinitions.Count;
            int rowCount = cabinetGrid.RowDefinitions.Count;

            for (int c = 0; c < columnCount; c++)
            {
                for (int r = 0; r < rowCount; r++)
                {
                    Grid tabGrid = new();
                    // A Transparent background, unlike none, lets the cell receive the mouse-enter
                    // events used for hovering.
                    tabGrid.Background = Brushes.Transparent;

                    Grid.SetColumn(tabGrid, c);
                    Grid.SetRow(tabGrid, r);

                    // modID is computed from the cell's position within this cabinet only, without
                    // the offsets CreateCabinets adds.
                    int modID = getModuleID(c, r, columnCount);
                    // Cell names join the cabinet name with the cell position, e.g. "C12C0R3" for
                    // column 0, row 3 of cabinet "C12", so each cell is found by name.
                    tabGrid.Name = cabinetGrid.Name + "C" + c + "R" + r;
                    object existing = this.FindName(tabGrid.Name);
                    // Unregistering first keeps RegisterName from throwing when a rebuild reuses
                    // the same name.
                    if (existing != null)
                    {
                        this.UnregisterName(tabGrid.Name);
                    }

                    this.RegisterName(tabGrid.Name, tabGrid);

                    // The four borders are tagged by side, and FirstOrLastBorderHandler reads
                    // these side tags back to compare drag and hover directions.
                    tabGrid.Children.Add(createBorder("L"));
                    tabGrid.Children.Add(createBorder("T"));
                    tabGrid.Children.Add(createBorder("R"));
                    tabGrid.Children.Add(createBorder("B"));

                    tabGrid.MouseEnter += ModuleEnter;

                    // The module tag is [column, row, id]; the selection code reads positions 0, 1
                    // and 2.
                    List<int> moduleTags = new List<int>();
                    moduleTags.Add(c);
                    moduleTags.Add(r);
                    moduleTags.Add(modID);

                    tabGrid.Tag = moduleTags;

                    cabinetGrid.Children.Add(tabGrid);
                }
            }
        }

        /// <summary>
        /// A left-button press on the mirror grid moves the rectangle to the pointer, using
        /// coordinates relative to edgeGridMirror.
        /// </summary>
        private void edgeGridMirror_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                System.Windows.Point p = e.GetPosition(edgeGridMirror);
                moveRectangleByMouse(p);
            }
        }

        /// <summary>
        /// Moving with the left button held keeps moving the rectangle, so pressing and dragging
        /// moves it continuously.
        /// </summary>
        private void edgeGridMirror_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                System.Windows.Point p = e.GetPosition(edgeGridMirror);
                moveRectangleByMouse(p);
            }
        }

        /// <summary>
        /// Returns the edge selection to its empty state: drag fields are cleared and dragCount is
        /// replaced with a new instance. Apply, reset, offset, unit and edge inputs are disabled
        /// and the offset is set to 0. Each control is null-checked, so the method also works while
        /// some of them do not exist yet.
        /// </summary>
        private void edgeSelectionReset()
        {
            dragCount = new();
            dragBorder = null;
            previousBorder = null;
            previousModule = null;
            dragDirection = null;
            previousHover = null;
            dragSelection = null;

            ToggleApplyButton(false);
            ToggleResetButton(false);

            if (iudOffeset != null)
            {
                iudOffeset.IsEnabled = false;
                iudOffeset.Value = 0;
            }

            if (rBtnMultiUnit50 != null) rBtnMultiUnit50.IsEnabled = false;
            if (rBtnMultiUnit100 != null) rBtnMultiUnit100.IsEnabled = false;
            if (rBtnMultiUnit200 != null) rBtnMultiUnit200.IsEnabled = false;

            if (iudEdgeLeft != null) iudEdgeLeft.IsEnabled = false;
            if (iudEdgeTop != null) iudEdgeTop.IsEnabled = false;
            if (iudEdgeRight != null) iudEdgeRight.IsEnabled = false;
            if (iudEdgeBottom != null) iudEdgeBottom.IsEnabled = false;

            if (rBtnUnit50 != null) rBtnUnit50.IsEnabled = false;
            if (rBtnUnit100 != null) rBtnUnit100.IsEnabled = false;
            if (rBtnUnit200 != null) rBtnUnit200.IsEnabled = false;
        }

        /// <summary>
        /// Returns the index of the first child whose type is exactly Grid, so subclasses of Grid
        /// are not matched, or -1 when there is none.
        /// </summary>
        private int existingCabinetGrid(Grid tabGrid)
        {
            foreach (UIElement child in tabGrid.Children)
            {
                if (child.GetType() == typeof(Grid))
                {
                    return tabGrid.Children.IndexOf(child);
                }
            }
            return -1;
        }

        /// <summary>
        /// Decides whether a hovered border extends the current edge selection at its first or last
        /// module, and if so records the matching case number and starts the selection from that
        /// border. The drag border must be set, the hovered border's parent must be a module cell
        /// and its grandparent a cabinet grid, both tagged as in CreateModules and CreateCabinets.
        /// </summary>
        private void FirstOrLastBorderHandler(Border hoveredBorder)
        {
            string dragDirection = dragBorder!.Tag.ToString();
            string hoverDirection = hoveredBorder.Tag.ToString();

            Grid hoveredModule = (Grid)hoveredBorder.Parent;
            Grid hoveredGrid = (Grid)hoveredModule.Parent;
            int hoveredModColumn = (hoveredModule.Tag as List<int>)[0];
            int hoveredModRow = (hoveredModule.Tag as List<int>)[1];
            int hoveredModID = (hoveredModule.Tag as List<int>)[2];
            List<int> hoveredGridTags = hoveredGrid.Tag as List<int>;
            // Positions 5 and 6 of a cabinet tag are that cabinet's column and row in the layout,
            // so these compare cabinet positions, not sizes.
            int hoveredGridMaxColumns = hoveredGridTags[5];
            int hoveredGridMaxRows = hoveredGridTags[6];

            Grid dragModule = (Grid)dragBorder.Parent;
            Grid dragGrid = (Grid)dragModule.Parent;
            int dragModColumn = (dragModule.Tag as List<int>)[0];
            int dragModRow = (dragModule.Tag as List<int>)[1];
            int dragModID = (dragModule.Tag as List<int>)[2];
            List<int> dragGridTags = dragGrid.Tag as List<int>;
            int dragGridMaxColumns = dragGridTags[5];
            int dragGridMaxRows = dragGridTags[6];

            Grid firstModule = getFirstModule();
            Grid firstGrid = (Grid)firstModule.Parent;
            Border firstSideBorder = getSideBorderOnModule(dragDirection, firstModule);
            int firstModColumn = (firstModule.Tag as List<int>)[0];
            int firstModRow = (firstModule.Tag as List<int>)[1];
            int firstModID = (firstModule.Tag as List<int>)[2];
            List<int> firstGridTags = firstGrid.Tag as List<int>;

            Grid lastModule = getLastModule();
            Grid lastGrid = (Grid)lastModule.Parent;
            Border lastSideBorder = getSideBorderOnModule(dragDirection, lastModule);
            int lastModColumn = (lastModule.Tag as List<int>)[0];
            int lastModRow = (lastModule.Tag as List<int>)[1];
            int lastModID = (lastModule.Tag as List<int>)[2];
            List<int> lastGridTags = lastGrid.Tag as List<int>;

            int hoveredModX = (hoveredModule.Tag as List<int>)[0];
            int hoveredModY = (hoveredModule.Tag as List<int>)[1];

            Grid currentGrid;
            Grid currentModule;

            bool endpoints = hoverDirection == OppositeDirection(dragDirection);

            currentGrid = (Grid)firstModule.Parent;
            int currentGridMaxColumns = (currentGrid.Tag as List<int>)[5];
            int currentGridMaxRows = (currentGrid.Tag as List<int>)[6];

            // Checks begin from the first selected module; where the hovered border does not fit
            // there, the later branches switch to the last module.
            int cabinetColumn = firstModColumn;
            int cabinetRow = firstModRow;
            int correctionCase = -1;

            // Top or bottom borders make the selection run along a row: the hovered module must
            // share the first module's row and sit in the same cabinet row.
            if (dragDirection == "T" | dragDirection == "B")
            {
                if (hoveredGridMaxRows == currentGridMaxRows)
                {
                    if (hoveredModRow == cabinetRow)
                    {
                        if (hoveredGrid.Name == currentGrid.Name)
                        {
                            // Case 0 matches the first module's column or the one just left of it,
                            // extending the start.
                            if ((hoveredModColumn == cabinetColumn) || (hoveredModColumn == cabinetColumn - 1))
                            {
                                correctionCase = 0;
                            }
                            else
                            {
                                currentModule = getLastModule();
                                currentGrid = (Grid)currentModule.Parent;
                                cabinetColumn = (currentModule.Tag as List<int>)[0];
                                cabinetRow = (currentModule.Tag as List<int>)[1];
                                currentGridMaxColumns = (currentGrid.Tag as List<int>)[5];
                                currentGridMaxRows = (currentGrid.Tag as List<int>)[6];
                                // Case 1 matches the last module's column or the one just right of
                                // it, inside a cabinet in the same layout column as the last
                                // module's, extending the end.
                                if ((hoveredGridMaxColumns == currentGridMaxColumns) && ((hoveredModColumn == cabinetColumn) || (hoveredModColumn == cabinetColumn + 1))) correctionCase = 1;
                            }
                        }
                        else if (hoveredGridMaxColumns == currentGridMaxColumns - 1 && hoveredModColumn == 3 && cabinetColumn == 0) correctionCase = 2;
                        else
                        {
                            currentModule = getLastModule();
                            currentGrid = (Grid)currentModule.Parent;
                            cabinetColumn = (currentModule.Tag as List<int>)[0];
                            cabinetRow = (currentModule.Tag as List<int>)[1];
                            currentGridMaxColumns = (currentGrid.Tag as List<int>)[5];
                            currentGridMaxRows = (currentGrid.Tag as List<int>)[6];
                            // Case 3 is the same end extension as case 1, reached when the hovered
                            // cabinet differs from the first module's; case 4 crosses into the
                            // cabinet one column to the right, from column 3 to column 0.
                            if ((hoveredGridMaxColumns == currentGridMaxColumns) && ((hoveredModColumn == cabinetColumn) || (hoveredModColumn == cabinetColumn + 1))) correctionCase = 3;
                            if ((hoveredGridMaxColumns == currentGridMaxColumns + 1) && hoveredModColumn == 0 && cabinetColumn == 3) correctionCase = 4;
                        }
                    }
                }
            }
            else if (dragDirection == "L" | dragDirection == "R")
            {
                if ((hoveredModColumn == cabinetColumn) && (hoveredGridMaxColumns == currentGridMaxColumns))
                {
                    if (hoveredGrid.Name == currentGrid.Name)
                    {
                        // Case 5 extends the start by the same or the row above; case 6 below
                        // extends the end by the same or the next row.
                        if ((hoveredModRow == cabinetRow) || (hoveredModRow == cabinetRow - 1)) correctionCase = 5;
                        else
                        {
                            currentModule = getLastModule();
                            currentGrid = (Grid)currentModule.Parent;
                            cabinetColumn = (currentModule.Tag as List<int>)[0];
                            cabinetRow = (currentModule.Tag as List<int>)[1];
                            currentGridMaxColumns = (currentGrid.Tag as List<int>)[5];
                            currentGridMaxRows = (currentGrid.Tag as List<int>)[6];
                            if (hoveredGridMaxRows == currentGridMaxRows && ((hoveredModRow == cabinetRow) || (hoveredModRow == cabinetRow + 1))) correctionCase = 6;
                        }
                    }
                    else if (hoveredGridMaxRows == currentGridMaxRows - 1 && hoveredModRow == 5 && cabinetRow == 0) correctionCase = 7;
                    else
                    {
                        currentModule = getLastModule();
                        currentGrid = (Grid)currentModule.Parent;
                        cabinetColumn = (currentModule.Tag as List<int>)[0];
                        cabinetRow = (currentModule.Tag as List<int>)[1];
                        currentGridMaxColumns = (currentGrid.Tag as List<int>)[5];
                        currentGridMaxRows = (currentGrid.Tag as List<int>)[6];
                        // Case 8 extends the end within the last module's cabinet row; case 9
                        // crosses into the cabinet one row below, from row 5 to row 0.
                        if (hoveredGridMaxRows == currentGridMaxRows && ((hoveredModRow == cabinetRow) || (hoveredModRow == cabinetRow + 1))) correctionCase = 8;
                        if (hoveredGridMaxRows == currentGridMaxRows + 1 && hoveredModRow == 0 && cabinetRow == 5) correctionCase = 9;
                    }
                }
            }

            // Correction case -1 means no rule matched, so the hover is ignored and the selection
            // stays unchanged.
            if (correctionCase >= 0)
            {
                edgeCorrectionDebugLBL!.Content = correctionCase;
                StartEdgeSelection(hoveredBorder);
            }
        }
    }
}
