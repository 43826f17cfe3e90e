/*
 * Picks, for one hover event during a border drag across a grid of modules, which module border
 * the current run should grow to or give up at its first or last module, and passes that border to
 * HandleDragDirection. Positions come from List<int> tags: a module tag holds the values read as
 * index, modCol and modRow, and a parent tag holds the number used in module names, the numbers of
 * the parents reached when crossing each edge, and the parent's position on each axis. The code
 * branches on the dragged border's side, the hover direction against the stored drag direction,
 * dragSelection and startedBySelecting. Each leaf builds a module name for FindName, may point
 * previousBorder at a skipped module, and a boundary check can then cancel the target. The window
 * fields dragSelection, dragDirection, previousBorder and previousModule are read and rewritten
 * here, so calls must come in hover order with previousModule already set.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Xml.Serialization;
using ColorExpertCinemaModel;

namespace ColorExpertCinema
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Needs previousModule to be non-null on entry, because its Parent is read first, and
        /// needs previousBorder to be set and placed in a Grid whenever a target survives to the
        /// end, because its parent's Name is read there. The hovered module, the first and last
        /// modules and all three parents must carry List&lt;int&gt; tags long enough for the
        /// indexes used below. An `as` cast that yields null, or a list that is too short, makes
        /// the indexer throw before any branch runs.
        /// </summary>
        private void FirstOrLastModuleHandler(Grid hoveredModule)
        {
            // previousModule holds the module handled by the previous call. It is overwritten at
            // the very end of this method, so here it still refers to the earlier hover.
            Grid currentModuleParent = (previousModule.Parent as Grid);
            Grid hoveredModuleParent = (hoveredModule.Parent as Grid);

            // Module tag layout: element 0 is the module's index inside its parent, element 1 is
            // modCol and element 2 is modRow. The wrap cases below treat indexes 0 to 3 as one
            // parent's horizontal span and modCol 0 to 5 as its vertical span, so index 3 sits
            // next to index 0 of the following parent, and column 5 sits next to column 0.
            int index = (hoveredModule.Tag as List<int>)[0];
            int modCol = (hoveredModule.Tag as List<int>)[1];
            int modRow = (hoveredModule.Tag as List<int>)[2];

            // Parent tag layout as this method uses it: element 0 is the number placed after the
            // first C in module names. Elements 1 and 3 give the name suffix of the parent looked
            // up when crossing left and right, and elements 2 and 4 do the same for up and down.
            // Elements 5 and 6 are compared for equality or a difference of one, so they act as
            // the parent's horizontal and vertical position.
            List<int> hmp = (hoveredModuleParent.Tag as List<int>);

            // The tag of the dragged border picks the axis. T or B sends this hover through the
            // left/right logic, and L or R through the top/bottom logic. Any other value skips
            // both, so no target is chosen and edgeCorrectionValue stays at -99.
            string dragSide = dragBorder.Tag.ToString();

            // The first and last modules mark the two ends of the current run. Every case below
            // measures the hovered module's index or column, and its parent position, against one
            // of these two ends.
            Grid firstModule = getFirstModule();
            Grid firstModuleParent = (firstModule.Parent as Grid);

            // The side tag of each end's selected border is passed to getSideBorderOnModule
            // whenever a target is taken on that end's side. In this way the target module is
            // asked for a border on the same side as the run's existing selection.
            Border firstModuleBorder = getSelectedBorderOnModule(firstModule);
            string firstModuleBorderSide = firstModuleBorder.Tag.ToString();

            // fmp and lmp, read just below, are the tags of the first and last modules' parents.
            // Their elements 5 and 6 give the reference positions against which hmp is compared.
            int firstIndex = (firstModule.Tag as List<int>)[0];
            int firstModCol = (firstModule.Tag as List<int>)[1];
            int firstModRow = (firstModule.Tag as List<int>)[2];
            List<int> fmp = (firstModuleParent.Tag as List<int>);

            Grid lastModule = getLastModule();
            Grid lastModuleParent = (lastModule.Parent as Grid);

            Border lastModuleBorder = getSelectedBorderOnModule(lastModule);
            string lastModuleBorderSide = lastModuleBorder.Tag.ToString();

            int lastIndex = (lastModule.Tag as List<int>)[0];
            int lastModCol = (lastModule.Tag as List<int>)[1];
            int lastModRow = (lastModule.Tag as List<int>)[2];
            List<int> lmp = (lastModuleParent.Tag as List<int>);

            // The branches below compare this value with L, R, T and B only. Any other value, null
            // included, matches none of them, so nothing is targeted and only previousModule is
            // updated.
            string hoverDirection = getHoverDirection(hoveredModule);
            // targetModule and targetBorder stay null unless a case matches. Both must be non-null
            // at the end for HandleDragDirection to run. tempParent is the parent whose tag the
            // boundary checks compare against fmp or lmp.
            Grid targetModule = null;
            Grid tempParent = null;
            Border targetBorder = null;
            // t is reused as scratch for whichever parent tag a case has just looked up. Cases
            // often read it, rebind tempParent and then read it again, so its value always belongs
            // to the most recent lookup.
            List<int> t;

            // The label that shows edgeCorrectionValue is made visible only while
            // DeviceMonitor.isDebug is set. It is hidden otherwise, although its content is still
            // written further down.
            edgeCorrectionDebugLBL.Visibility = DeviceMonitor.isDebug ? Visibility.Visible : Visibility.Hidden;

            // A lock means the pointer has turned back, with the new hover direction being the
            // opposite of previousHover. selectionIsLocked also requires dragSelection to be true,
            // and deselectionIsLocked requires it to be false. Both are false whenever either
            // direction is null.
            bool selectionIsLocked = hoverDirection != null && previousHover != null ? (hoverDirection == OppositeDirection(previousHover) && dragSelection == true) : false;
            bool deselectionIsLocked = hoverDirection != null && previousHover != null ? hoverDirection == OppositeDirection(previousHover) && dragSelection == false : false;

            // moduleThickness sets the dragCount thresholds used here and at the end. With a value
            // of 2, a locked selection turns into deselection only once dragCount holds more than
            // 3 entries. The start-of-drag and switch-back checks fire at exactly 3 entries.
            int moduleThickness = Convert.ToInt32(selectNeighbor.Value);

            // switch selection to false if these conditions are met to initiate deselection sequence
            if (deselectionIsLocked) dragSelection = true; else if (selectionIsLocked && dragCount.Count > moduleThickness + 1) dragSelection = false;

            // base condition for formula is -99, meaning no valid calculation
            double edgeCorrectionValue = -99;
            // True only at the exact count 1 + moduleThickness, and only in a drag that started by
            // selecting. Clearing dragDirection at that moment lets the axis block below take the
            // current hover direction as the drag direction again.
            bool equilibriumIsSimoultaneousSelection = dragCount.Count == 1 + moduleThickness && startedBySelecting;

            // failsafe when dealing with invalid drags
            if (equilibriumIsSimoultaneousSelection) dragDirection = null;

            // Horizontal pass. index and parent element 5 locate modules here. A move between
            // index 3 of one parent and index 0 of the neighbour is handled by looking the
            // neighbour up through element 1 (left) or element 3 (right).
            if (dragSide == "T" || dragSide == "B")
            {
                // Because | binds tighter than &&, this reads as dragDirection == null && (L or
                // R), which matches the vertical version below. The first left or right hover
                // after dragDirection is cleared sets the direction for the rest of the drag.
                if (dragDirection == null && hoverDirection == "L" | hoverDirection == "R") dragDirection = hoverDirection;

                // hoving to the LEFT
                if (hoverDirection == "L")
                {
                    // A left hover that is the opposite of the stored drag direction means the
                    // pointer has reversed. Most cases here measure from the last module, the end
                    // the pointer is moving back over.
                    if (hoverDirection == OppositeDirection(dragDirection))
                    {
                        // The hovered module lies in a parent at the same horizontal position as
                        // the last module's parent.
                        if (hmp[5] == lmp[5])
                        {
                            tempParent = lastModuleParent;

                            if (dragSelection == false)
                            {
                                if (startedBySelecting)
                                {
                                    // Retreating in a drag that started by selecting. When the
                                    // pointer is one index short of the last module, the last
                                    // module itself becomes the target. Example: with lastIndex 2,
                                    // hovering index 1 targets index 2 with value 0.8.
                                    if (index == lastIndex - 1)
                                    {
                                        targetModule = lastModule;
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 0.8;
                                    }
                                }
                                else if (!startedBySelecting)
                                {
                                    // In a drag that started by deselecting, the same retreat
                                    // targets the last module only when the pointer is on it, so
                                    // index must equal lastIndex.
                                    if (index == lastIndex)
                                    {
                                        tempParent = lastModuleParent;

                                        targetModule = lastModule;
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 0.81;
                                    }
                                }
                            }
                            else if (dragSelection == true)
                            {
                                if (startedBySelecting)
                                {
                                    // Selecting leftward from a last module at index 0 must cross
                                    // into the parent named by lmp[1], and the target is index 3
                                    // there in the last module's column. If that parent is not
                                    // found, the case leaves targetModule null.
                                    if (lastIndex == 0)
                                    {
                                        tempParent = FindName("C" + lmp[1]) as Grid;
                                        if (tempParent != null)
                                        {
                                            t = tempParent.Tag as List<int>;
                                            targetModule = FindName("C" + t[0] + "C" + 3 + "R" + lastModCol) as Grid;
                                            targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                            edgeCorrectionValue = 0.9;
                                        }
                                    }
                                    else
                                    {
                                        // Otherwise the target is the index just before the last
                                        // module, in the same parent. Example: lastIndex 2 builds
                                        // the name C{t[0]}C1R{lastModCol}.
                                        tempParent = lastModuleParent;
                                        t = tempParent.Tag as List<int>;
                                        targetModule = FindName("C" + t[0] + "C" + (lastIndex - 1) + "R" + lastModCol) as Grid;
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 1;
                                    }
                                }
                                else if (!startedBySelecting)
                                {
                                    // On the last module's own index, only the debug value is set,
                                    // taking the value of fontSizeMultiplier. The first-parent
                                    // test right after can replace it.
                                    if (index == lastIndex)
                                    {
                                        edgeCorrectionValue = fontSizeMultiplier;
                                    }
                                    if (hmp[5] == fmp[5])
                                    {
                                        tempParent = firstModuleParent;
                                        t = tempParent.Tag as List<int>;
                                        // Two-step case. The hovered module is two before the
                                        // first module, so previousBorder goes to the module in
                                        // between and targetBorder goes to the hovered one.
                                        // Example: with firstIndex 3 and hovering index 1,
                                        // previousBorder is on index 2 and the target is index 1.
                                        if (index == firstIndex - 2)
                                        {
                                            targetModule = FindName("C" + fmp[0] + "C" + (firstIndex - 1) + "R" + firstModCol) as Grid;
                                            previousBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                            targetModule = FindName("C" + fmp[0] + "C" + (firstIndex - 2) + "R" + firstModCol) as Grid;
                                            targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                            edgeCorrectionValue = 1.2;
                                        }
                                    }
                                }
                            }
                        }
                        else if (hmp[5] == lmp[5] - 1)
                        {
                            // Entering the parent just before the last one turns a drag that
                            // started by deselecting into a selecting drag, before the cases below
                            // are chosen.
                            if (dragSelection == false && hoverDirection == OppositeDirection(dragDirection) && startedBySelecting == false) dragSelection = true;

                            if (dragSelection == false)
                            {
                                tempParent = lastModuleParent;
                                if (startedBySelecting)
                                {
                                    targetModule = lastModule;
                                    // Index 3 is the far end of the previous parent and lastIndex
                                    // 0 the near end of the last parent. The two sit next to each
                                    // other across the parent boundary, so a deselecting drag that
                                    // started by selecting targets the last module.
                                    if (index == 3 && lastIndex == 0)
                                    {
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 1.9;
                                    }
                                }
                            }
                            else
                            {
                                if (!startedBySelecting)
                                {
                                    // Wrap cases measured from the first module. With firstIndex 1
                                    // and hovering index 3, the target is index 0 of the first
                                    // module's parent. With firstIndex 0 and hovering index 2, the
                                    // target is index 3 of the module name built from fmp[1].
                                    if (index == 3 && firstIndex == 1)
                                    {
                                        tempParent = firstModuleParent;
                                        t = tempParent.Tag as List<int>;
                                        targetModule = FindName("C" + t[0] + "C" + 0 + "R" + firstModCol) as Grid;
                                        targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 6;
                                    }
                                    else if (index == 2 && firstIndex == 0)
                                    {
                                        tempParent = firstModuleParent;
                                        t = tempParent.Tag as List<int>;
                                        targetModule = FindName("C" + fmp[1] + "C" + 3 + "R" + firstModCol) as Grid;
                                        targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 6.1;
                                    }
                                }
                                // tempParent is reassigned here whatever happened above. Any
                                // target from the 6 or 6.1 cases is therefore checked against the
                                // parent named by lmp[1], and any match below replaces it. If that
                                // lookup fails, tempParent is null and the boundary check after
                                // this branch is skipped.
                                tempParent = FindName("C" + lmp[1]) as Grid;
                                if (tempParent != null)
                                {
                                    t = tempParent.Tag as List<int>;
                                    // Crossing back over the boundary: a last module at index 0
                                    // and a hovered index 3 make index 3 of the lmp[1] parent the
                                    // target.
                                    if (index == 3 && lastIndex == 0)
                                    {
                                        targetModule = FindName("C" + t[0] + "C" + 3 + "R" + lastModCol) as Grid;
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 2;
                                    }
                                    else if (t[0] == fmp[0] && firstIndex >= 1)
                                    {
                                        targetModule = FindName("C" + t[0] + "C" + (firstIndex - 1) + "R" + firstModCol) as Grid;
                                        targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 2.1;

                                        if (!startedBySelecting) previousBorder = targetBorder;
                                    }
                                    else if (!startedBySelecting)
                                    {
                                        // Two-step wraps into the parent before the first. With
                                        // firstIndex 1 and hovering 3, previousBorder is index 0
                                        // of the first module's parent and the target is index 3
                                        // of the fmp[1] parent. With firstIndex 0 and hovering 2,
                                        // previousBorder is index 3 and the target is index 2,
                                        // both in the fmp[1] parent.
                                        if (hmp[5] == fmp[5] - 1)
                                        {
                                            tempParent = FindName("C" + fmp[1]) as Grid;
                                            if (tempParent != null)
                                            {
                                                t = tempParent.Tag as List<int>;
                                                if (index == 3 && firstIndex == 1)
                                                {
                                                    targetModule = FindName("C" + fmp[0] + "C" + 0 + "R" + lastModCol) as Grid;
                                                    previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                                    targetModule = FindName("C" + t[0] + "C" + index + "R" + lastModCol) as Grid;
                                                    targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                                    edgeCorrectionValue = 2.11;
                                                }
                                                else if (index == 2 && firstIndex == 0)
                                                {
                                                    targetModule = FindName("C" + t[0] + "C" + 3 + "R" + lastModCol) as Grid;
                                                    previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                                    targetModule = FindName("C" + t[0] + "C" + index + "R" + lastModCol) as Grid;
                                                    targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                                    edgeCorrectionValue = 2.12;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (!startedBySelecting)
                        {
                            if (hmp[5] == fmp[5] - 1)
                            {
                                tempParent = FindName("C" + fmp[1]) as Grid;
                                if (tempParent != null)
                                {
                                    t = tempParent.Tag as List<int>;
                                    // Same two-step wraps as 2.11 and 2.12, reached without the
                                    // lmp[1] lookup. In each, previousBorder marks the module
                                    // between the first and the hovered one on the other side of
                                    // the boundary.
                                    if (index == 3 && firstIndex == 1)
                                    {
                                        targetModule = FindName("C" + fmp[0] + "C" + 0 + "R" + lastModCol) as Grid;
                                        previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        targetModule = FindName("C" + t[0] + "C" + index + "R" + lastModCol) as Grid;
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 2.2;
                                    }
                                    else if (index == 2 && firstIndex == 0)
                                    {
                                        targetModule = FindName("C" + t[0] + "C" + 3 + "R" + lastModCol) as Grid;
                                        previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        targetModule = FindName("C" + t[0] + "C" + index + "R" + lastModCol) as Grid;
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 2.3;
                                    }
                                }
                            }
                            else if (hmp[5] == fmp[5])
                            {
                                // Same parent as the first module. previousBorder goes on
                                // firstIndex - 1 and the target on firstIndex - 2, and the hovered
                                // index is not compared here. Example: with firstIndex 3,
                                // previousBorder is on index 2 and the target on index 1.
                                tempParent = firstModuleParent;

                                if (tempParent != null)
                                {
                                    t = tempParent.Tag as List<int>;
                                    targetModule = FindName("C" + t[0] + "C" + (firstIndex - 1) + "R" + lastModCol) as Grid;
                                    previousBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                    targetModule = FindName("C" + t[0] + "C" + (firstIndex - 2) + "R" + lastModCol) as Grid;
                                    targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                    edgeCorrectionValue = 2.4;
                                }
                            }
                        }

                        // Boundary check for a left-side target. It uses the tag of tempParent,
                        // which may be a parent looked up above rather than the hovered module's
                        // own parent.
                        if (tempParent != null && targetModule != null)
                        {
                            t = tempParent.Tag as List<int>;

                            // Deselecting: the target is cancelled if it lies before the first
                            // module, either in the first's parent at a lower index or in a parent
                            // whose element 5 is lower. Example: with firstIndex 2, a target at
                            // index 1 in the same parent gives 1 < 2, so it is dropped.
                            if (dragSelection == false)
                            {
                                int getTargetModuleInt = (targetModule.Tag as List<int>)[0];
                                int getTargetModuleRow = (targetModule.Tag as List<int>)[1];

                                if ((tempParent.Name == firstModuleParent.Name && getTargetModuleInt < firstIndex) | t[5] < fmp[5])
                                {
                                    // The offset keeps the branch number readable on the debug
                                    // label while marking that the boundary check cancelled the
                                    // target. 0.0001 means a deselecting cancel and 0.0002 a
                                    // selecting one.
                                    edgeCorrectionValue += 0.0001;
                                    // disable the functioning increment
                                    targetModule = null;
                                }
                            }
                            else
                            {
                                // Selecting may reach one step past the first module. For drags
                                // that started by selecting, a target more than one index before
                                // the first in its parent, or below index 3 in the parent whose
                                // element 0 equals fmp[1], is cancelled. A parent more than one
                                // position before the first's is always cancelled. Example: with
                                // firstIndex 2, a target at index 0 gives 0 < 1, so it is
                                // cancelled.
                                int getTargetModuleInt = (targetModule.Tag as List<int>)[0];
                                int getTargetModuleRow = (targetModule.Tag as List<int>)[1];

                                if ((tempParent.Name == firstModuleParent.Name && getTargetModuleInt < firstIndex - 1 &&
                                    startedBySelecting) | (t[0] == fmp[1] && getTargetModuleInt < 3 && startedBySelecting) | t[5] < fmp[5] - 1)
                                {
                                    edgeCorrectionValue += 0.0002;
                                    // disable the functioning increment
                                    targetModule = null;
                                }
                            }
                        }
                    }
                    else
                    {
                        // In this branch the hover is not the reverse of the drag. -1 records a
                        // left hover that does not equal dragDirection either, and any case below
                        // that matches overwrites it.
                        if (hoverDirection != dragDirection) edgeCorrectionValue = -1;

                        if (dragSelection == false)
                        {
                            if (hmp[5] == lmp[5])
                            {
                                // Deselecting while the pointer keeps moving left: the last module
                                // becomes the target once the pointer is on its index in the same
                                // parent.
                                if (index == lastIndex)
                                {
                                    tempParent = lastModuleParent;
                                    targetModule = lastModule;
                                    targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                    edgeCorrectionValue = 3;
                                }
                            }
                        }
                        else if (hmp[5] == fmp[5] - 1)
                        {
                            tempParent = FindName("C" + fmp[1]) as Grid;
                            if (tempParent != null)
                            {
                                t = tempParent.Tag as List<int>;

                                // Selecting across the left edge of the first module's parent.
                                // With the first at index 0 and hovering index 3 of the fmp[1]
                                // parent, that index 3 is targeted. This case is checked before
                                // the startedBySelecting split, so it applies to both kinds of
                                // drag.
                                if (index == 3 && firstIndex == 0)
                                {
                                    targetModule = FindName("C" + t[0] + "C" + 3 + "R" + firstModCol) as Grid;
                                    targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                    edgeCorrectionValue = 4;
                                }
                                else if (!startedBySelecting)
                                {
                                    // Two-step wraps for drags that started by deselecting, with
                                    // the same pairing as 2.11 and 2.12. previousBorder sits at
                                    // the module between the first and the hovered one across the
                                    // boundary.
                                    if (index == 3 && firstIndex == 1)
                                    {
                                        targetModule = FindName("C" + fmp[0] + "C" + 0 + "R" + firstModCol) as Grid;
                                        previousBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        targetModule = FindName("C" + t[0] + "C" + index + "R" + firstModCol) as Grid;
                                        targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 4.1;
                                    }
                                    else if (index == 2 && firstIndex == 0)
                                    {
                                        targetModule = FindName("C" + t[0] + "C" + 3 + "R" + firstModCol) as Grid;
                                        previousBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        targetModule = FindName("C" + t[0] + "C" + index + "R" + firstModCol) as Grid;
                                        targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 4.2;
                                    }
                                }
                            }
                        }
                        else if (hmp[5] == fmp[5])
                        {
                            tempParent = firstModuleParent;
                            if (tempParent != null)
                            {
                                t = tempParent.Tag as List<int>;

                                // Selecting inside the first module's parent: hovering the index
                                // just before the first targets the hovered module. Example: with
                                // firstIndex 2 and hovering 1, the name built is
                                // C{t[0]}C1R{firstModCol}.
                                if (firstIndex > 0 && index == firstIndex - 1)
                                {
                                    targetModule = FindName("C" + t[0] + "C" + index + "R" + firstModCol) as Grid;
                                    targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                    edgeCorrectionValue = 5;
                                }
                                else if (!startedBySelecting)
                                {
                                    // Two-step inside the first's parent for drags that started by
                                    // deselecting. previousBorder goes on firstIndex - 1 and the
                                    // target on the hovered firstIndex - 2.
                                    if (index == firstIndex - 2)
                                    {
                                        targetModule = FindName("C" + t[0] + "C" + (firstIndex - 1) + "R" + firstModCol) as Grid;
                                        previousBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        targetModule = FindName("C" + t[0] + "C" + index + "R" + firstModCol) as Grid;
                                        targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 5.1;
                                    }
                                }
                            }
                        }

                        // Same limits as the reversed left case: a target before the first module
                        // while deselecting, or more than one step past it while selecting, is
                        // cancelled and the debug value takes the matching offset.
                        if (tempParent != null && targetModule != null)
                        {
                            t = tempParent.Tag as List<int>;
                            int targetIndex = (targetModule.Tag as List<int>)[0];

                            if (dragSelection == false)
                            {
                                targetIndex = (targetModule.Tag as List<int>)[0];
                                if ((tempParent.Name == firstModuleParent.Name && targetIndex < firstIndex) | t[5] < fmp[5])
                                {
                                    edgeCorrectionValue += 0.0001;
                                    // disable the functioning increment
                                    targetModule = null;
                                }
                            }
                            else
                            {
                                targetIndex = (targetModule.Tag as List<int>)[0];
                                if ((tempParent.Name == firstModuleParent.Name && targetIndex < firstIndex - 1 && startedBySelecting) | (t[0] == fmp[1] && targetIndex < 3 && startedBySelecting) | t[5] < fmp[5] - 1)
                                {
                                    edgeCorrectionValue += 0.0002;
                                    // disable the functioning increment
                                    targetModule = null;
                                }
                            }
                        }
                    }
                }
                // hoving to the RIGHT
                else if (hoverDirection == "R")
                {
                    // A right hover that is the opposite of the stored drag direction means the
                    // pointer has reversed. Most cases here measure from the first module.
                    if (hoverDirection == OppositeDirection(dragDirection))
                    {
                        // From this line on in this branch, a drag that started by selecting is
                        // always deselecting. The matching switch back happens when the pointer
                        // advances again in the same direction.
                        if (startedBySelecting && dragSelection == true) dragSelection = false;

                        if (hmp[5] == fmp[5])
                        {
                            if (dragSelection == false)
                            {
                                // Deselecting from the front: once the pointer is one index past
                                // the first module, the first module is targeted. Example: with
                                // firstIndex 1, hovering index 2 targets index 1 with value 6.11.
                                if (index == firstIndex + 1)
                                {
                                    tempParent = firstModuleParent;
                                    targetModule = firstModule;
                                    targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                    edgeCorrectionValue = 6.11;
                                }
                                else if (!startedBySelecting && index == firstIndex)
                                {
                                    tempParent = firstModuleParent;
                                    targetModule = firstModule;
                                    targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                    edgeCorrectionValue = 6.12;
                                }
                            }
                            else if (firstIndex == 3 && startedBySelecting)
                            {
                                // A first module at index 3 has no next index in its parent, so
                                // the target is index 0 of the parent named by fmp[3], in the
                                // first module's column.
                                tempParent = FindName("C" + fmp[3]) as Grid;
                                if (tempParent != null)
                                {
                                    t = tempParent.Tag as List<int>;

                                    targetModule = FindName("C" + t[0] + "C" + 0 + "R" + firstModCol) as Grid;
                                    targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                    edgeCorrectionValue = 6.2;
                                }
                            }
                            else
                            {
                                // Otherwise the target is the index after the first module in the
                                // same parent. Example: firstIndex 1 builds
                                // C{t[0]}C2R{firstModCol}.
                                tempParent = firstModuleParent;
                                if (tempParent != null)
                                {
                                    t = tempParent.Tag as List<int>;

                                    targetModule = FindName("C" + t[0] + "C" + (firstIndex + 1) + "R" + firstModCol) as Grid;
                                    targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                    edgeCorrectionValue = 7;
                                }
                            }
                        }
                        else if (hmp[5] == fmp[5] + 1)
                        {
                            if (dragSelection == false)
                            {
                                // The hovered parent is one position after the first's. With the
                                // first module at index 3, which is the right edge of its parent,
                                // the pointer has already crossed the boundary, so the first
                                // module is targeted.
                                if (firstIndex == 3 && index >= 0)
                                {
                                    tempParent = firstModuleParent;
                                    targetModule = firstModule;
                                    targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                    edgeCorrectionValue = 7.8;
                                }
                                else if (hmp[5] == lmp[5])
                                {
                                    // In the last module's parent, only the debug value records
                                    // this case and nothing is targeted.
                                    edgeCorrectionValue = 7.9;
                                }
                            }
                            else
                            {
                                // Selecting: the parent after the first's is looked up through
                                // fmp[3]. If it is missing, nothing in this branch is targeted.
                                tempParent = FindName("C" + fmp[3]) as Grid;
                                if (tempParent != null)
                                {
                                    t = tempParent.Tag as List<int>;

                                    if (startedBySelecting)
                                    {
                                        // Hovering index 0 of that parent targets index 0 there,
                                        // in the first module's column.
                                        if (index == 0)
                                        {
                                            targetModule = FindName("C" + t[0] + "C" + 0 + "R" + firstModCol) as Grid;
                                            targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                            edgeCorrectionValue = 8;
                                        }
                                        else if (t[0] == lmp[0] && lastIndex <= 2 && startedBySelecting)
                                        {
                                            targetModule = FindName("C" + t[0] + "C" + (lastIndex + 1) + "R" + lastModCol) as Grid;
                                            targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                            edgeCorrectionValue = 8.1;
                                        }
                                    }
                                    else if (!startedBySelecting)
                                    {
                                        // Two-step in the last module's parent. Hovering lastIndex
                                        // + 2 puts previousBorder on lastIndex + 1 and the target
                                        // on the hovered index.
                                        if (hmp[5] == lmp[5])
                                        {
                                            tempParent = lastModuleParent;
                                            if (tempParent != null)
                                            {
                                                t = tempParent.Tag as List<int>;
                                                if (index == lastIndex + 2)
                                                {
                                                    targetModule = FindName("C" + lmp[0] + "C" + (lastIndex + 1) + "R" + lastModCol) as Grid;
                                                    previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                                    targetModule = FindName("C" + t[0] + "C" + index + "R" + lastModCol) as Grid;
                                                    targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                                    edgeCorrectionValue = 8.11;
                                                }
                                            }
                                        }
                                        else if (t[5] == lmp[5] + 1)
                                        {
                                            // The fmp[3] parent is one position after the last's.
                                            // With lastIndex 3 and hovering 1, previousBorder goes
                                            // on index 0 and the target on index 1, both in that
                                            // parent. With lastIndex 2 and hovering 0,
                                            // previousBorder goes on index 3 of the last's parent
                                            // and the target on index 0 of the next parent.
                                            if (lastIndex == 3 && index == 1)
                                            {
                                                targetModule = FindName("C" + t[0] + "C" + 0 + "R" + lastModCol) as Grid;
                                                previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                                targetModule = FindName("C" + t[0] + "C" + index + "R" + lastModCol) as Grid;
                                                targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                                edgeCorrectionValue = 8.2;
                                            }
                                            else if (lastIndex == 2 && index == 0)
                                            {
                                                targetModule = FindName("C" + lmp[0] + "C" + (lastIndex + 1) + "R" + lastModCol) as Grid;
                                                previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                                targetModule = FindName("C" + t[0] + "C" + index + "R" + lastModCol) as Grid;
                                                targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                                edgeCorrectionValue = 8.21;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (!startedBySelecting)
                        {
                            // For drags that started by deselecting whose hovered parent is not
                            // the first's or the one after it, the cases measure from the last
                            // module: a two-step in its own parent, or a wrap into the next one.
                            if (hmp[5] == lmp[5])
                            {
                                tempParent = lastModuleParent;
                                if (tempParent != null)
                                {
                                    t = tempParent.Tag as List<int>;
                                    if (index == lastIndex + 2)
                                    {
                                        // Two-step in the last module's parent, building names
                                        // with firstModCol as the column. Example: with lastIndex
                                        // 1 and hovering 3, previousBorder is on index 2 and the
                                        // target on index 3.
                                        targetModule = FindName("C" + lmp[0] + "C" + (lastIndex + 1) + "R" + firstModCol) as Grid;
                                        previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        targetModule = FindName("C" + t[0] + "C" + index + "R" + firstModCol) as Grid;
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 8.3;
                                    }
                                }
                            }
                            else if (hmp[5] == lmp[5] + 1)
                            {
                                // The parent after the last's is looked up through lmp[3]. The two
                                // wraps below mirror 8.21 and 8.2.
                                tempParent = FindName("C" + lmp[3]) as Grid;
                                if (tempParent != null)
                                {
                                    t = tempParent.Tag as List<int>;

                                    if (index == 0 && lastIndex == 2)
                                    {
                                        targetModule = FindName("C" + lmp[0] + "C" + (lastIndex + 1) + "R" + lastModCol) as Grid;
                                        previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        targetModule = FindName("C" + t[0] + "C" + index + "R" + lastModCol) as Grid;
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 8.4;
                                    }
                                    else if (index == 1 && lastIndex == 3)
                                    {
                                        targetModule = FindName("C" + t[0] + "C" + 0 + "R" + lastModCol) as Grid;
                                        previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        targetModule = FindName("C" + t[0] + "C" + index + "R" + lastModCol) as Grid;
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 8.5;
                                    }
                                }
                            }
                        }

                        // Boundary check for a right-side target, measured against the last module
                        // and using the tag of tempParent.
                        if (tempParent != null && targetModule != null)
                        {
                            t = tempParent.Tag as List<int>;
                            if (dragSelection == false)
                            {
                                // Deselecting: the target is cancelled if it lies past the last
                                // module, either in the last's parent at a higher index or in a
                                // parent whose element 5 is higher. Example: with lastIndex 1, a
                                // target at index 2 in that parent gives 2 > 1, so it is dropped.
                                int targetIndex = (targetModule.Tag as List<int>)[0];
                                if ((tempParent.Name == lastModuleParent.Name && targetIndex > lastIndex) | t[5] > lmp[5])
                                {
                                    edgeCorrectionValue += 0.0001;
                                    // disable the functioning increment
                                    targetModule = null;
                                }
                            }
                            else
                            {
                                // Selecting may reach one step past the last module. For drags
                                // that started by selecting, a target more than one index beyond
                                // it, or above index 0 in the parent whose element 0 equals
                                // lmp[3], is cancelled. A parent more than one position after the
                                // last's is always cancelled. Example: lastIndex 1 with target 3
                                // gives 3 > 2, so it is cancelled.
                                int targetIndex = (targetModule.Tag as List<int>)[0];
                                if ((tempParent.Name == lastModuleParent.Name && targetIndex > lastIndex + 1 && startedBySelecting) | (t[0] == lmp[3] && targetIndex > 0 && startedBySelecting) | t[5] > lmp[5] + 1)
                                {
                                    edgeCorrectionValue += 0.0002;
                                    // disable the functioning increment
                                    targetModule = null;
                                }
                            }
                        }
                    }
                    else if (hoverDirection == dragDirection)
                    {
                        // A drag that started by selecting goes back to selecting as it advances
                        // again. This undoes the switch made when the pointer reversed.
                        if (startedBySelecting && dragSelection == false) dragSelection = true;

                        if (dragSelection == false)
                        {
                            // Deselecting: the first module is targeted either when the pointer is
                            // on it (9) or when the pointer is on the last module (9.9). Both
                            // tests run, so when both hold the value ends as 9.9 with the same
                            // target.
                            if (hmp[5] == fmp[5])
                            {
                                if (index == firstIndex)
                                {
                                    tempParent = firstModuleParent;
                                    targetModule = firstModule;
                                    targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                    edgeCorrectionValue = 9;
                                }
                            }
                            if (hmp[5] == lmp[5])
                            {
                                if (index == lastIndex)
                                {
                                    tempParent = firstModuleParent;
                                    targetModule = firstModule;
                                    targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                    edgeCorrectionValue = 9.9;
                                }
                            }
                        }
                        else if (hmp[5] == lmp[5])
                        {
                            // Selecting from a last module at index 3: hovering index 0 targets
                            // index 0 of the parent named by lmp[3], in the last module's column.
                            if (lastIndex == 3 && index == 0)
                            {
                                tempParent = FindName("C" + lmp[3]) as Grid;
                                if (tempParent != null)
                                {
                                    t = tempParent.Tag as List<int>;
                                    targetModule = FindName("C" + t[0] + "C" + 0 + "R" + lastModCol) as Grid;
                                    targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                    edgeCorrectionValue = 10;
                                }
                            }
                            else if (index == lastIndex + 1)
                            {
                                tempParent = lastModuleParent;
                                if (tempParent != null)
                                {
                                    t = tempParent.Tag as List<int>;
                                    targetModule = FindName("C" + t[0] + "C" + (lastIndex + 1) + "R" + lastModCol) as Grid;
                                    targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                    edgeCorrectionValue = 11;
                                }
                            }
                            else if (!startedBySelecting)
                            {
                                // Two-step for drags that started by deselecting. Hovering
                                // lastIndex + 2 puts previousBorder on lastIndex + 1 and the
                                // target on the hovered index. Example: lastIndex 0 gives
                                // previousBorder on 1 and target on 2.
                                tempParent = lastModuleParent;
                                if (tempParent != null)
                                {
                                    t = tempParent.Tag as List<int>;
                                    if (index == lastIndex + 2)
                                    {
                                        targetModule = FindName("C" + lmp[0] + "C" + (lastIndex + 1) + "R" + lastModCol) as Grid;
                                        previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        targetModule = FindName("C" + t[0] + "C" + index + "R" + lastModCol) as Grid;
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 11.1;
                                    }
                                }
                            }
                        }
                        else if (hmp[5] == lmp[5] + 1)
                        {
                            // The hovered parent is one position after the last's and is reached
                            // through lmp[3]. If the lookup fails, nothing is targeted.
                            tempParent = FindName("C" + lmp[3]) as Grid;
                            if (tempParent != null)
                            {
                                t = tempParent.Tag as List<int>;

                                // A last module at index 3 and a hovered index 0 in the next
                                // parent make that module the target, for either kind of drag.
                                if (lastIndex == 3 && index == 0)
                                {
                                    targetModule = FindName("C" + t[0] + "C" + 0 + "R" + lastModCol) as Grid;
                                    targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                    edgeCorrectionValue = 12;
                                }
                                else if (!startedBySelecting)
                                {
                                    if (tempParent != null)
                                    {
                                        t = tempParent.Tag as List<int>;
                                        // Two-step wraps for drags that started by deselecting.
                                        // lastIndex 2 with hovering 0 puts previousBorder on index
                                        // 3 of the last's parent. lastIndex 3 with hovering 1 puts
                                        // previousBorder on index 0 of the next parent. Both
                                        // target the hovered index there.
                                        if (index == 0 && lastIndex == 2)
                                        {
                                            targetModule = FindName("C" + lmp[0] + "C" + 3 + "R" + lastModCol) as Grid;
                                            previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                            targetModule = FindName("C" + t[0] + "C" + index + "R" + lastModCol) as Grid;
                                            targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                            edgeCorrectionValue = 12.1;
                                        }
                                        else if (index == 1 && lastIndex == 3)
                                        {
                                            targetModule = FindName("C" + t[0] + "C" + 0 + "R" + lastModCol) as Grid;
                                            previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                            targetModule = FindName("C" + t[0] + "C" + index + "R" + lastModCol) as Grid;
                                            targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                            edgeCorrectionValue = 12.2;
                                        }
                                    }
                                }
                            }
                        }

                        // links left and right for searching bi-directional distribution
                        if (tempParent != null && targetModule != null)
                        {
                            // Same right-side limits as in the reversed branch: past the last
                            // module while deselecting, or more than one step past it while
                            // selecting.
                            t = tempParent.Tag as List<int>;
                            int targetIndex = (targetModule.Tag as List<int>)[0];
                            if (dragSelection == false)
                            {
                                if ((tempParent.Name == lastModuleParent.Name && targetIndex > lastIndex) | t[5] > lmp[5])
                                {
                                    edgeCorrectionValue += 0.0001;
                                    // disable the functioning increment
                                    targetModule = null;
                                }
                            }
                            else
                            {
                                targetIndex = (targetModule.Tag as List<int>)[0];
                                if ((tempParent.Name == lastModuleParent.Name && targetIndex > lastIndex + 1 && startedBySelecting) | (t[0] == lmp[3] && targetIndex > 0 && startedBySelecting) | t[5] > lmp[5] + 1)
                                {
                                    edgeCorrectionValue += 0.0002;
                                    // disable the functioning increment
                                    targetModule = null;
                                }
                            }
                        }
                    }
                }
            }

            /////////////////////////////////////////////////////////////
            // hovering over a module that is VERTICALLY MOVING
            ////////////////////////////////////////////////////////////

            else if (dragSide == "L" | dragSide == "R")
            {
                // Vertical pass. modCol and parent element 6 locate modules, and the wrap is
                // between column 5 of one parent and column 0 of the next, through element 2 for
                // top hovers and element 4 for bottom hovers. The first top or bottom hover after
                // dragDirection is cleared sets the direction.
                if (dragDirection == null && (hoverDirection == "T" || hoverDirection == "B")) dragDirection = hoverDirection;

                // hoving to the TOP
                if (hoverDirection == "T")
                {
                    // A top hover that is the opposite of the stored drag direction means the
                    // pointer has reversed. Most cases here measure from the last module.
                    if (hoverDirection == OppositeDirection(dragDirection))
                    {
                        // As in the right-hover reversal, from here on in this branch a drag that
                        // started by selecting is always deselecting.
                        if (startedBySelecting && dragSelection == true) dragSelection = false;

                        if (hmp[6] == lmp[6])
                        {
                            if (dragSelection == false)
                            {
                                if (startedBySelecting)
                                {
                                    // Retreating off the last module. A drag that started by
                                    // selecting targets it one column early (modCol == lastModCol
                                    // - 1). A drag that did not targets it only when the pointer
                                    // is on it (12.6).
                                    if (modCol == lastModCol - 1)
                                    {
                                        tempParent = lastModuleParent;
                                        targetModule = lastModule;
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 12.5;
                                    }
                                }
                                else if (!startedBySelecting)
                                {
                                    if (modCol == lastModCol)
                                    {
                                        tempParent = lastModuleParent;
                                        targetModule = lastModule;
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 12.6;
                                    }
                                }
                            }
                            else if (dragSelection == true)
                            {
                                if (hmp[6] == fmp[6])
                                {
                                    // Two-step in the first module's parent. Hovering firstModCol
                                    // - 2 puts previousBorder on firstModCol - 1 and the target on
                                    // the hovered column. Example: with firstModCol 4,
                                    // previousBorder is on column 3 and the target on column 2.
                                    if (!startedBySelecting)
                                    {
                                        tempParent = firstModuleParent;
                                        t = tempParent.Tag as List<int>;
                                        if (modCol == firstModCol - 2)
                                        {
                                            targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + (firstModCol - 1)) as Grid;
                                            previousBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                            targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + modCol) as Grid;
                                            targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                            edgeCorrectionValue = 13;
                                        }
                                    }
                                }
                            }
                        }
                        else if (hmp[6] == lmp[6] - 1)
                        {
                            // Entering the parent above the last's turns a drag that started by
                            // deselecting into a selecting drag, before the cases below are
                            // chosen.
                            if (dragSelection == false && startedBySelecting == false) dragSelection = true;

                            if (dragSelection == false)
                            {
                                tempParent = lastModuleParent;
                                t = tempParent.Tag as List<int>;
                                if (startedBySelecting)
                                {
                                    // Column 5 of the parent above sits next to column 0 of the
                                    // last module's parent. A deselecting drag that started by
                                    // selecting therefore targets the last module.
                                    if (modCol == 5 && lastModCol == 0)
                                    {
                                        targetModule = lastModule;
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 14.9;
                                    }
                                }
                            }
                            else if (dragSelection == true)
                            {
                                // Selecting: the parent above the last's is looked up through
                                // lmp[2]. If it is missing, nothing in this branch is targeted.
                                tempParent = FindName("C" + lmp[2]) as Grid;
                                if (tempParent != null)
                                {
                                    t = tempParent.Tag as List<int>;
                                    if (startedBySelecting)
                                    {
                                        // Hovering column 5 with the last module at column 0
                                        // targets column 5 of that parent, at the first module's
                                        // index.
                                        if (modCol == 5 && lastModCol == 0)
                                        {
                                            targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + 5) as Grid;
                                            targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                            edgeCorrectionValue = 15;
                                        }
                                        else if (t[0] == fmp[0] && modCol == firstModCol - 1)
                                        {
                                            targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + (firstModCol - 1)) as Grid;
                                            targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                            edgeCorrectionValue = 15.1;
                                        }
                                    }
                                    else if (!startedBySelecting)
                                    {
                                        if (hmp[6] == fmp[6])
                                        {
                                            tempParent = firstModuleParent;
                                            t = tempParent.Tag as List<int>;
                                            // Two-step in the first module's parent for drags that
                                            // started by deselecting. previousBorder goes on
                                            // firstModCol - 1 and the target on the hovered
                                            // column.
                                            if (modCol == firstModCol - 2)
                                            {
                                                targetModule = FindName("C" + fmp[0] + "C" + firstIndex + "R" + (firstModCol - 1)) as Grid;
                                                previousBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                                targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + modCol) as Grid;
                                                targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                                edgeCorrectionValue = 15.22;
                                            }
                                        }
                                        else if (hmp[6] == fmp[6] - 1)
                                        {
                                            tempParent = FindName("C" + fmp[2]) as Grid;
                                            if (tempParent != null)
                                            {
                                                t = tempParent.Tag as List<int>;
                                                // Wrap two-steps through fmp[2]. A first module at
                                                // column 0 with hovering 4 puts previousBorder on
                                                // column 5 and the target on column 4 of the parent
                                                // above. A first module at column 1 with hovering 5
                                                // puts previousBorder on column 0 of the first's
                                                // parent and the target on column 5 above.
                                                if (modCol == 4 && firstModCol == 0)
                                                {
                                                    targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + 5) as Grid;
                                                    previousBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                                    targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + modCol) as Grid;
                                                    targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                                    edgeCorrectionValue = 15.23;
                                                }
                                                else if (modCol == 5 && firstModCol == 1)
                                                {
                                                    targetModule = FindName("C" + fmp[0] + "C" + firstIndex + "R" + 0) as Grid;
                                                    previousBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                                    targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + modCol) as Grid;
                                                    targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                                    edgeCorrectionValue = 15.24;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (!startedBySelecting)
                        {
                            // For drags that started by deselecting whose hovered parent is
                            // neither the last's nor the one above it, the same first-module cases
                            // apply: a two-step in the first's parent (15.3) or a wrap through
                            // fmp[2].
                            if (hmp[6] == fmp[6])
                            {
                                tempParent = firstModuleParent;
                                if (tempParent != null)
                                {
                                    t = tempParent.Tag as List<int>;
                                    if (modCol == firstModCol - 2)
                                    {
                                        targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + (firstModCol - 1)) as Grid;
                                        previousBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + modCol) as Grid;
                                        targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 15.3;
                                    }
                                }
                            }
                            else if (hmp[6] == fmp[6] - 1)
                            {
                                tempParent = FindName("C" + fmp[2]) as Grid;
                                if (tempParent != null)
                                {
                                    t = tempParent.Tag as List<int>;
                                    // Same wrap pairs as 15.24 and 15.23 in reverse order.
                                    // previousBorder always marks the column between the first
                                    // module and the hovered one across the boundary.
                                    if (modCol == 5 && firstModCol == 1)
                                    {
                                        targetModule = FindName("C" + fmp[0] + "C" + firstIndex + "R" + (firstModCol - 1)) as Grid;
                                        previousBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + modCol) as Grid;
                                        targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 15.4;
                                    }
                                    else if (modCol == 4 && firstModCol == 0)
                                    {
                                        targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + 5) as Grid;
                                        previousBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + modCol) as Grid;
                                        targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 15.5;
                                    }
                                }
                            }
                        }

                        // Boundary check for a top-side target, measured against the first module
                        // by column and parent element 6.
                        if (tempParent != null && targetModule != null)
                        {
                            t = tempParent.Tag as List<int>;
                            if (dragSelection == false)
                            {
                                // Deselecting: the target is cancelled if it is above the first
                                // module, either in the first's parent at a lower modCol or in a
                                // parent with a lower element 6. Example: with firstModCol 3, a
                                // target at column 2 in that parent is dropped.
                                int targetModCol = (targetModule.Tag as List<int>)[1];
                                if ((tempParent.Name == firstModuleParent.Name && targetModCol < firstModCol) | t[6] < fmp[6])
                                {
                                    edgeCorrectionValue += 0.0001;
                                    // disable the functioning increment
                                    targetModule = null;
                                }
                            }
                            else
                            {
                                // Selecting may reach one column past the first module. For drags
                                // that started by selecting, a target more than one column before
                                // the first, or below column 5 in the parent whose element 0
                                // equals fmp[2], is cancelled. A parent more than one position
                                // above the first's is always cancelled. Example: firstModCol 3
                                // with target 1 gives 1 < 2, so it is cancelled.
                                int targetModCol = (targetModule.Tag as List<int>)[1];
                                if ((tempParent.Name == firstModuleParent.Name && targetModCol < firstModCol - 1 && startedBySelecting) | (t[0] == fmp[2] && targetModCol < 5 && startedBySelecting) | t[6] < fmp[6] - 1)
                                {
                                    edgeCorrectionValue += 0.0002;
                                    // disable the functioning increment
                                    targetModule = null;
                                }
                            }
                        }
                    }
                    else
                    {
                        // -2 records a top hover that is neither the reverse of the drag nor equal
                        // to it. The bottom branch uses the same value, and any case below
                        // overwrites it.
                        if (hoverDirection != dragDirection) edgeCorrectionValue = -2;

                        if (dragSelection == false)
                        {
                            if (hmp[6] == lmp[6])
                            {
                                // Deselecting: the last module is targeted once the pointer is on
                                // its column in the last module's parent.
                                if (modCol == lastModCol)
                                {
                                    tempParent = lastModuleParent;
                                    targetModule = lastModule;
                                    targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                    edgeCorrectionValue = 16;
                                }
                            }
                        }
                        else if (hmp[6] == fmp[6])
                        {
                            tempParent = firstModuleParent;
                            if (tempParent != null)
                            {
                                t = tempParent.Tag as List<int>;

                                if (startedBySelecting)
                                {
                                    // Selecting in the first module's parent. A drag that started
                                    // by selecting targets the column just before the first (17).
                                    // Otherwise hovering firstModCol - 2 is a two-step with
                                    // previousBorder on firstModCol - 1 (18).
                                    if (modCol == firstModCol - 1)
                                    {
                                        targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + (firstModCol - 1)) as Grid;
                                        targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 17;
                                    }
                                }
                                else if (!startedBySelecting)
                                {
                                    if (modCol == firstModCol - 2)
                                    {
                                        targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + (firstModCol - 1)) as Grid;
                                        previousBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + modCol) as Grid;
                                        targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 18;
                                    }
                                }
                            }
                        }
                        else if (hmp[6] == fmp[6] - 1)
                        {
                            // Selecting across the top edge of the first's parent through fmp[2].
                            // A first module at column 0 with hovering 5 targets column 5 there.
                            tempParent = FindName("C" + fmp[2]) as Grid;
                            if (tempParent != null)
                            {
                                t = tempParent.Tag as List<int>;

                                if (startedBySelecting)
                                {
                                    if (modCol == 5 && firstModCol == 0)
                                    {
                                        targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + 5) as Grid;
                                        targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 19;
                                    }
                                }
                                else if (!startedBySelecting)
                                {
                                    // Cases 19.1 and 19.2 set only previousBorder and a temporary
                                    // targetModule. The shared test after them replaces
                                    // targetModule with the hovered column of the parent above and
                                    // sets targetBorder, so both cases end with the same target
                                    // rule.
                                    if (modCol == 5 && firstModCol == 1)
                                    {
                                        targetModule = FindName("C" + fmp[0] + "C" + firstIndex + "R" + 0) as Grid;
                                        previousBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 19.1;
                                    }
                                    if (modCol == 4 && firstModCol == 0)
                                    {
                                        targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + 5) as Grid;
                                        previousBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 19.2;
                                    }
                                    if ((modCol == 5 && firstModCol == 1) || (modCol == 4 && firstModCol == 0))
                                    {
                                        targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + modCol) as Grid;
                                        targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                    }
                                }
                            }
                        }

                        // Same top-side limits as in the reversed branch: above the first module
                        // while deselecting, or more than one column past it while selecting.
                        if (tempParent != null && targetModule != null)
                        {
                            t = tempParent.Tag as List<int>;
                            int targetModCol = (targetModule.Tag as List<int>)[1];

                            if (dragSelection == false)
                            {
                                targetModCol = (targetModule.Tag as List<int>)[1];
                                if ((tempParent.Name == firstModuleParent.Name && targetModCol < firstModCol) | t[6] < fmp[6])
                                {
                                    edgeCorrectionValue += 0.0001;
                                    // disable the functioning increment
                                    targetModule = null;
                                }
                            }
                            else
                            {
                                targetModCol = (targetModule.Tag as List<int>)[1];
                                // && binds looser than |, so this reads as dragSelection == true
                                // && (the three alternatives joined by |).
                                if (dragSelection == true && (tempParent.Name == firstModuleParent.Name && targetModCol < firstModCol - 1 && startedBySelecting) | (t[0] == fmp[2] && targetModCol < 5 && startedBySelecting) | t[6] < fmp[6] - 1)
                                {
                                    edgeCorrectionValue += 0.0002;
                                    // disable the functioning increment
                                    targetModule = null;
                                }
                            }
                        }
                    }
                }
                ///////////////////////////
                // hovering to the BOTTOM
                ///////////////////////////
                else if (hoverDirection == "B")
                {
                    // A bottom hover that is the opposite of the stored drag direction means the
                    // pointer has reversed. Most cases here measure from the first module.
                    if (hoverDirection == OppositeDirection(dragDirection))
                    {
                        if (hmp[6] == fmp[6])
                        {
                            if (startedBySelecting)
                            {
                                if (dragSelection == false)
                                {
                                    // Deselecting from the front in a drag that started by
                                    // selecting: one column past the first module targets the
                                    // first module. Example: with firstModCol 2, hovering 3
                                    // targets column 2.
                                    if (modCol == firstModCol + 1)
                                    {
                                        tempParent = firstModuleParent;
                                        targetModule = firstModule;
                                        targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 19.9;
                                    }
                                }
                            }
                            else if (!startedBySelecting)
                            {
                                if (dragSelection == true)
                                {
                                    if (hmp[6] == lmp[6])
                                    {
                                        tempParent = lastModuleParent;
                                        t = tempParent.Tag as List<int>;
                                        // Two-step in the last module's parent for drags that
                                        // started by deselecting. Hovering lastModCol + 2 puts
                                        // previousBorder on lastModCol + 1 and the target on
                                        // lastModCol + 2.
                                        if (modCol == lastModCol + 2)
                                        {
                                            targetModule = FindName("C" + lmp[0] + "C" + lastIndex + "R" + (lastModCol + 1)) as Grid;
                                            previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                            targetModule = FindName("C" + lmp[0] + "C" + lastIndex + "R" + (lastModCol + 2)) as Grid;
                                            targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                            edgeCorrectionValue = 20;
                                        }
                                    }
                                }
                                else if (dragSelection == false)
                                {
                                    // Deselecting in a drag that started by deselecting: the first
                                    // module is targeted while the pointer is on its column.
                                    if (modCol == firstModCol)
                                    {
                                        tempParent = firstModuleParent;
                                        targetModule = firstModule;
                                        targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 20.1;
                                    }
                                }
                            }
                        }
                        else if (hmp[6] == fmp[6] + 1)
                        {
                            // The hovered parent is one position below the first's, and the parent
                            // below is looked up through fmp[4]. If it is missing, none of the
                            // cases in this branch run.
                            tempParent = FindName("C" + fmp[4]) as Grid;
                            if (tempParent != null)
                            {
                                t = tempParent.Tag as List<int>;
                                // Entering the parent below the first's turns a drag that started
                                // by deselecting into a selecting drag.
                                if (dragSelection == false && hoverDirection == OppositeDirection(dragDirection) && startedBySelecting == false)
                                {
                                    dragSelection = true;
                                }

                                if (dragSelection == false)
                                {
                                    tempParent = firstModuleParent;
                                    t = tempParent.Tag as List<int>;
                                    // Deselecting: column 5 of the first's parent sits next to
                                    // column 0 of the parent below. Hovering column 0 there
                                    // targets the first module.
                                    if (modCol == 0 && firstModCol == 5)
                                    {
                                        targetModule = firstModule;
                                        targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 21.9;
                                    }
                                }
                                else if (dragSelection == true)
                                {
                                    if (startedBySelecting)
                                    {
                                        // Selecting in a drag that started by selecting. A first
                                        // module at column 5 with hovering 0 targets column 0 of
                                        // the fmp[4] parent at the first module's index.
                                        if (modCol == 0 && firstModCol == 5)
                                        {
                                            targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + 0) as Grid;
                                            targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                            edgeCorrectionValue = 22;
                                        }
                                        else if (hmp[6] == lmp[6] && lastModCol <= 4 && modCol == lastModCol + 1)
                                        {
                                            targetModule = FindName("C" + t[0] + "C" + lastIndex + "R" + (lastModCol + 1)) as Grid;
                                            targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                            edgeCorrectionValue = 22.01;
                                        }
                                        else if (hmp[6] == lmp[6] + 1 && lastModCol == 5 && modCol == 0)
                                        {
                                            targetModule = FindName("C" + t[0] + "C" + lastIndex + "R" + 0) as Grid;
                                            targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                            edgeCorrectionValue = 22.1;
                                        }
                                    }
                                    else if (!startedBySelecting)
                                    {
                                        if (hmp[6] == lmp[6] + 1)
                                        {
                                            // For drags that started by deselecting one parent
                                            // below the last's, the parent below the last is
                                            // looked up through lmp[4]. lastModCol 5 with hovering
                                            // 1 gives previousBorder on column 0 there. lastModCol
                                            // 4 with hovering 0 gives previousBorder on column 5
                                            // of the last's parent.
                                            tempParent = FindName("C" + lmp[4]) as Grid;
                                            if (tempParent != null)
                                            {
                                                t = tempParent.Tag as List<int>;
                                                if (lastModCol == 5 && modCol == 1)
                                                {
                                                    targetModule = FindName("C" + t[0] + "C" + lastIndex + "R" + 0) as Grid;
                                                    previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                                    targetModule = FindName("C" + t[0] + "C" + lastIndex + "R" + modCol) as Grid;
                                                    targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                                    edgeCorrectionValue = 22.11;
                                                }
                                                else if (lastModCol == 4 && modCol == 0)
                                                {
                                                    targetModule = FindName("C" + lmp[0] + "C" + lastIndex + "R" + (lastModCol + 1)) as Grid;
                                                    previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                                    targetModule = FindName("C" + t[0] + "C" + firstIndex + "R" + modCol) as Grid;
                                                    targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                                    edgeCorrectionValue = 22.12;
                                                }
                                            }
                                        }
                                        else if (hmp[6] == lmp[6] && modCol == lastModCol + 2)
                                        {
                                            // Two-step in the last's parent position.
                                            // previousBorder goes on lastModCol + 1 of the last's
                                            // parent, and the target is the hovered column built
                                            // from the fmp[4] parent's element 0.
                                            targetModule = FindName("C" + lmp[0] + "C" + lastIndex + "R" + (lastModCol + 1)) as Grid;
                                            previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                            targetModule = FindName("C" + t[0] + "C" + lastIndex + "R" + modCol) as Grid;
                                            targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                            edgeCorrectionValue = 22.13;
                                        }
                                    }
                                }
                            }
                        }
                        else if (!startedBySelecting)
                        {
                            // For drags that started by deselecting outside the first's
                            // neighbourhood: a two-step in the last's parent (22.2), or a wrap
                            // into the parent below the last through lmp[4].
                            if (hmp[6] == lmp[6])
                            {
                                tempParent = lastModuleParent;
                                if (tempParent != null)
                                {
                                    t = tempParent.Tag as List<int>;
                                    if (modCol == lastModCol + 2)
                                    {
                                        targetModule = FindName("C" + t[0] + "C" + lastIndex + "R" + (lastModCol + 1)) as Grid;
                                        previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        targetModule = FindName("C" + t[0] + "C" + lastIndex + "R" + (lastModCol + 2)) as Grid;
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 22.2;
                                    }
                                }
                            }
                            else if (hmp[6] == lmp[6] + 1)
                            {
                                tempParent = FindName("C" + lmp[4]) as Grid;
                                if (tempParent != null)
                                {
                                    t = tempParent.Tag as List<int>;
                                    // A last module at column 4 with hovering 0 below puts
                                    // previousBorder on column 5 of the last's parent. A last
                                    // module at column 5 with hovering 1 puts it on column 0
                                    // below. The target is always the hovered column.
                                    if (modCol == 0 && lastModCol == 4)
                                    {
                                        targetModule = FindName("C" + lmp[0] + "C" + lastIndex + "R" + (lastModCol + 1)) as Grid;
                                        previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        targetModule = FindName("C" + t[0] + "C" + lastIndex + "R" + modCol) as Grid;
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 22.3;
                                    }
                                    else if (modCol == 1 && lastModCol == 5)
                                    {
                                        targetModule = FindName("C" + t[0] + "C" + lastIndex + "R" + 0) as Grid;
                                        previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        targetModule = FindName("C" + t[0] + "C" + lastIndex + "R" + modCol) as Grid;
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 22.4;
                                    }
                                }
                            }
                        }

                        // Boundary check for a bottom-side target, measured against the last
                        // module by column and parent element 6.
                        if (tempParent != null && targetModule != null)
                        {
                            t = tempParent.Tag as List<int>;

                            if (dragSelection == false)
                            {
                                // Deselecting: the target is cancelled if it lies below the last
                                // module, either in the last's parent at a higher modCol or in a
                                // parent with a higher element 6. Example: with lastModCol 2, a
                                // target at column 3 in that parent is dropped.
                                int targetModCol = (targetModule.Tag as List<int>)[1];
                                if ((tempParent.Name == lastModuleParent.Name && targetModCol > lastModCol) | t[6] > lmp[6])
                                {
                                    edgeCorrectionValue += 0.0001;
                                    // disable the functioning increment
                                    targetModule = null;
                                }
                            }
                            else
                            {
                                // Selecting may reach one column past the last module. For drags
                                // that started by selecting, a target more than one column beyond
                                // it, or above column 0 in the parent whose element 0 equals
                                // lmp[4], is cancelled. A parent more than one position below the
                                // last's is always cancelled.
                                int targetModCol = (targetModule.Tag as List<int>)[1];
                                if ((tempParent.Name == lastModuleParent.Name && targetModCol > lastModCol + 1 && startedBySelecting) | (t[0] == lmp[4] && targetModCol > 0 && startedBySelecting) | t[6] > lmp[6] + 1)
                                {
                                    edgeCorrectionValue += 0.0002;
                                    // disable the functioning increment
                                    targetModule = null;
                                }
                            }
                        }
                    }
                    else
                    {
                        // -2 records a bottom hover that is neither the reverse of the drag nor
                        // equal to it, as in the top branch.
                        if (hoverDirection != dragDirection) edgeCorrectionValue = -2;

                        if (dragSelection == false)
                        {
                            if (hmp[6] == fmp[6])
                            {
                                // Deselecting in the first module's parent. A drag that started by
                                // selecting targets the first module when the pointer is one
                                // column before it. Otherwise the pointer must be on the first
                                // module's column.
                                if (startedBySelecting)
                                {
                                    if (modCol == firstModCol - 1)
                                    {
                                        tempParent = firstModuleParent;
                                        targetModule = firstModule;
                                        targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 23;
                                    }
                                }
                                else if (!startedBySelecting)
                                {
                                    if (modCol == firstModCol)
                                    {
                                        tempParent = firstModuleParent;
                                        targetModule = firstModule;
                                        targetBorder = getSideBorderOnModule(firstModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 23.1;
                                    }
                                }
                            }
                        }
                        else if (hmp[6] == lmp[6])
                        {
                            // Selecting in the last module's parent. A drag that started by
                            // selecting targets lastModCol + 1. Otherwise hovering lastModCol + 2
                            // is a two-step with previousBorder on lastModCol + 1. Example: with
                            // lastModCol 1, previousBorder is on column 2 and the target on column
                            // 3.
                            tempParent = lastModuleParent;
                            if (tempParent != null)
                            {
                                t = tempParent.Tag as List<int>;
                                if (startedBySelecting)
                                {
                                    if (modCol == lastModCol + 1)
                                    {
                                        targetModule = FindName("C" + t[0] + "C" + lastIndex + "R" + (lastModCol + 1)) as Grid;
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 25;
                                    }
                                }
                                else if (!startedBySelecting)
                                {
                                    if (modCol == lastModCol + 2)
                                    {
                                        targetModule = FindName("C" + t[0] + "C" + lastIndex + "R" + (lastModCol + 1)) as Grid;
                                        previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        targetModule = FindName("C" + t[0] + "C" + lastIndex + "R" + modCol) as Grid;
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 25.1;
                                    }
                                }
                            }
                        }
                        else if (hmp[6] == lmp[6] + 1)
                        {
                            // The parent below the last's is reached through lmp[4]. A last module
                            // at column 5 with hovering 0 there targets column 0, for drags that
                            // started by selecting.
                            tempParent = FindName("C" + lmp[4]) as Grid;
                            if (tempParent != null)
                            {
                                t = tempParent.Tag as List<int>;

                                if (startedBySelecting)
                                {
                                    if (modCol == 0 && lastModCol == 5)
                                    {
                                        targetModule = FindName("C" + t[0] + "C" + lastIndex + "R" + 0) as Grid;
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 26;
                                    }
                                }
                                else if (!startedBySelecting)
                                {
                                    // As with 19.1 and 19.2, cases 26.1 and 26.11 set
                                    // previousBorder and a temporary targetModule. The shared test
                                    // right after puts the target on the hovered column of the
                                    // parent below and sets targetBorder.
                                    if (modCol == 0 && lastModCol == 4)
                                    {
                                        targetModule = FindName("C" + lmp[0] + "C" + lastIndex + "R" + 5) as Grid;
                                        previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 26.1;
                                    }
                                    if (modCol == 1 && lastModCol == 5)
                                    {
                                        targetModule = FindName("C" + t[0] + "C" + lastIndex + "R" + 0) as Grid;
                                        previousBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                        edgeCorrectionValue = 26.11;
                                    }
                                    if ((modCol == 0 && lastModCol == 4) || (modCol == 1 && lastModCol == 5))
                                    {
                                        targetModule = FindName("C" + t[0] + "C" + lastIndex + "R" + modCol) as Grid;
                                        targetBorder = getSideBorderOnModule(lastModuleBorderSide, targetModule);
                                    }
                                }
                            }
                        }

                        // Same bottom-side limits as in the reversed branch, except for the third
                        // alternative noted below.
                        if (tempParent != null && targetModule != null)
                        {
                            t = tempParent.Tag as List<int>;
                            int targetModCol = (targetModule.Tag as List<int>)[1];
                            if (dragSelection == false)
                            {
                                targetModCol = (targetModule.Tag as List<int>)[1];
                                if ((tempParent.Name == lastModuleParent.Name && targetModCol > lastModCol) | t[6] > lmp[6])
                                {
                                    edgeCorrectionValue += 0.0001;
                                    // disable the functioning increment
                                    targetModule = null;
                                }
                            }
                            else
                            {
                                targetModCol = (targetModule.Tag as List<int>)[1];
                                // Here a parent more than one position below the last's cancels
                                // the target only while lastModCol is below 5. The other selecting
                                // checks apply that alternative without a column condition.
                                if ((tempParent.Name == lastModuleParent.Name && targetModCol > lastModCol + 1 && startedBySelecting) | (t[0] == lmp[4] && targetModCol > 0 && startedBySelecting) | (t[6] > lmp[6] + 1 && lastModCol < 5))
                                {
                                    edgeCorrectionValue += 0.0002;
                                    // disable the functioning increment
                                    targetModule = null;
                                }
                            }
                        }
                    }
                }
            }

            // The label shows which case ran. It reads -99 when no case set a value, -1 or -2 for
            // an unmatched hover direction, and a branch number plus 0.0001 or 0.0002 when the
            // boundary check cancelled the target.
            edgeCorrectionDebugLBL.Content = edgeCorrectionValue;

            // Only a surviving target that also has a border is passed on. A cancelled target, or
            // a case that set no border, leaves the selection untouched for this hover, although
            // previousModule still advances below.
            if (targetModule != null && targetBorder != null)
            {
                // previousBorder must already be set and sit in a Grid here, because its parent's
                // Name is read before the call that follows.
                string previousParentName = (previousBorder.Parent as Grid).Name;

                // HandleDragDirection receives the chosen border and the hover direction. The two
                // checks after it read dragSelection and dragCount as they stand once that call
                // returns.
                HandleDragDirection(targetBorder, hoverDirection);

                // matching dragselection with the target direction to ensure it matches the rotation
                if (dragSelection == false && ((dragDirection == "B" | dragDirection == "R") && firstModuleBorder.BorderBrush != unselectedBrush && firstModuleBorder.BorderBrush != highlightBrush && dragCount.Count == 1 + moduleThickness))
                {
                    // This runs when a deselecting drag heading down or right has dragCount at
                    // exactly 1 + moduleThickness and the first module's selected border has a
                    // brush that is neither unselectedBrush nor highlightBrush. The drag then
                    // switches back to selecting and continues from that border. Example:
                    // moduleThickness 2 needs dragCount.Count == 3.
                    dragSelection = true;
                    previousBorder = firstModuleBorder;
                }

                if (dragSelection == false && ((dragDirection == "T" | dragDirection == "L") && lastModuleBorder.BorderBrush != unselectedBrush && lastModuleBorder.BorderBrush != highlightBrush && dragCount.Count == 1 + moduleThickness))
                {
                    // Mirror of the previous check for drags heading up or left, using the last
                    // module's selected border.
                    dragSelection = true;
                    previousBorder = lastModuleBorder;
                }
            }
            // Stored for the next call, which reads this module's parent at its start.
            previousModule = hoveredModule;
        }
    }
}
