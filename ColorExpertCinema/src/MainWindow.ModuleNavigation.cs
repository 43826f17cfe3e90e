/*
 * Lets the user pick module edges on a grid of cabinets by clicking and dragging, and records each
 * choice as edge data per cabinet and module. Modules are Grids whose Tag is a List<int> holding
 * coordinates, with Border children tagged "L", "T", "R" or "B". Cabinets are Grids whose Tag
 * List<int> holds an id, the ids of the cabinets on each side, and two position values. A drag
 * starts in StartEdgeSelection, which records the dragged border and the direction of selection.
 * Each module entered then leads through getHoverDirection and HandleDragDirection to toggle more
 * borders, and selectBorder or UnselectBorder update the brushes and cabinetsConfigurationData
 * through SaveSelectedBorder. Zoom and the mirror rectangle keep the edge view's scroll position
 * in step with a small overview map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Xceed.Wpf.Toolkit;
using Path = System.IO.Path;
using Control = System.Windows.Controls.Control;
using Orientation = System.Windows.Controls.Orientation;
using Point = System.Windows.Point;
using Rectangle = System.Windows.Shapes.Rectangle;
using ColorExpertCinema;
using ColorExpertCinemaModel;
using System.Windows.Media.Animation;

namespace ColorExpertCinema
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Returns the module that getSelectedModule treats as the start of the run of dragged
        /// modules.
        /// </summary>
        private Grid getFirstModule()
        {
            return getSelectedModule(true);
        }

        /// <summary>
        /// Compares the module the pointer has reached with previousModule and returns "T", "B",
        /// "L" or "R", or null when the two are not next to each other. Module Tag [0] acts as the
        /// column and [1] as the row. Inside one cabinet, the same [0] with [1] one lower gives
        /// "T", and [1] one higher gives "B". Across cabinets, cabinet Tag [5] and [6] are compared
        /// instead. For example, equal [5] with [6] one lower gives "T", and equal [6] with [5] one
        /// higher gives "R".
        /// </summary>
        private string getHoverDirection(Grid actualModule)
        {
            if (previousModule == null) return null; //return if this is the first module being overwritten, no previous hover direction can be found
            int prevCabId = (((previousModule.Parent as Grid).Tag) as List<int>)[0];
            int prevCabRow = (((previousModule.Parent as Grid).Tag) as List<int>)[5];
            int prevCabCol = (((previousModule.Parent as Grid).Tag) as List<int>)[6];
            int prevModuleId = (previousModule.Tag as List<int>)[0];
            int prevModulePos = (previousModule.Tag as List<int>)[1];
            int newCabId = (((actualModule.Parent as Grid).Tag) as List<int>)[0];
            int newCabRow = (((actualModule.Parent as Grid).Tag) as List<int>)[5];
            int newCabCol = (((actualModule.Parent as Grid).Tag) as List<int>)[6];
            int newModuleId = (actualModule.Tag as List<int>)[0];
            int newModulePos = (actualModule.Tag as List<int>)[1];
            // Same cabinet, so only the module coordinates decide. A move that changes both
            // coordinates, or jumps more than one step, gives null.
            if(newCabId == prevCabId)
            {
                if(newModuleId == prevModuleId)
                {
                    if(newModulePos == prevModulePos-1)
                    {
                        return "T";
                    }
                    if(newModulePos == prevModulePos + 1)
                    {
                        return "B";
                    }
                    return null;
                }
                if(newModulePos == prevModulePos)
                {
                    if(newModuleId == prevModuleId-1)
                    {
                        return "L";
                    }
                    if(newModuleId == prevModuleId+1)
                    {
                        return "R";
                    }
                    return null;
                }
            }
            else
            {
                // Different cabinets, so only the cabinet position values decide, and the module
                // coordinates are ignored.
                if(newCabRow == prevCabRow)
                {
                    if (newCabCol == prevCabCol - 1)
                    {
                        return "T";
                    }
                    if (newCabCol == prevCabCol + 1)
                    {
                        return "B";
                    }
                    return null;
                }
                if(newCabCol == prevCabCol)
                {
                    if(newCabRow == prevCabRow-1)
                    {
                        return "L";
                    }
                    if(newCabRow == prevCabRow+1)
                    {
                        return "R";
                    }
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the module that getSelectedModule treats as the end of the run of dragged
        /// modules.
        /// </summary>
        private Grid getLastModule()
        {
            return getSelectedModule(false);
        }

        /// <summary>
        /// Row-major index. For example, with maxCols 4, row 2 and column 1 the result is 4*2+1 =
        /// 9.
        /// </summary>
        private int getModuleID(int column, int row, int maxCols)
        {
            return (maxCols * row) + column;

        }

        /// <summary>
        /// Finds the border on the adjacent module that shares this edge: the facing side, so "L"
        /// pairs with "R" and "T" pairs with "B". Returns null when there is no adjacent module, or
        /// when that module has no border on the facing side.
        /// </summary>
        private Border getNeighboringBorder(Border currentBorder)
        {
            string position = currentBorder.Tag.ToString();
            Grid module = getNeighboringModule(currentBorder);
            if (module != null)
            {
                foreach (UIElement child in module.Children)
                {
                    if (child.GetType() == typeof(Border))
                    {
                        Border border = child as Border;
                        string targetPosition = border.Tag.ToString();
                        switch (position)
                        {
                            case "L":
                                if (targetPosition == "R")
                                    return border;
                                break;
                            case "T":
                                if (targetPosition == "B")
                                    return border;
                                break;
                            case "R":
                                if (targetPosition == "L")
                                    return border;
                                break;
                            case "B":
                                if (targetPosition == "T")
                                    return border;
                                break;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Looks for the module next to the given border's side. It first searches the same cabinet
        /// for the module one column or row over, using Tag [0] as the column and [1] as the row.
        /// If none is found there, it moves to the neighboring cabinet.
        /// </summary>
        private Grid getNeighboringModule(Border currentBorder)
        {
            Grid moduleGrid = currentBorder.Parent as Grid;
            Grid cabinetGrid = moduleGrid.Parent as Grid;
            string position = currentBorder.Tag.ToString();
            Object moduleTag = moduleGrid.Tag;
            // Modules whose Tag is not a List<int> have no coordinates, so null is returned for
            // them.
            if (moduleTag.GetType() == typeof(List<int>))
            {
                List<int> currentModuleCoordinates = moduleTag as List<int>;
                int currentModuleColumn = currentModuleCoordinates[0];
                int currentModuleRow = currentModuleCoordinates[1];
                foreach (UIElement children in cabinetGrid.Children)
                {
                    if (children.GetType() == typeof(Grid))
                    {
                        Grid neighborModule = children as Grid;
                        if (neighborModule.Tag.GetType() == typeof(List<int>))
                        {
                            List<int> coordinates = neighborModule.Tag as List<int>;
                            int column = coordinates[0];
                            int row = coordinates[1];
                            switch (position)
                            {
                                case "L":
                                    if (column == currentModuleColumn - 1 && row == currentModuleRow)
                                        return neighborModule;
                                    break;
                                case "T":
                                    if (column == currentModuleColumn && row == currentModuleRow - 1)
                                        return neighborModule;
                                    break;
                                case "R":
                                    if (column == currentModuleColumn + 1 && row == currentModuleRow)
                                        return neighborModule;
                                    break;
                                case "B":
                                    if (column == currentModuleColumn && row == currentModuleRow + 1)
                                        return neighborModule;
                                    break;

                            }
                        }
                    }
                }
                // Nothing matched inside the cabinet, so the module must lie across a cabinet
                // edge. Cabinet Tag [1] to [4] hold the ids of the cabinets to the left, top,
                // right and bottom. The cabinet whose Tag [0] equals the id for this side is
                // searched with ModuleOnNeighborCabinet.
                if ((cabinetGrid.Tag != null) && (cabinetGrid.Tag.GetType() == typeof(List<int>)))
                {
                    //cheking for module making border with neighbor cabinet

                    int relativeCabColThreshold = ((cabinetGrid.Tag as List<int>)[1]);
                    int relativeCabRowThreshold = ((cabinetGrid.Tag as List<int>)[2]);
                    int relativeCabColThresholdRight = ((cabinetGrid.Tag as List<int>)[3]);
                    int relativeCabRowThresholdBottom = ((cabinetGrid.Tag as List<int>)[4]);
                    // Sibling cabinets are the other Grid children of the cabinet's parent Grid.
                    Grid panelWithCabinets = (cabinetGrid.Parent as Grid);

                    foreach (UIElement children in panelWithCabinets.Children)
                    {
                        if (children.GetType() == typeof(Grid))
                        {
                            Grid neighborCabinet = children as Grid;
                            Object myTagTypeHunterInNeighbor = neighborCabinet.Tag;
                            if (myTagTypeHunterInNeighbor.GetType() == typeof(List<int>))
                            {
                                int neighborCabId = (myTagTypeHunterInNeighbor as List<int>)[0];

                                switch (position)
                                {
                                    case "L":
                                        if (neighborCabId == relativeCabColThreshold)
                                            return ModuleOnNeighborCabinet(neighborCabinet, currentModuleCoordinates, position);
                                        break;
                                    case "T":
                                        if (neighborCabId == relativeCabRowThreshold)
                                            return ModuleOnNeighborCabinet(neighborCabinet, currentModuleCoordinates, position);
                                        break;
                                    case "R":
                                        if (neighborCabId == relativeCabColThresholdRight)
                                            return ModuleOnNeighborCabinet(neighborCabinet, currentModuleCoordinates, position);
                                        break;
                                    case "B":
                                        if (neighborCabId == relativeCabRowThresholdBottom)
                                            return ModuleOnNeighborCabinet(neighborCabinet, currentModuleCoordinates, position);
                                        break;

                                }

                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Maps the combo boxes to module counts 24, 48 or 88. Each combo's two indexes 0 and 1 stand
        /// for the values 0 and 2 of Enums.cs. With pixel pitch 2.5 (0), resolution 4K (2) falls back
        /// to 1 and gives 48. No selection (-1) gives 0.
        /// </summary>
        private int getResolution()
        {
            // A SelectedIndex of 0 or 1 is doubled into 0 or 2. A SelectedIndex of -1 becomes -2
            // and falls through to the default case.
            int resolutionSelection = cmbResolution.SelectedIndex * 2;
            int ppSelection = cmbPixelPitch.SelectedIndex * 2;
            if (ppSelection == 0 && resolutionSelection == 2)
            {
                resolutionSelection--;
            }
            // The value 1 is reached only through the decrement above. With two items in each
            // combo, every other value ends in the default case.
            switch (resolutionSelection)
            {
                case 0:
                    return 24;
                case 1:
                    return 48;
                case 2:
                    return 88;
                default:
                    return 0;
            }
        }
       
        /// <summary>
        /// Returns the first border on the module whose brush is neither highlightBrush nor
        /// unselectedBrush, so it has been painted as selected. Brushes are compared by reference,
        /// so only those two exact instances count as unselected.
        /// </summary>
        private Border getSelectedBorderOnModule(Grid currentModule)
        {
            foreach (UIElement current in currentModule.Children)
            {
                if (current.GetType() == typeof(Border))
                {
                    Border currentBorder = current as Border;
                    if ((currentBorder.BorderBrush != highlightBrush) && (currentBorder.BorderBrush != unselectedBrush))
                        return currentBorder;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks the module names in dragCount and keeps, as TargetModule, the one furthest toward
        /// the start (First) or the end (!First) of the run. Blank names are skipped. If dragCount
        /// is empty or holds only blanks, the result is a new, empty Grid whose Tag is null.
        /// </summary>
        private Grid getSelectedModule(bool First)
        {
            // The null Tag of this placeholder marks that no module has been taken yet. The first
            // valid module replaces it below.
            Grid TargetModule = new Grid();
            //Get first or last module
            foreach (string moduleName in dragCount)
            {
                bool Last = !First;
                #region sub selection
                if (!String.IsNullOrWhiteSpace(moduleName))
                {
                    // Module names are looked up in the window's name scope, so every entry in
                    // dragCount must be a registered name.
                    Grid module = this.FindName(moduleName) as Grid;
                    int moduleId = (module.Tag as List<int>)[0];
                    int modulePos = (module.Tag as List<int>)[1];
                    Grid cabinetGrid = module.Parent as Grid;
                    int cabArow = (cabinetGrid.Tag as List<int>)[5];
                    int cabArowThreshold = (cabinetGrid.Tag as List<int>)[6];

                    // Ends up holding the last border on this module that carries a selection
                    // brush.
                    Border selectedBorder = new Border();
                    foreach (UIElement child in module.Children)
                    {
                        if(child.GetType() == typeof(Border))
                        {
                            Brush borderBrush = (child as Border).BorderBrush;
                            if (borderBrush != unselectedBrush && borderBrush != highlightBrush)
                                selectedBorder = child as Border;
                        }
                    }
                    string dragBorderside = dragBorder.Tag.ToString();
                    string moduleBorderSide = selectedBorder.Tag.ToString();

                    // The first valid module becomes the starting candidate. Later modules replace
                    // it only when they lie further in the requested direction.
                    if (TargetModule.Tag == null)
                        TargetModule = module;

                    if (TargetModule.Tag != null)
                    {
                        Grid cabinet = TargetModule.Parent as Grid;
                        int cabRow = (cabinet.Tag as List<int>)[5];
                        int cabRowThreshold = (cabinet.Tag as List<int>)[6];
                        int tagId = (TargetModule.Tag as List<int>)[0];
                        int tagPos = (TargetModule.Tag as List<int>)[1];
                        #region cabinet selection is different
                        // A top or bottom edge is dragged sideways along a row, so only modules
                        // with the same [1] count. Within one cabinet a smaller [0] is further
                        // toward the start. Across cabinets, the cabinet whose Tag [5] is one
                        // lower with an equal [6] counts for First, and [5] one higher counts for
                        // the end.
                        if (dragBorderside == "T" || dragBorderside == "B")
                        {
                            if (First)
                            {
                                //Match: If is in the same cabinet and same row, or is in a neighboring cabinet and same row
                                if (cabinetGrid.Name == cabinet.Name && moduleId < tagId && modulePos == tagPos)
                                {
                                    TargetModule = module;//in the same cabinet
                                }
                                else if (cabArow == cabRow - 1 && cabArowThreshold == cabRowThreshold && modulePos == tagPos)
                                {
                                    TargetModule = module;//In the next cabinet
                                }
                            }
                            else if (Last)
                            {
                                //Match: If is in the same cabinet and same row, or is in a neighboring cabinet and same row
                                if (cabinetGrid.Name == cabinet.Name && moduleId > tagId && modulePos == tagPos)
                                {
                                    TargetModule = module;
                                }
                                else if (cabArow == cabRow + 1 && cabArowThreshold == cabRowThreshold && modulePos == tagPos)
                                {
                                    TargetModule = module;//In the next cabinet
                                }
                            }
                            continue;
                        }
                        #endregion
                        #region cabinet selection is different
                        // A left or right edge is dragged along a column, so only modules with the
                        // same [0] count. Within one cabinet [1] decides. Across cabinets, cabinet
                        // Tag [6] must differ by one, with an equal [5].
                        if (dragBorderside == "L" || dragBorderside == "R")
                        {
                            if (First)
                            {
                                //Match: If is in the same cabinet and same column, or is in a neighboring cabinet and same column
                                if (cabinetGrid.Name == cabinet.Name && modulePos < tagPos && moduleId == tagId)
                                {
                                    TargetModule = module;//in the same cabinet
                                }
                                else if (cabArowThreshold == cabRowThreshold - 1 && cabArow == cabRow && moduleId == tagId)
                                {
                                        TargetModule = module;//In the next cabinet
                                }
                            }
                            else if (Last)
                            {
                                //Match: If is in the same cabinet and same column, or is in a neighboring cabinet and same column
                                if (cabinetGrid.Name == cabinet.Name && modulePos > tagPos && moduleId == tagId)
                                {
                                    TargetModule = module;
                                }
                                else if (cabArowThreshold == cabRowThreshold + 1 && cabArow == cabRow && moduleId == tagId)
                                {
                                    TargetModule = module;
                                }
                            }
                            continue;
                        }
                        continue;
                        #endregion
                    }

                }
                #endregion
            }
            
            return TargetModule;
        }

    
        /// <summary>
        /// Returns the module's border whose Tag string equals side. Returns null when module is
        /// null or has no such border.
        /// </summary>
        private Border getSideBorderOnModule(string side, Grid module)
        {
            if (module != null)
            {
                foreach (UIElement child in module.Children)
                {
                    if (child.GetType() == typeof(Border))
                    {
                        Border border = (Border)child;
                        string position = border.Tag.ToString();
                        if (position == side)
                            return border;
                    }

                }
            }
            return null;
        }

        /// <summary>
        /// Decides whether entering a new module extends or shrinks the drag, and which border to
        /// toggle. dragDirection is fixed on the first hover that runs across the dragged edge. A
        /// "T" or "B" edge takes "L" or "R", and an "L" or "R" edge takes "T" or "B". A move along
        /// the edge leaves dragDirection null.
        /// </summary>
        private void HandleDragDirection(Border targetBorder, string hoverDirection)
        {
            Grid targetModule = targetBorder.Parent as Grid;
            string draggedBorderSide = dragBorder.Tag.ToString();
            if (hoverDirection != null)
            {
                #region assign dragDirection
                if (dragDirection == null)
                {
                    if ((draggedBorderSide == "T" || draggedBorderSide == "B") && (hoverDirection == "L" || hoverDirection == "R"))
                        dragDirection = hoverDirection; //start drag left or right
                    if ((draggedBorderSide == "L" || draggedBorderSide == "R") && (hoverDirection == "T" || hoverDirection == "B"))
                        dragDirection = hoverDirection;//start drag top or bottom
                }
                #endregion

                // Moving the same way as the drag, or back against it, toggles a border. That is
                // the target border when the drag began by selecting, or when it is deselecting.
                // It is previousBorder when it began on a selected border and is selecting. Hovers
                // that do not match either direction change nothing but previousHover.
                if (hoverDirection == dragDirection && dragCount.Count > 0)
                {
                    if (startedBySelecting)
                        BorderToggleHandler(targetBorder);
                    else if (!startedBySelecting && dragSelection == true)
                        BorderToggleHandler(previousBorder);
                    else if (!startedBySelecting && dragSelection == false)
                        BorderToggleHandler(targetBorder);

                }
                else if (hoverDirection == OppositeDirection(dragDirection))
                {
                    if (startedBySelecting)
                        BorderToggleHandler(targetBorder);
                    else if (!startedBySelecting && dragSelection == true)
                        BorderToggleHandler(previousBorder);
                    else if (!startedBySelecting && dragSelection == false)
                        BorderToggleHandler(targetBorder);
                }
                previousHover = hoverDirection; //always at the end of the tests
            }
        }

        /// <summary>
        /// Only a module entered while the left button is held, during a drag, with at least one
        /// module already in dragCount, is passed on to FirstOrLastModuleHandler.
        /// </summary>
        private void ModuleEnter(object sender, MouseEventArgs e)
        {
            if (sender.GetType() == typeof(Grid) && dragBorder != null)
            {
                Grid targetModule = (Grid)sender;
                if (e.LeftButton == MouseButtonState.Pressed && currentlyDragging == true && dragCount.Count > 0)
                {
                    FirstOrLastModuleHandler(targetModule);
                }
            }
        }

        /// <summary>
        /// Finds the module in the neighboring cabinet that faces the given module across the
        /// cabinet edge. Left and right shift the column by 3, and top and bottom shift the row by
        /// 5, with the other coordinate unchanged. For example, a module at column 0, row 2 with
        /// border "L" matches column 3, row 2 in the left cabinet. A module at row 0 with border
        /// "T" matches row 5 in the top cabinet.
        /// </summary>
        private Grid ModuleOnNeighborCabinet(Grid NeighborCabinet, List<int> coordinates, string borderPosition)
        {
            int colThreshold = coordinates[0];
            int rowThreshold = coordinates[1];
            foreach (UIElement module in NeighborCabinet.Children)
            {
                if (module.GetType() == typeof(Grid))
                {
                    Grid neighborModule = module as Grid;
                    object moduleTag = neighborModule.Tag;
                    if (moduleTag.GetType() == typeof(List<int>))
                    {
                        List<int> neighborModuleCoordinates = moduleTag as List<int>;
                        int neighborModuleColumn = neighborModuleCoordinates[0];
                        int neighborModuleRow = neighborModuleCoordinates[1];
                        switch (borderPosition)
                        {
                            case "L":
                                if (neighborModuleColumn == colThreshold + 3 && neighborModuleRow == rowThreshold)
                                    return neighborModule;
                                break;
                            case "T":
                                if (neighborModuleColumn == colThreshold && neighborModuleRow == rowThreshold + 5)
                                    return neighborModule;
                                break;
                            case "R":
                                if (neighborModuleColumn == colThreshold - 3 && neighborModuleRow == rowThreshold)
                                    return neighborModule;
                                break;
                            case "B":
                                if (neighborModuleColumn == colThreshold && neighborModuleRow == rowThreshold - 5)
                                    return neighborModule;
                                break;

                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Centers the overview rectangle on the mouse point, keeps it inside the part of the
        /// mirror that maps to the zoomed view, and scrolls edgeScroller to match.
        /// </summary>
        private void moveRectangleByMouse(Point mousePosition)
        {
            if (sdrZoom != null && edgeDragZoomRectangle != null)
            {
                    double xPos = mousePosition.X - edgeDragZoomRectangle.Width / 2;
                    double yPos = mousePosition.Y - edgeDragZoomRectangle.Height / 2;

                    Point positionRelativeToMirror = edgeDragZoomRectangle.TransformToAncestor(edgeGridMirror).Transform(new Point(0, 0));
                    // The slider holds a percentage, so 200 gives zoom 2.
                    double zoom = sdrZoom.Value / 100;
                    double ActualHeight = edgeGrid.ActualHeight / zoom;
                    double ActualWidth = edgeGrid.ActualWidth / zoom;

                    // The visible work area, in unscaled units, cannot exceed the canvas.
                    ActualHeight = ActualHeight > canvasHeight ? canvasHeight : ActualHeight;
                    ActualWidth = ActualWidth > canvasWidth ? canvasWidth : ActualWidth;

                    // How many visible areas fit into the canvas. For example, with canvasHeight
                    // 1000 and 250 visible, this is 4. With mirrorHeight 200 that leaves 50 mirror
                    // units, and a rectangle 20 high can then move between 0 and 30.
                    double yPixelWork = canvasHeight / ActualHeight;
                    double xPixelWork = canvasWidth / ActualWidth;

                    double yPixelMirror = mirrorHeight / yPixelWork;
                    double xPixelMirror = mirrorWidth / xPixelWork;

                    double xRange = xPixelMirror - edgeDragZoomRectangle.Width;
                    double yRange = yPixelMirror - edgeDragZoomRectangle.Height;

                    if (xPos < 0) { xPos = 0; }
                    // A negative range, from a rectangle larger than the reachable area, is raised
                    // to 0 so the rectangle stays at the origin.
                    if (xRange < 0) { xRange = 0; }

                    if (xPos > xRange) { xPos = xRange; }

                    if (yPos < 0) { yPos = 0; }
                    if (yRange < 0) { yRange = 0; }

                    if (yPos > yRange) { yPos = yRange; }


                    // Rectangle position is turned into a scroll offset by a fixed ratio
                    // multiplied by the zoom. For example, yPos 7 at zoom 2 gives 7*(40/7)*2 = 80.
                    double yPixelScrollMap = (40 / 7.0) * zoom;
                    double xPixelScrollMap = (40 / 7.0) * zoom;

                    double vertOff = yPos * yPixelScrollMap;
                    double horizOff = xPos * xPixelScrollMap;

                    // A rectangle's Width or Height is NaN until it is set in WPF, which makes
                    // these offsets NaN. Scrolling is then skipped, but the rectangle is still
                    // moved.
                    if (double.IsNaN(vertOff) == false && double.IsNaN(horizOff) == false)
                    {
                        edgeScroller.ScrollToVerticalOffset(vertOff);
                        edgeScroller.ScrollToHorizontalOffset(horizOff);
                    }

                    edgeDragZoomRectangle.RenderTransform = new TranslateTransform(xPos, yPos);
            }
        }
        /// <summary>
        /// Returns the side opposite to "T", "B", "L" or "R", and null for any other value,
        /// including null.
        /// </summary>
        private string OppositeDirection(string direction)
        {
            switch (direction)
            {
                case "T":
                    return "B";
                case "B":
                    return "T";
                case "L":
                    return "R";
                case "R":
                    return "L";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Rebuilds the cabinet layout after the resolution changes. Saved edge data is dropped,
        /// the cabinets are created again, and selection and controls are reset.
        /// </summary>
        private void resolutionChanged()
        {
            cabinetsConfigurationData = new List<Cabinet>();
            CreateCabinets();
            edgeSelectionReset();
            disableCC_Controls();

            if (sdrZoom != null && edgeDragZoomRectangle != null)
            {
                // A slider value of 1 is a zoom of 0.01, applied through sliderZoom before the
                // rectangle is moved to the top-left. A point of (1,1) minus half the rectangle
                // size is normally negative, so the position is clamped to 0.
                sdrZoom.Value = 1;
                sliderZoom(sdrZoom);
                moveRectangleByMouse(new Point(1, 1));
            }

            // The cabinet toggles stay usable only while rBtnCorrectionCabinet is checked.
            if(rBtnCorrectionCabinet.IsChecked.Value == false)
            {
                foreach (ToggleButton cab in findAllCabinets())
                {
                    cab.IsEnabled = false;
                }
            }

            // Handlers are attached according to the tab shown when this runs. ColorCalibration
            // wires up all three color handlers on the cabinets, and EdgeCorrection wires up only
            // the Checked handler on the edge cabinets.
            SelectedTab selected = (SelectedTab)tabControl.SelectedIndex;

            if(selected.Equals(SelectedTab.ColorCalibration))
            {
                foreach (ToggleButton cab in findAllCabinets())
                {
                    cab.Checked += btnCabinet_Color_Checked;
                    cab.Unchecked += btnCabinet_Color_Unchecked;
                    cab.Click += btnCabinet_Color_Click;
                }
            }

            if (selected.Equals(SelectedTab.EdgeCorrection))
            {
                foreach (ToggleButton cab in findAllCabinetsEdge())
                {
                    cab.Checked += btnCabinet_Edge_Checked;
                }
            }
        }

        /// <summary>
        /// Flips dragDirection and dragSelection. dragSelection is compared with null elsewhere,
        /// and negating a null bool? gives null, so a null value stays null. The hoverDirection
        /// argument is not read.
        /// </summary>
        private void reverseDragDirection(string hoverDirection)
        {
            dragDirection = OppositeDirection(dragDirection);
            dragSelection = !dragSelection;
        }

        /// <summary>
        /// Writes one border's state into cabinetsConfigurationData: 0 for the side when save is
        /// true, -1 when false. Cabinets are matched on cabinet Tag [0], and modules on module Tag
        /// [2], which is separate from the [0]/[1] coordinates. An empty Tag list gives -1 for that
        /// id.
        /// </summary>
        private void SaveSelectedBorder(Border currentBorder, bool save)
        {
            string borderSide = currentBorder.Tag as string;
            Grid module = currentBorder.Parent as Grid;
            List<int> moduleCoordinates = module.Tag as List<int>;
            List<int> cabinetModulesRowsCols = (module.Parent as Grid).Tag as List<int>;
            int cabinetId = cabinetModulesRowsCols.Count > 0 ? cabinetModulesRowsCols[0] : -1;
            int moduleId = moduleCoordinates.Count > 0 ? moduleCoordinates[2] : -1;
            bool isCabinetInConfigData = false;
            bool isModuleInConfigData = false;
            // When the cabinet and module are already stored, the side is updated in place, so
            // deselecting leaves an entry holding -1 rather than removing it.
            foreach (Cabinet cabinet in cabinetsConfigurationData)
            {
                if (cabinet.cabinetId == cabinetId)
                {
                    isCabinetInConfigData = true;
                    foreach (Module mod in cabinet.module)
                    {
                        if (mod.moduleId == moduleId)
                        {
                            isModuleInConfigData = true;
                            switch (borderSide)
                            {
                                case "L":
                                    mod.edgeLeft = save ? 0 : -1;
                                    break;
                                case "T":
                                    mod.edgeTop = save ? 0 : -1;
                                    break;
                                case "R":
                                    mod.edgeRight = save ? 0 : -1;
                                    break;
                                case "B":
                                    mod.edgeBottom = save ? 0 : -1;
                                    break;

                            }
                        }
                    }
                }
            }
            // An unknown cabinet gets a new cabinet holding one module. It is added only when
            // saving, so deselecting a border that was never stored leaves the data unchanged.
            if (!isCabinetInConfigData)
            {
                Module newModule = new Module();
                Cabinet newCabinet = new Cabinet();
                newCabinet.cabinetId = cabinetId;
                newModule.moduleId = moduleId;
                switch (borderSide)
                {
                    case "L":
                        newModule.edgeLeft = save ? 0 : -1;
                        break;
                    case "T":
                        newModule.edgeTop = save ? 0 : -1;
                        break;
                    case "R":
                        newModule.edgeRight = save ? 0 : -1;
                        break;
                    case "B":
                        newModule.edgeBottom = save ? 0 : -1;
                        break;

                }
                newCabinet.module.Add(newModule);
                if (save)
                    cabinetsConfigurationData.Add(newCabinet);
            }
            else if (isCabinetInConfigData && !isModuleInConfigData)
            {
                foreach (Cabinet cabinet in cabinetsConfigurationData)
                {
                    if (cabinet.cabinetId == cabinetId)
                    {
                        Module newModule = new Module();
                        newModule.moduleId = moduleId;
                        switch (borderSide)
                        {
                            case "L":
                                newModule.edgeLeft = save ? 0 : -1;
                                break;
                            case "T":
                                newModule.edgeTop = save ? 0 : -1;
                                break;
                            case "R":
                                newModule.edgeRight = save ? 0 : -1;
                                break;
                            case "B":
                                newModule.edgeBottom = save ? 0 : -1;
                                break;

                        }
                        if (save) cabinet.module.Add(newModule);
                    }
                }
            }
        }

        /// <summary>
        /// Marks a border as selected. The call returns without change when beyondFirstOrLast
        /// rejects the border.
        /// </summary>
        private void selectBorder(Border currentBorder)
        {
            bool beyondLast = beyondFirstOrLast(currentBorder);
            if (beyondLast == true) return;
            // A border not already painted with one of the four side brushes is newly selected, so
            // its module name goes into dragCount. The Contains check keeps each module in the
            // list once, even when several of its sides are selected.
            if (currentBorder.BorderBrush != brushLeft &&
                currentBorder.BorderBrush != brushRight &&
                currentBorder.BorderBrush != brushBottom &&
                currentBorder.BorderBrush != brushTop)
            {
                Grid module = currentBorder.Parent as Grid;
                string moduleName = module.Name;
                if (!dragCount.Contains(moduleName))
                    dragCount.Add(moduleName);
            }
            // Each side has its own brush. getSelectedModule and getSelectedBorderOnModule
            // recognize a selection by a brush other than highlightBrush and unselectedBrush.
            switch (currentBorder.Tag.ToString())
            {
                case "L":
                    currentBorder.BorderBrush = brushLeft;
                    break;
                case "T":
                    currentBorder.BorderBrush = brushTop;
                    break;
                case "R":
                    currentBorder.BorderBrush = brushRight;
                    break;
                case "B":
                    currentBorder.BorderBrush = brushBottom;
                    break;
            }

            // Apply is enabled only when the offset is nonzero. Reset and the offset and step
            // controls are enabled by any selection.
            if (!btnColorCorrectionApply.IsEnabled && iudOffeset.Value != 0)
                ToggleApplyButton(true);
            if (!btnColorCorrectionReset.IsEnabled)
                ToggleResetButton(true);

            if (!iudOffeset.IsEnabled)
                iudOffeset.IsEnabled = true;
            if (!rBtnMultiUnit50.IsEnabled)
                rBtnMultiUnit50.IsEnabled = true;
            if (!rBtnMultiUnit100.IsEnabled)
                rBtnMultiUnit100.IsEnabled = true;
            if (!rBtnMultiUnit200.IsEnabled)
                rBtnMultiUnit200.IsEnabled = true;

            SaveSelectedBorder(currentBorder, true);
            if (btnColorCorrectionApply != null && iudOffeset.Value != 0)
                ToggleApplyButton(true);
        }

        /// <summary>
        /// Applies the slider zoom to the child of edgeGrid named "mainGrid" and resizes the
        /// overview rectangle to the mirror size divided by the zoom. For example, at zoom 2 the
        /// rectangle is half the mirror in each dimension.
        /// </summary>
        private void sliderZoom(Slider oSlider)
        {
            if (sdrZoom != null && edgeGrid != null && edgeDragZoomRectangle != null)
            {
                foreach (UIElement child in edgeGrid.Children) //like getting parents from cab to module get the mainGrid from the edgeGrid
                {
                    if (child.GetType() == typeof(Grid) && (child as Grid).Name == "mainGrid")
                    {
                        Grid mainGrid = child as Grid;
                        ScaleTransform transf = mainGrid.LayoutTransform as ScaleTransform;
                        double zoom = sdrZoom.Value / 100;
                        double ActualHeight = edgeGrid.ActualHeight / zoom;
                        double ActualWidth = edgeGrid.ActualWidth / zoom;

                        ActualHeight = ActualHeight > canvasHeight ? canvasHeight : ActualHeight;
                        ActualWidth = ActualWidth > canvasWidth ? canvasWidth : ActualWidth;

                        double yPixelMirror = mirrorHeight;
                        double xPixelMirror = mirrorWidth;

                        double newHeight = yPixelMirror / zoom;
                        double newWidth = xPixelMirror / zoom;

                        edgeDragZoomRectangle.Height = newHeight;
                        edgeDragZoomRectangle.Width = newWidth;

                        // On first use there is no ScaleTransform yet, so one is created and
                        // mainGrid is capped at the canvas size. The rectangle is then set back to
                        // the full mirror size, replacing the size just computed.
                        if (transf == null)
                        {
                            mainGrid.LayoutTransform = new ScaleTransform(zoom, zoom);
                            mainGrid.MaxHeight = canvasHeight;
                            mainGrid.MaxWidth = canvasWidth;
                            edgeDragZoomRectangle.Height = mirrorHeight;
                            edgeDragZoomRectangle.Width = mirrorWidth;

                        }
                        else if (transf.HasAnimatedProperties == false)
                        {
                            transf.ScaleX = zoom;
                            transf.ScaleY = zoom;
                        }


                    }
                }
            }
        }

        /// <summary>
        /// Begins a drag on the border under the pointer. dragSelection is true when the border is
        /// unselected or only highlighted, so the drag selects. It is false when the border is
        /// already selected, so the drag deselects. dragBorder, previousBorder and previousModule
        /// are recorded here and later read by getHoverDirection, HandleDragDirection and
        /// getSelectedModule.
        /// </summary>
        private void StartEdgeSelection(Border hoveredBorder)
        {
            currentlyDragging = true;
            if (hoveredBorder.BorderBrush == highlightBrush || hoveredBorder.BorderBrush == unselectedBrush)
                dragSelection = true;
            else
                dragSelection = false;
            BorderToggleHandler(hoveredBorder);
            // After a deselecting toggle the start border is painted with highlightBrush, so it
            // still shows as the drag origin.
            if (dragSelection == false || dragSelection == null)
                hoveredBorder.BorderBrush = highlightBrush;
            dragBorder = hoveredBorder;
            previousBorder = hoveredBorder;
            previousModule = hoveredBorder.Parent as Grid;
        }

        /// <summary>
        /// Selects the border when dragSelection is true. It deselects when dragSelection is false
        /// or null.
        /// </summary>
        private void  ToggleBorder(Border currentBorder)
        {
            if (dragSelection == true)
            {
                selectBorder(currentBorder);
                
            }
            else
            {
                UnselectBorder(currentBorder);
                
            }
        }

        /// <summary>
        /// An edge between two modules is drawn by a border on each side, so the matching border on
        /// the adjacent module, when there is one, is toggled the same way.
        /// </summary>
        private void ToggleBorderAndNeighbor(Border clickedBorder)
        {
            ToggleBorder(clickedBorder);
            Border connectedBorder = getNeighboringBorder(clickedBorder);
            if (connectedBorder != null) ToggleBorder(connectedBorder);
        }
    }
}
