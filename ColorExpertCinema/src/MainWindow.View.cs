/*
 * Builds the main window entirely in code rather than from markup. Each field below creates one
 * control with its Name, caption, range and starting state. InitializeComponent then registers
 * those names, nests the controls into a side panel, a three-tab area above a Reset/Apply bar, a
 * dimming overlay and a slide-in test pattern panel, and attaches the controls' events to handlers
 * elsewhere in the partial class. Handlers are attached only after the fields and the combo boxes
 * have their starting values, so none of those starting values runs a handler. The tab selection
 * is set last, after its SelectionChanged handler is attached.
 */
using System.Management;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using Xceed.Wpf.Toolkit;

namespace ColorExpertCinema
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Each element is built in code with its Name set. Setting Name this way does not register
        /// it in a namescope, so FindName finds it only because InitializeComponent calls RegisterName.
        /// </summary>
        internal Grid MainContainer = new Grid { Name = "MainContainer" };
        /// <summary>
        /// First child of the side panel column. No Source is set here, so the image stays blank
        /// until something assigns one.
        /// </summary>
        internal Image imgLogo = new Image { Name = "imgLogo" };
        /// <summary>
        /// Heading that stays visible at the top of the side panel. It shares its text with
        /// lblDisplaySpecification, which sits inside the editable block that starts collapsed.
        /// </summary>
        internal TextBlock lblDisplaySpecTitle = new TextBlock { Name = "lblDisplaySpecTitle", Text = "DISPLAY SPECIFICATION" };
        /// <summary>
        /// The side panel places each "...Opt" caption in one horizontal row with its "...Selected"
        /// partner, so the caption and the current value read side by side.
        /// </summary>
        internal Label lblPixelPitchOpt = new Label { Name = "lblPixelPitchOpt", Content = "PIXEL PITCH" };
        /// <summary>
        /// Starts with no content. It is the value half of the PIXEL PITCH row.
        /// </summary>
        internal Label lblPixelPitchSelected = new Label { Name = "lblPixelPitchSelected" };
        internal Label lblResolutionOpt = new Label { Name = "lblResolutionOpt", Content = "RESOLUTION" };
        internal Label lblResolutionSelected = new Label { Name = "lblResolutionSelected" };
        internal Label lblPositionOpt = new Label { Name = "lblPositionOpt", Content = "POSITION" };
        internal Label lblPositionSelected = new Label { Name = "lblPositionSelected" };
        /// <summary>
        /// Placed directly above the displaySpecification column, which InitializeComponent creates
        /// with Visibility Collapsed, so that column takes no space until its Visibility changes.
        /// Click runs btnEdit_Click.
        /// </summary>
        internal Button btnEdit = new Button { Name = "btnEdit", Content = "EDIT" };
        internal TextBlock lblViewOptions = new TextBlock { Name = "lblViewOptions", Text = "VIEW OPTIONS" };
        /// <summary>
        /// The only one of the four view options that starts enabled. Each of the four checkboxes
        /// has its own Click handler, and Click fires only on user toggles, not when IsChecked is
        /// set in code.
        /// </summary>
        internal CheckBox chkShowCabinetID = new CheckBox { Name = "chkShowCabinetID", Content = "CABINET ID" };
        /// <summary>
        /// Starts disabled, so it cannot be clicked until IsEnabled is set to true.
        /// </summary>
        internal CheckBox chkShowPixelRGB = new CheckBox { Name = "chkShowPixelRGB", Content = "PIXEL RGB CC", IsEnabled = false };
        internal CheckBox chkShowModuleRGB = new CheckBox { Name = "chkShowModuleRGB", Content = "MODULE RGB CC", IsEnabled = false };
        internal CheckBox chkShowEdgeCorrection = new CheckBox { Name = "chkShowEdgeCorrection", Content = "EDGE CORRECTION", IsEnabled = false };
        /// <summary>
        /// Second heading with the same text as lblDisplaySpecTitle. It is the first child of the
        /// collapsed displaySpecification column, so it appears only while that column is visible.
        /// </summary>
        internal TextBlock lblDisplaySpecification = new TextBlock { Name = "lblDisplaySpecification", Text = "DISPLAY SPECIFICATION" };
        internal Label lblPixelPitch = new Label { Name = "lblPixelPitch", Content = "PIXEL PITCH" };
        /// <summary>
        /// Gets cbi1 and cbi2 as its items in InitializeComponent, where SelectedIndex is set to 0
        /// before SelectionChanged is subscribed. The default "2.5" choice therefore does not run
        /// cmbPixelPitch_SelectionChanged.
        /// </summary>
        internal ComboBox cmbPixelPitch = new ComboBox { Name = "cmbPixelPitch" };
        /// <summary>
        /// Named like the other fields, so the reflection loop also registers it with the name
        /// scope, even though it is reached only through cmbPixelPitch.Items.
        /// </summary>
        internal ComboBoxItem cbi1 = new ComboBoxItem { Name = "cbi1", Content = "2.5" };
        internal ComboBoxItem cbi2 = new ComboBoxItem { Name = "cbi2", Content = "3.3" };
        internal Label lblResolution = new Label { Name = "lblResolution", Content = "RESOLUTION" };
        /// <summary>
        /// Same pattern as cmbPixelPitch. SelectedIndex 0 ("2K") is set before the handler is
        /// attached, so the first user change is the first SelectionChanged the handler sees.
        /// </summary>
        internal ComboBox cmbResolution = new ComboBox { Name = "cmbResolution" };
        internal ComboBoxItem cbix1 = new ComboBoxItem { Name = "cbix1", Content = "2K" };
        internal ComboBoxItem cbix2 = new ComboBoxItem { Name = "cbix2", Content = "4K" };
        internal Label lblPosition = new Label { Name = "lblPosition", Content = "POSITION" };
        /// <summary>
        /// Has no GroupName, so WPF makes it mutually exclusive only with btnPositionRight, its
        /// sibling in the same horizontal row. IsChecked is set here, before any Click handler
        /// exists.
        /// </summary>
        internal RadioButton btnPositionLeft = new RadioButton { Name = "btnPositionLeft", Content = "LEFT", IsChecked = true };
        internal RadioButton btnPositionRight = new RadioButton { Name = "btnPositionRight", Content = "RIGHT" };
        /// <summary>
        /// Section heading for the import and export buttons below it in the side panel.
        /// </summary>
        internal TextBlock lblDataImportExport = new TextBlock { Name = "lblDataImportExport", Text = "DATA" };
        internal Button btnPixelImport = new Button { Name = "btnPixelImport", Content = "PIXEL DATA IMPORT" };
        /// <summary>
        /// Click runs btnDataImport_Click. btnDataExport beside it runs btnDataExport_Click.
        /// </summary>
        internal Button btnDataImport = new Button { Name = "btnDataImport", Content = "IMPORT" };
        internal Button btnDataExport = new Button { Name = "btnDataExport", Content = "EXPORT" };
        internal TextBlock lblTestPattern = new TextBlock { Name = "lblTestPattern", Text = "TEST PATTERN" };
        /// <summary>
        /// Click runs btnTestPatternOpen_Click. The panel it relates to, pnlColorPattern, starts
        /// pushed past the right edge of the window.
        /// </summary>
        internal Button btnTestPatternOpen = new Button { Name = "btnTestPatternOpen", Content = "OPEN" };
        internal TextBlock lblHelp = new TextBlock { Name = "lblHelp", Text = "HELP" };
        internal Button btnAbout = new Button { Name = "btnAbout", Content = "ABOUT" };
        internal Button btnManual = new Button { Name = "btnManual", Content = "MANUAL" };
        /// <summary>
        /// Gets three TabItems in order, so index 0 is COLOR CORRECTION, 1 is EDGE CORRECTION and 2
        /// is COLORIMETER CALIBRATION. It is the last child of a DockPanel, so it fills whatever
        /// space the bottom pnlControls bar leaves.
        /// </summary>
        internal TabControl tabControl = new TabControl { Name = "tabControl" };
        /// <summary>
        /// Holds a single horizontal row of three columns: cabinet selection, module selection, and
        /// the R/G/B gain controls. It becomes the content of colorContent, the scroll viewer shown
        /// in tab 0.
        /// </summary>
        internal Grid colorGrid = new Grid { Name = "colorGrid" };
        internal ScrollViewer colorContent = new ScrollViewer { Name = "colorContent" };
        /// <summary>
        /// The Transparent background is required for the drag-selection handlers. A canvas with a
        /// null background is not hit-tested over its empty areas, so the PreviewMouse down, move
        /// and up handlers would fire only over child elements. Its single child is a Grid that
        /// stacks exampleGrid and dragSelectionCanvas in one cell.
        /// </summary>
        internal Canvas cabinetCanvas = new Canvas { Name = "cabinetCanvas", Width = 500, Height = 430, Background = Brushes.Transparent };
        /// <summary>
        /// Shares GroupName "Correction" with rBtnCorrectionModule. The two sit in different parent
        /// columns of colorGrid, so only the shared GroupName keeps exactly one of them checked.
        /// </summary>
        internal RadioButton rBtnCorrectionCabinet = new RadioButton { Name = "rBtnCorrectionCabinet", Content = "CABINET", GroupName = "Correction", IsChecked = true };
        internal Button btnColorCorrectionDeselect = new Button { Name = "btnColorCorrectionDeselect", Content = "DESELECT ALL" };
        internal Button btnColorCorrectionSelect = new Button { Name = "btnColorCorrectionSelect", Content = "SELECT ALL" };
        /// <summary>
        /// Lies on top of exampleGrid in the same grid cell and holds SelectionRectangle.
        /// IsHitTestVisible false lets clicks pass through the rectangle to the cabinet buttons and
        /// the canvas handlers underneath. Without it, the rectangle would swallow mouse input
        /// where it is drawn.
        /// </summary>
        internal Canvas dragSelectionCanvas = new Canvas { Name = "dragSelectionCanvas", IsHitTestVisible = false };
        internal Border dragSelectionBorder = new Border { Name = "dragSelectionBorder" };
        /// <summary>
        /// Starts empty. It is added before dragSelectionCanvas, and a later child in a Grid cell
        /// draws on top, so the selection rectangle appears over its content.
        /// </summary>
        internal Grid exampleGrid = new Grid { Name = "exampleGrid" };
        internal Canvas testCanvas = new Canvas { Name = "testCanvas" };
        /// <summary>
        /// Cabinet names use two-digit numbers, btnCabinet00 to btnCabinet87, while module names
        /// use plain numbers. A FindName lookup for index 5 therefore needs "btnCabinet05", not
        /// "btnCabinet5".
        /// </summary>
        internal ToggleButton btnCabinet00 = new ToggleButton { Name = "btnCabinet00" };
        internal ToggleButton btnCabinet01 = new ToggleButton { Name = "btnCabinet01" };
        internal ToggleButton btnCabinet02 = new ToggleButton { Name = "btnCabinet02" };
        internal ToggleButton btnCabinet03 = new ToggleButton { Name = "btnCabinet03" };
        internal ToggleButton btnCabinet04 = new ToggleButton { Name = "btnCabinet04" };
        internal ToggleButton btnCabinet05 = new ToggleButton { Name = "btnCabinet05" };
        internal ToggleButton btnCabinet06 = new ToggleButton { Name = "btnCabinet06" };
        internal ToggleButton btnCabinet07 = new ToggleButton { Name = "btnCabinet07" };
        internal ToggleButton btnCabinet08 = new ToggleButton { Name = "btnCabinet08" };
        internal ToggleButton btnCabinet09 = new ToggleButton { Name = "btnCabinet09" };
        internal ToggleButton btnCabinet10 = new ToggleButton { Name = "btnCabinet10" };
        internal ToggleButton btnCabinet11 = new ToggleButton { Name = "btnCabinet11" };
        internal ToggleButton btnCabinet12 = new ToggleButton { Name = "btnCabinet12" };
        internal ToggleButton btnCabinet13 = new ToggleButton { Name = "btnCabinet13" };
        internal ToggleButton btnCabinet14 = new ToggleButton { Name = "btnCabinet14" };
        internal ToggleButton btnCabinet15 = new ToggleButton { Name = "btnCabinet15" };
        internal ToggleButton btnCabinet16 = new ToggleButton { Name = "btnCabinet16" };
        internal ToggleButton btnCabinet17 = new ToggleButton { Name = "btnCabinet17" };
        internal ToggleButton btnCabinet18 = new ToggleButton { Name = "btnCabinet18" };
        internal ToggleButton btnCabinet19 = new ToggleButton { Name = "btnCabinet19" };
        internal ToggleButton btnCabinet20 = new ToggleButton { Name = "btnCabinet20" };
        internal ToggleButton btnCabinet21 = new ToggleButton { Name = "btnCabinet21" };
        internal ToggleButton btnCabinet22 = new ToggleButton { Name = "btnCabinet22" };
        internal ToggleButton btnCabinet23 = new ToggleButton { Name = "btnCabinet23" };
        internal ToggleButton btnCabinet24 = new ToggleButton { Name = "btnCabinet24" };
        internal ToggleButton btnCabinet25 = new ToggleButton { Name = "btnCabinet25" };
        internal ToggleButton btnCabinet26 = new ToggleButton { Name = "btnCabinet26" };
        internal ToggleButton btnCabinet27 = new ToggleButton { Name = "btnCabinet27" };
        internal ToggleButton btnCabinet28 = new ToggleButton { Name = "btnCabinet28" };
        internal ToggleButton btnCabinet29 = new ToggleButton { Name = "btnCabinet29" };
        internal ToggleButton btnCabinet30 = new ToggleButton { Name = "btnCabinet30" };
        internal ToggleButton btnCabinet31 = new ToggleButton { Name = "btnCabinet31" };
        internal ToggleButton btnCabinet32 = new ToggleButton { Name = "btnCabinet32" };
        internal ToggleButton btnCabinet33 = new ToggleButton { Name = "btnCabinet33" };
        internal ToggleButton btnCabinet34 = new ToggleButton { Name = "btnCabinet34" };
        internal ToggleButton btnCabinet35 = new ToggleButton { Name = "btnCabinet35" };
        internal ToggleButton btnCabinet36 = new ToggleButton { Name = "btnCabinet36" };
        internal ToggleButton btnCabinet37 = new ToggleButton { Name = "btnCabinet37" };
        internal ToggleButton btnCabinet38 = new ToggleButton { Name = "btnCabinet38" };
        internal ToggleButton btnCabinet39 = new ToggleButton { Name = "btnCabinet39" };
        internal ToggleButton btnCabinet40 = new ToggleButton { Name = "btnCabinet40" };
        internal ToggleButton btnCabinet41 = new ToggleButton { Name = "btnCabinet41" };
        internal ToggleButton btnCabinet42 = new ToggleButton { Name = "btnCabinet42" };
        internal ToggleButton btnCabinet43 = new ToggleButton { Name = "btnCabinet43" };
        internal ToggleButton btnCabinet44 = new ToggleButton { Name = "btnCabinet44" };
        internal ToggleButton btnCabinet45 = new ToggleButton { Name = "btnCabinet45" };
        internal ToggleButton btnCabinet46 = new ToggleButton { Name = "btnCabinet46" };
        internal ToggleButton btnCabinet47 = new ToggleButton { Name = "btnCabinet47" };
        internal ToggleButton btnCabinet48 = new ToggleButton { Name = "btnCabinet48" };
        internal ToggleButton btnCabinet49 = new ToggleButton { Name = "btnCabinet49" };
        internal ToggleButton btnCabinet50 = new ToggleButton { Name = "btnCabinet50" };
        internal ToggleButton btnCabinet51 = new ToggleButton { Name = "btnCabinet51" };
        internal ToggleButton btnCabinet52 = new ToggleButton { Name = "btnCabinet52" };
        internal ToggleButton btnCabinet53 = new ToggleButton { Name = "btnCabinet53" };
        internal ToggleButton btnCabinet54 = new ToggleButton { Name = "btnCabinet54" };
        internal ToggleButton btnCabinet55 = new ToggleButton { Name = "btnCabinet55" };
        internal ToggleButton btnCabinet56 = new ToggleButton { Name = "btnCabinet56" };
        internal ToggleButton btnCabinet57 = new ToggleButton { Name = "btnCabinet57" };
        internal ToggleButton btnCabinet58 = new ToggleButton { Name = "btnCabinet58" };
        internal ToggleButton btnCabinet59 = new ToggleButton { Name = "btnCabinet59" };
        internal ToggleButton btnCabinet60 = new ToggleButton { Name = "btnCabinet60" };
        internal ToggleButton btnCabinet61 = new ToggleButton { Name = "btnCabinet61" };
        internal ToggleButton btnCabinet62 = new ToggleButton { Name = "btnCabinet62" };
        internal ToggleButton btnCabinet63 = new ToggleButton { Name = "btnCabinet63" };
        internal ToggleButton btnCabinet64 = new ToggleButton { Name = "btnCabinet64" };
        internal ToggleButton btnCabinet65 = new ToggleButton { Name = "btnCabinet65" };
        internal ToggleButton btnCabinet66 = new ToggleButton { Name = "btnCabinet66" };
        internal ToggleButton btnCabinet67 = new ToggleButton { Name = "btnCabinet67" };
        internal ToggleButton btnCabinet68 = new ToggleButton { Name = "btnCabinet68" };
        internal ToggleButton btnCabinet69 = new ToggleButton { Name = "btnCabinet69" };
        internal ToggleButton btnCabinet70 = new ToggleButton { Name = "btnCabinet70" };
        internal ToggleButton btnCabinet71 = new ToggleButton { Name = "btnCabinet71" };
        internal ToggleButton btnCabinet72 = new ToggleButton { Name = "btnCabinet72" };
        internal ToggleButton btnCabinet73 = new ToggleButton { Name = "btnCabinet73" };
        internal ToggleButton btnCabinet74 = new ToggleButton { Name = "btnCabinet74" };
        internal ToggleButton btnCabinet75 = new ToggleButton { Name = "btnCabinet75" };
        internal ToggleButton btnCabinet76 = new ToggleButton { Name = "btnCabinet76" };
        internal ToggleButton btnCabinet77 = new ToggleButton { Name = "btnCabinet77" };
        internal ToggleButton btnCabinet78 = new ToggleButton { Name = "btnCabinet78" };
        internal ToggleButton btnCabinet79 = new ToggleButton { Name = "btnCabinet79" };
        internal ToggleButton btnCabinet80 = new ToggleButton { Name = "btnCabinet80" };
        internal ToggleButton btnCabinet81 = new ToggleButton { Name = "btnCabinet81" };
        internal ToggleButton btnCabinet82 = new ToggleButton { Name = "btnCabinet82" };
        internal ToggleButton btnCabinet83 = new ToggleButton { Name = "btnCabinet83" };
        internal ToggleButton btnCabinet84 = new ToggleButton { Name = "btnCabinet84" };
        internal ToggleButton btnCabinet85 = new ToggleButton { Name = "btnCabinet85" };
        internal ToggleButton btnCabinet86 = new ToggleButton { Name = "btnCabinet86" };
        internal ToggleButton btnCabinet87 = new ToggleButton { Name = "btnCabinet87" };
        /// <summary>
        /// Fixed at 250 by 450 with a Transparent background, so its PreviewMouse handlers also
        /// fire over the gaps between modules. The loop places 24 modules of 48 by 64 on a 4-column
        /// grid. For example, module 24 lands at left 23 + 3 * 51 = 176 and top 23 + 5 * 67 = 358,
        /// so its far corner is at 224, 422, inside the canvas.
        /// </summary>
        internal Canvas moduleCanvas = new Canvas { Name = "moduleCanvas", Width = 250, Height = 450, Background = Brushes.Transparent };
        /// <summary>
        /// Counterpart of rBtnCorrectionCabinet in GroupName "Correction". Checking it unchecks the
        /// cabinet option even across columns, and then runs rBtnCorrectionModule_Checked.
        /// </summary>
        internal RadioButton rBtnCorrectionModule = new RadioButton { Name = "rBtnCorrectionModule", Content = "MODULE", GroupName = "Correction" };
        internal Label lblCabinetID = new Label { Name = "lblCabinetID", Content = "CABINET" };
        /// <summary>
        /// Minimum 0 with no Maximum. PreviewTextInput is routed through NumberValidationTextBox,
        /// and both Spinned and ValueChanged have handlers, so one spinner click can raise both.
        /// </summary>
        internal IntegerUpDown iudCabinetId = new IntegerUpDown { Name = "iudCabinetId", Minimum = 0, Value = 0, Width = 80 };
        /// <summary>
        /// Click runs chkSelectAllModuleID_Unchecked, the same handler as the ALL checkbox's
        /// Unchecked event. The button itself leaves the checkbox's IsChecked unchanged.
        /// </summary>
        internal Button btnColorModuleDeselect = new Button { Name = "btnColorModuleDeselect", Content = "DESELECT ALL" };
        /// <summary>
        /// Click runs chkSelectAllModuleID_Checked, the handler that the ALL checkbox also uses for
        /// its Checked event.
        /// </summary>
        internal Button btnColorModuleSelect = new Button { Name = "btnColorModuleSelect", Content = "SELECT ALL" };
        /// <summary>
        /// Checking and unchecking it run the same two handlers as the SELECT ALL and DESELECT ALL
        /// buttons next to it.
        /// </summary>
        internal CheckBox chkSelectAllModuleID = new CheckBox { Name = "chkSelectAllModuleID", Content = "ALL" };
        /// <summary>
        /// The names btnModule1 to btnModule24 are looked up by the layout loop as "btnModule" + i.
        /// If one Name changes, FindName returns null and the loop throws when it sets Content. The
        /// loop also sets each module's caption, size and canvas position.
        /// </summary>
        internal ToggleButton btnModule1 = new ToggleButton { Name = "btnModule1" };
        internal ToggleButton btnModule2 = new ToggleButton { Name = "btnModule2" };
        internal ToggleButton btnModule3 = new ToggleButton { Name = "btnModule3" };
        internal ToggleButton btnModule4 = new ToggleButton { Name = "btnModule4" };
        internal ToggleButton btnModule5 = new ToggleButton { Name = "btnModule5" };
        internal ToggleButton btnModule6 = new ToggleButton { Name = "btnModule6" };
        internal ToggleButton btnModule7 = new ToggleButton { Name = "btnModule7" };
        internal ToggleButton btnModule8 = new ToggleButton { Name = "btnModule8" };
        internal ToggleButton btnModule9 = new ToggleButton { Name = "btnModule9" };
        internal ToggleButton btnModule10 = new ToggleButton { Name = "btnModule10" };
        internal ToggleButton btnModule11 = new ToggleButton { Name = "btnModule11" };
        internal ToggleButton btnModule12 = new ToggleButton { Name = "btnModule12" };
        internal ToggleButton btnModule13 = new ToggleButton { Name = "btnModule13" };
        internal ToggleButton btnModule14 = new ToggleButton { Name = "btnModule14" };
        internal ToggleButton btnModule15 = new ToggleButton { Name = "btnModule15" };
        internal ToggleButton btnModule16 = new ToggleButton { Name = "btnModule16" };
        internal ToggleButton btnModule17 = new ToggleButton { Name = "btnModule17" };
        internal ToggleButton btnModule18 = new ToggleButton { Name = "btnModule18" };
        internal ToggleButton btnModule19 = new ToggleButton { Name = "btnModule19" };
        internal ToggleButton btnModule20 = new ToggleButton { Name = "btnModule20" };
        internal ToggleButton btnModule21 = new ToggleButton { Name = "btnModule21" };
        internal ToggleButton btnModule22 = new ToggleButton { Name = "btnModule22" };
        internal ToggleButton btnModule23 = new ToggleButton { Name = "btnModule23" };
        internal ToggleButton btnModule24 = new ToggleButton { Name = "btnModule24" };
        /// <summary>
        /// Starts with no text. It is the top of the gain column, above the three gain rows.
        /// </summary>
        internal TextBlock tbColorCorrectionHelper = new TextBlock { Name = "tbColorCorrectionHelper" };
        internal Label lblRgain = new Label { Name = "lblRgain", Content = "R" };
        internal Button btnRgainMinus = new Button { Name = "btnRgainMinus", Content = "-" };
        /// <summary>
        /// Range 0 to 127 with no starting Value, so it starts at 0. Thumb DragStarted and
        /// DragCompleted are routed events raised by the thumb inside the slider's template, and
        /// Slider has no CLR event for them. That is why InitializeComponent attaches them with
        /// AddHandler.
        /// </summary>
        internal Slider sdrRGain = new Slider { Name = "sdrRGain", Minimum = 0, Maximum = 127, Width = 200 };
        internal Button btnRgainPlus = new Button { Name = "btnRgainPlus", Content = "+" };
        /// <summary>
        /// MaxLength 3 fits the slider's largest value, 127. MaxLength limits only typed input, not
        /// text assigned in code. Typed characters first pass through txtRgain_PreviewTextInput.
        /// </summary>
        internal TextBox txtRgain = new TextBox { Name = "txtRgain", MaxLength = 3, Width = 40 };
        internal Label lblGgain = new Label { Name = "lblGgain", Content = "G" };
        internal Button btnGgainMinus = new Button { Name = "btnGgainMinus", Content = "-" };
        /// <summary>
        /// Same 0 to 127 range and drag handlers as sdrRGain, with its own ValueChanged handler.
        /// </summary>
        internal Slider sdrGGain = new Slider { Name = "sdrGGain", Minimum = 0, Maximum = 127, Width = 200 };
        internal Button btnGgainPlus = new Button { Name = "btnGgainPlus", Content = "+" };
        /// <summary>
        /// Shares txtRgain_PreviewTextInput for typed characters and also has
        /// NumberValidationKeyPress on KeyDown. TextChanged goes to txtGgain_TextChanged.
        /// </summary>
        internal TextBox txtGgain = new TextBox { Name = "txtGgain", MaxLength = 3, Width = 40 };
        internal Label lblBgain = new Label { Name = "lblBgain", Content = "B" };
        internal Button btnBgainMinus = new Button { Name = "btnBgainMinus", Content = "-" };
        internal Slider sdrBGain = new Slider { Name = "sdrBGain", Minimum = 0, Maximum = 127, Width = 200 };
        internal Button btnBgainPlus = new Button { Name = "btnBgainPlus", Content = "+" };
        /// <summary>
        /// Same handler set as txtGgain, with TextChanged going to txtBgain_TextChanged.
        /// </summary>
        internal TextBox txtBgain = new TextBox { Name = "txtBgain", MaxLength = 3, Width = 40 };
        /// <summary>
        /// Click runs btnColorCorrectionReset_Click, the same handler as the RESET button in the
        /// bottom bar.
        /// </summary>
        internal Button btnDefaultColorCorrection = new Button { Name = "btnDefaultColorCorrection", Content = "DEFAULT" };
        /// <summary>
        /// Click runs btnColorCorrectionApply_Click. The bottom APPLY button and both
        /// edge-correction APPLY buttons also run it, so any change to that handler affects all
        /// four buttons.
        /// </summary>
        internal Button btnApplyColorCorrection = new Button { Name = "btnApplyColorCorrection", Content = "APPLY" };
        /// <summary>
        /// Toolkit colour picker placed below the gain rows. Its SelectedColorChanged event runs
        /// ClrPcker_Background_SelectedColorChanged.
        /// </summary>
        internal ColorPicker ClrPcker_Background = new ColorPicker { Name = "ClrPcker_Background" };
        internal Button btnGainRestore = new Button { Name = "btnGainRestore", Content = "RESTORE" };
        /// <summary>
        /// Content of tab 1. It scrolls a column holding the helper text, the debug label,
        /// edgeScroller, the option row and the control row.
        /// </summary>
        internal ScrollViewer edgeContent = new ScrollViewer { Name = "edgeContent" };
        internal TextBlock tbEdgeCorrectionHelper = new TextBlock { Name = "tbEdgeCorrectionHelper" };
        /// <summary>
        /// Hidden rather than Collapsed, so it still takes its layout space between the helper text
        /// and edgeScroller, and showing it does not move the controls below.
        /// </summary>
        internal Label edgeCorrectionDebugLBL = new Label { Name = "edgeCorrectionDebugLBL", Visibility = Visibility.Hidden };
        /// <summary>
        /// canvasWidth and canvasHeight appear in a field initializer, so the language requires
        /// them to be static or const. Both scroll bars are Hidden, not Disabled, so the viewer can
        /// still scroll its content but shows no bars.
        /// </summary>
        internal ScrollViewer edgeScroller = new ScrollViewer { Name = "edgeScroller", Width = canvasWidth, Height = canvasHeight, HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden, VerticalScrollBarVisibility = ScrollBarVisibility.Hidden };
        /// <summary>
        /// The scrolled content of edgeScroller. It starts empty here.
        /// </summary>
        internal Grid edgeGrid = new Grid { Name = "edgeGrid" };
        internal Label lblSelectOption = new Label { Name = "lblSelectOption", Content = "OPTION" };
        /// <summary>
        /// Has no GroupName and shares a row with rBtnOptionMulti, so the two are exclusive. It
        /// starts checked, matching singleControls visible and multiControls collapsed.
        /// </summary>
        internal RadioButton rBtnOptionSingle = new RadioButton { Name = "rBtnOptionSingle", Content = "SINGLE", IsChecked = true };
        internal RadioButton rBtnOptionMulti = new RadioButton { Name = "rBtnOptionMulti", Content = "MULTI" };
        /// <summary>
        /// Its first child is a 3-column grid filled with Blank, Top, Blank, Left, Blank, Right,
        /// Blank, Bottom. That puts Top at the top middle, Left and Right on the sides of an empty
        /// centre, and Bottom at the bottom middle, forming a cross.
        /// </summary>
        internal StackPanel singleControls = new StackPanel { Name = "singleControls" };
        /// <summary>
        /// Range 0 to 32767 stepping by 50. That step matches rBtnUnit50, the unit checked at
        /// start. The starting Value defaultEdgeValue is used in a field initializer, so it must be
        /// static or const.
        /// </summary>
        internal IntegerUpDown iudEdgeTop = new IntegerUpDown { Name = "iudEdgeTop", Minimum = 0, Maximum = 32767, Increment = 50, Value = defaultEdgeValue };
        internal IntegerUpDown iudEdgeLeft = new IntegerUpDown { Name = "iudEdgeLeft", Minimum = 0, Maximum = 32767, Increment = 50, Value = defaultEdgeValue };
        internal IntegerUpDown iudEdgeRight = new IntegerUpDown { Name = "iudEdgeRight", Minimum = 0, Maximum = 32767, Increment = 50, Value = defaultEdgeValue };
        internal IntegerUpDown iudEdgeBottom = new IntegerUpDown { Name = "iudEdgeBottom", Minimum = 0, Maximum = 32767, Increment = 50, Value = defaultEdgeValue };
        internal Label lblNumericUnit = new Label { Name = "lblNumericUnit", Content = "UNIT" };
        /// <summary>
        /// No GroupName, so this group is the three single-mode unit buttons in one row.
        /// rBtnMultiUnit50 to 200 sit in another row and form a separate group. IsChecked is set
        /// before rBtnUnit50_Checked is attached, so that handler does not run at startup.
        /// </summary>
        internal RadioButton rBtnUnit50 = new RadioButton { Name = "rBtnUnit50", Content = "50", IsChecked = true };
        internal RadioButton rBtnUnit100 = new RadioButton { Name = "rBtnUnit100", Content = "100" };
        internal RadioButton rBtnUnit200 = new RadioButton { Name = "rBtnUnit200", Content = "200" };
        /// <summary>
        /// Click runs btnEdgeCorrectionRestoreSINGLE_Click. The multi-mode RESTORE button has its
        /// own handler.
        /// </summary>
        internal Button btnEdgeCorrectionSingleRestore = new Button { Name = "btnEdgeCorrectionSingleRestore", Content = "RESTORE" };
        internal Button btnEdgeCorrectionSingleApply = new Button { Name = "btnEdgeCorrectionSingleApply", Content = "APPLY" };
        /// <summary>
        /// Starts Collapsed, so it takes no space in the row it shares with singleControls until
        /// its Visibility changes.
        /// </summary>
        internal StackPanel multiControls = new StackPanel { Name = "multiControls", Visibility = Visibility.Collapsed };
        /// <summary>
        /// Starts checked. It is wired through Click, not Checked, so oppositeToggle_Checked runs
        /// on every user click in either direction but not when IsChecked is set in code.
        /// </summary>
        internal CheckBox oppositeToggle = new CheckBox { Name = "oppositeToggle", Content = "BOTH SIDES OF AN EDGE", IsChecked = true };
        internal Button btnEdgeCorrectionMultiApply = new Button { Name = "btnEdgeCorrectionMultiApply", Content = "APPLY" };
        internal Button btnEdgeCorrectionMultiRestore = new Button { Name = "btnEdgeCorrectionMultiRestore", Content = "RESTORE" };
        /// <summary>
        /// Click runs btnEdgeCorrectionDeselectMULTI_Click. Only multi mode has a deselect button.
        /// </summary>
        internal Button btnEdgeCorrectionMultiDeselect = new Button { Name = "btnEdgeCorrectionMultiDeselect", Content = "DESELECT" };
        internal Label label = new Label { Name = "label", Content = "ZOOM" };
        /// <summary>
        /// Its starting text "100%" agrees with sdrZoom's starting Value of 100. Typed characters
        /// pass through txtRgain_PreviewTextInput, and edits run zoomValue_TextChanged.
        /// </summary>
        internal TextBox zoomValue = new TextBox { Name = "zoomValue", Text = "100%", Width = 50 };
        internal Button btnZoomMinus = new Button { Name = "btnZoomMinus", Content = "-" };
        /// <summary>
        /// Zoom runs from 100 to 500 and starts at its minimum, so the minus button and the slider
        /// can only zoom back down to the starting view.
        /// </summary>
        internal Slider sdrZoom = new Slider { Name = "sdrZoom", Minimum = 100, Maximum = 500, Value = 100, Width = 150 };
        internal Button btnZoomPlus = new Button { Name = "btnZoomPlus", Content = "+" };
        /// <summary>
        /// mirrorWidth and mirrorHeight are used in a field initializer, so they must be static or
        /// const. The DimGray background also makes the whole grid hit-testable for its MouseDown
        /// and MouseMove handlers.
        /// </summary>
        internal Grid edgeGridMirror = new Grid { Name = "edgeGridMirror", Width = mirrorWidth, Height = mirrorHeight, Background = Brushes.DimGray };
        /// <summary>
        /// Starts the same size as edgeGridMirror and pinned to its top-left corner, so at first it
        /// outlines the whole mirror.
        /// </summary>
        internal Rectangle edgeDragZoomRectangle = new Rectangle { Name = "edgeDragZoomRectangle", Width = mirrorWidth, Height = mirrorHeight, Stroke = Brushes.White, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top };
        /// <summary>
        /// Symmetric range -16384 to 16384 starting at 0, stepping by 50. That step matches
        /// rBtnMultiUnit50, checked at start.
        /// </summary>
        internal IntegerUpDown iudOffeset = new IntegerUpDown { Name = "iudOffeset", Minimum = -16384, Maximum = 16384, Increment = 50, Value = 0 };
        internal Label lblNumericUnitx = new Label { Name = "lblNumericUnitx", Content = "UNIT" };
        /// <summary>
        /// Exclusive only with rBtnMultiUnit100 and 200, its row siblings. Changing the single-mode
        /// unit leaves these buttons alone.
        /// </summary>
        internal RadioButton rBtnMultiUnit50 = new RadioButton { Name = "rBtnMultiUnit50", Content = "50", IsChecked = true };
        internal RadioButton rBtnMultiUnit100 = new RadioButton { Name = "rBtnMultiUnit100", Content = "100" };
        internal RadioButton rBtnMultiUnit200 = new RadioButton { Name = "rBtnMultiUnit200", Content = "200" };
        /// <summary>
        /// Starts with no content. It heads the colorimeter tab's left column.
        /// </summary>
        internal Label lblColorimeterStep = new Label { Name = "lblColorimeterStep" };
        internal TextBlock tbColorimeterHelper = new TextBlock { Name = "tbColorimeterHelper" };
        internal Label lblCabinet = new Label { Name = "lblCabinet", Content = "CABINET" };
        /// <summary>
        /// Minimum 0 with no Maximum. Only PreviewTextInput validation is attached, with no
        /// value-change handler.
        /// </summary>
        internal IntegerUpDown iudCabinet = new IntegerUpDown { Name = "iudCabinet", Minimum = 0, Value = 0, Width = 80 };
        internal CheckBox chkSelectAllModule = new CheckBox { Name = "chkSelectAllModule", Content = "ALL" };
        /// <summary>
        /// Unlike btnModule1 to 24, these are not given canvas positions. The loop sets Content to
        /// "1" through "24" and adds them in order to a 4-column UniformGrid, giving 6 rows filled
        /// left to right.
        /// </summary>
        internal ToggleButton btnModuleId1 = new ToggleButton { Name = "btnModuleId1" };
        internal ToggleButton btnModuleId2 = new ToggleButton { Name = "btnModuleId2" };
        internal ToggleButton btnModuleId3 = new ToggleButton { Name = "btnModuleId3" };
        internal ToggleButton btnModuleId4 = new ToggleButton { Name = "btnModuleId4" };
        internal ToggleButton btnModuleId5 = new ToggleButton { Name = "btnModuleId5" };
        internal ToggleButton btnModuleId6 = new ToggleButton { Name = "btnModuleId6" };
        internal ToggleButton btnModuleId7 = new ToggleButton { Name = "btnModuleId7" };
        internal ToggleButton btnModuleId8 = new ToggleButton { Name = "btnModuleId8" };
        internal ToggleButton btnModuleId9 = new ToggleButton { Name = "btnModuleId9" };
        internal ToggleButton btnModuleId10 = new ToggleButton { Name = "btnModuleId10" };
        internal ToggleButton btnModuleId11 = new ToggleButton { Name = "btnModuleId11" };
        internal ToggleButton btnModuleId12 = new ToggleButton { Name = "btnModuleId12" };
        internal ToggleButton btnModuleId13 = new ToggleButton { Name = "btnModuleId13" };
        internal ToggleButton btnModuleId14 = new ToggleButton { Name = "btnModuleId14" };
        internal ToggleButton btnModuleId15 = new ToggleButton { Name = "btnModuleId15" };
        internal ToggleButton btnModuleId16 = new ToggleButton { Name = "btnModuleId16" };
        internal ToggleButton btnModuleId17 = new ToggleButton { Name = "btnModuleId17" };
        internal ToggleButton btnModuleId18 = new ToggleButton { Name = "btnModuleId18" };
        internal ToggleButton btnModuleId19 = new ToggleButton { Name = "btnModuleId19" };
        internal ToggleButton btnModuleId20 = new ToggleButton { Name = "btnModuleId20" };
        internal ToggleButton btnModuleId21 = new ToggleButton { Name = "btnModuleId21" };
        internal ToggleButton btnModuleId22 = new ToggleButton { Name = "btnModuleId22" };
        internal ToggleButton btnModuleId23 = new ToggleButton { Name = "btnModuleId23" };
        internal ToggleButton btnModuleId24 = new ToggleButton { Name = "btnModuleId24" };
        internal TextBlock lblCalibrationSensor = new TextBlock { Name = "lblCalibrationSensor", Text = "SENSOR" };
        /// <summary>
        /// Gets no items here, so it starts with an empty list.
        /// </summary>
        internal ComboBox cmbDeviceName = new ComboBox { Name = "cmbDeviceName" };
        internal TextBlock lblMeasuredValues = new TextBlock { Name = "lblMeasuredValues", Text = "MEASURED VALUES" };
        internal TextBlock lblReferenceModule = new TextBlock { Name = "lblReferenceModule", Text = "REFERENCE" };
        internal TextBlock lblAdjustModule = new TextBlock { Name = "lblAdjustModule", Text = "TARGET" };
        internal TextBlock lblModuleNumber = new TextBlock { Name = "lblModuleNumber", Text = "MODULE" };
        /// <summary>
        /// Column 2 of the measured-values grid, under REFERENCE. Typed input goes through
        /// NumberValidationTextBox, and edits run txtModuleNumberReference_TextChanged.
        /// </summary>
        internal TextBox txtModuleNumberReference = new TextBox { Name = "txtModuleNumberReference" };
        /// <summary>
        /// Column 3, under TARGET, with its own TextChanged handler.
        /// </summary>
        internal TextBox txtModuleNumberTarget = new TextBox { Name = "txtModuleNumberTarget" };
        /// <summary>
        /// The measured-values grid has 3 columns: caption, reference, target. Each colour takes a
        /// header row (name plus two blanks) and four value rows. With the two top rows, that gives
        /// 6 + 4 * 15 = 66 cells, or 22 rows, so adding one control shifts every later cell.
        /// </summary>
        internal TextBlock lblBlue = new TextBlock { Name = "lblBlue", Text = "BLUE" };
        internal Label lblBlueCCT = new Label { Name = "lblBlueCCT", Content = "CCT" };
        internal TextBox txtBlueReferenceCCT = new TextBox { Name = "txtBlueReferenceCCT" };
        internal TextBox txtBlueTargetCCT = new TextBox { Name = "txtBlueTargetCCT" };
        internal Label lblBlueX = new Label { Name = "lblBlueX", Content = "x" };
        internal TextBox txtBlueReferenceX = new TextBox { Name = "txtBlueReferenceX" };
        internal TextBox txtBlueTargetX = new TextBox { Name = "txtBlueTargetX" };
        internal Label lblBlueY = new Label { Name = "lblBlueY", Content = "y" };
        internal TextBox txtBlueReferenceY = new TextBox { Name = "txtBlueReferenceY" };
        internal TextBox txtBlueTargetY = new TextBox { Name = "txtBlueTargetY" };
        internal Label lblBlueLV = new Label { Name = "lblBlueLV", Content = "Lv" };
        /// <summary>
        /// Besides NumberValidationTextBox, each Lv box for blue, green and red has its own
        /// TextChanged handler.
        /// </summary>
        internal TextBox txtBlueReferenceLV = new TextBox { Name = "txtBlueReferenceLV" };
        internal TextBox txtBlueTargetLV = new TextBox { Name = "txtBlueTargetLV" };
        internal TextBlock lblGreen = new TextBlock { Name = "lblGreen", Text = "GREEN" };
        internal Label lblGreenCCT = new Label { Name = "lblGreenCCT", Content = "CCT" };
        internal TextBox txtGreenReferenceCCT = new TextBox { Name = "txtGreenReferenceCCT" };
        internal TextBox txtGreenTargetCCT = new TextBox { Name = "txtGreenTargetCCT" };
        internal Label lblGreenX = new Label { Name = "lblGreenX", Content = "x" };
        internal TextBox txtGreenReferenceX = new TextBox { Name = "txtGreenReferenceX" };
        internal TextBox txtGreenTargetX = new TextBox { Name = "txtGreenTargetX" };
        internal Label lblGreenY = new Label { Name = "lblGreenY", Content = "y" };
        internal TextBox txtGreenReferenceY = new TextBox { Name = "txtGreenReferenceY" };
        internal TextBox txtGreenTargetY = new TextBox { Name = "txtGreenTargetY" };
        internal Label lblGreenLV = new Label { Name = "lblGreenLV", Content = "Lv" };
        internal TextBox txtGreenReferenceLV = new TextBox { Name = "txtGreenReferenceLV" };
        internal TextBox txtGreenTargetLV = new TextBox { Name = "txtGreenTargetLV" };
        internal TextBlock lblRed = new TextBlock { Name = "lblRed", Text = "RED" };
        internal Label lblRedCCT = new Label { Name = "lblRedCCT", Content = "CCT" };
        internal TextBox txtRedReferenceCCT = new TextBox { Name = "txtRedReferenceCCT" };
        internal TextBox txtRedTargetCCT = new TextBox { Name = "txtRedTargetCCT" };
        internal Label lblRedX = new Label { Name = "lblRedX", Content = "x" };
        internal TextBox txtRedReferenceX = new TextBox { Name = "txtRedReferenceX" };
        internal TextBox txtRedTargetX = new TextBox { Name = "txtRedTargetX" };
        internal Label lblRedY = new Label { Name = "lblRedY", Content = "y" };
        internal TextBox txtRedReferenceY = new TextBox { Name = "txtRedReferenceY" };
        internal TextBox txtRedTargetY = new TextBox { Name = "txtRedTargetY" };
        internal Label lblRedLV = new Label { Name = "lblRedLV", Content = "Lv" };
        internal TextBox txtRedReferenceLV = new TextBox { Name = "txtRedReferenceLV" };
        internal TextBox txtRedTargetLV = new TextBox { Name = "txtRedTargetLV" };
        internal TextBlock lblWhite = new TextBlock { Name = "lblWhite", Text = "WHITE" };
        internal Label lblWhiteCCT = new Label { Name = "lblWhiteCCT", Content = "CCT" };
        internal TextBox txtWhiteReferenceCCT = new TextBox { Name = "txtWhiteReferenceCCT" };
        internal TextBox txtWhiteTargetCCT = new TextBox { Name = "txtWhiteTargetCCT" };
        internal Label lblWhiteX = new Label { Name = "lblWhiteX", Content = "x" };
        internal TextBox txtWhiteReferenceX = new TextBox { Name = "txtWhiteReferenceX" };
        internal TextBox txtWhiteTargetX = new TextBox { Name = "txtWhiteTargetX" };
        internal Label lblWhiteY = new Label { Name = "lblWhiteY", Content = "y" };
        internal TextBox txtWhiteReferenceY = new TextBox { Name = "txtWhiteReferenceY" };
        internal TextBox txtWhiteTargetY = new TextBox { Name = "txtWhiteTargetY" };
        internal Label lblWhiteLV = new Label { Name = "lblWhiteLV", Content = "Lv" };
        internal TextBox txtWhiteReferenceLV = new TextBox { Name = "txtWhiteReferenceLV" };
        internal TextBox txtWhiteTargetLV = new TextBox { Name = "txtWhiteTargetLV" };
        internal Button btnManualInputComplete = new Button { Name = "btnManualInputComplete", Content = "COMPLETE" };
        internal Button btnManualInput = new Button { Name = "btnManualInput", Content = "MANUAL INPUT" };
        internal Button btnMeasureReference = new Button { Name = "btnMeasureReference", Content = "MEASURE" };
        /// <summary>
        /// Docked to the bottom of the DockPanel. It is added before tabControl because a DockPanel
        /// gives its last child the remaining space, so this order lets the tabs fill everything
        /// above the Reset and Apply bar.
        /// </summary>
        internal StackPanel pnlControls = new StackPanel { Name = "pnlControls", Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
        /// <summary>
        /// Click runs btnColorCorrectionReset_Click, shared with the DEFAULT button in the gain
        /// column.
        /// </summary>
        internal Button btnColorCorrectionReset = new Button { Name = "btnColorCorrectionReset", Content = "RESET" };
        internal Button btnColorCorrectionApply = new Button { Name = "btnColorCorrectionApply", Content = "APPLY" };
        /// <summary>
        /// Half-transparent black (alpha 0x80 out of 0xFF). It spans both grid columns and is added
        /// after the side and main panels, so when shown it dims and covers them. While Hidden it
        /// takes no clicks. When visible, MouseDown runs canvas1_MouseDown.
        /// </summary>
        internal Canvas canvas = new Canvas { Name = "canvas", Visibility = Visibility.Hidden, Background = new SolidColorBrush(Color.FromArgb(0x80, 0, 0, 0)) };
        /// <summary>
        /// Right-aligned, 360 wide, with a right margin of -360, so layout places it entirely past
        /// column 1's right edge, and MainContainer.ClipToBounds keeps it unseen. Its
        /// RenderTransform is pnlColorPatternAnimation: an X of -360 shifts it left by its full
        /// width into view without changing layout.
        /// </summary>
        internal StackPanel pnlColorPattern = new StackPanel { Name = "pnlColorPattern", Width = 360, HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 0, -360, 0), Background = Brushes.White };
        /// <summary>
        /// Created without a Name; InitializeComponent makes it pnlColorPattern's RenderTransform.
        /// </summary>
        internal TranslateTransform pnlColorPatternAnimation = new TranslateTransform();
        /// <summary>
        /// First child of pnlColorPattern. Click runs btnCloseColorPattern_Click.
        /// </summary>
        internal Button btnCloseColorPattern = new Button { Name = "btnCloseColorPattern", Content = "CLOSE" };
        /// <summary>
        /// The ten btnColor radio buttons have no GroupName and all share this panel as their
        /// parent, so exactly one of them can be checked. None is checked at start.
        /// </summary>
        internal StackPanel pnlColorBypassPattern = new StackPanel { Name = "pnlColorBypassPattern" };
        internal Label lblColorPattern = new Label { Name = "lblColorPattern", Content = "COLOR PATTERN" };
        internal TextBlock lblBypass = new TextBlock { Name = "lblBypass", Text = "BYPASS" };
        /// <summary>
        /// Each of btnColor0 to btnColor9 has its own Click handler, which runs on every user click
        /// even when the button is already checked.
        /// </summary>
        internal RadioButton btnColor0 = new RadioButton { Name = "btnColor0", Content = "BYPASS" };
        internal RadioButton btnColor1 = new RadioButton { Name = "btnColor1", Content = "WHITE 100%" };
        internal RadioButton btnColor2 = new RadioButton { Name = "btnColor2", Content = "RED" };
        internal RadioButton btnColor3 = new RadioButton { Name = "btnColor3", Content = "BLUE" };
        internal RadioButton btnColor4 = new RadioButton { Name = "btnColor4", Content = "GREEN" };
        internal RadioButton btnColor5 = new RadioButton { Name = "btnColor5", Content = "CYAN" };
        internal RadioButton btnColor6 = new RadioButton { Name = "btnColor6", Content = "MAGENTA" };
        internal RadioButton btnColor7 = new RadioButton { Name = "btnColor7", Content = "YELLOW" };
        internal RadioButton btnColor8 = new RadioButton { Name = "btnColor8", Content = "WHITE 50%" };
        internal RadioButton btnColor9 = new RadioButton { Name = "btnColor9", Content = "WHITE 0%" };
        internal Label lblBrightness = new Label { Name = "lblBrightness", Content = "BRIGHTNESS" };
        /// <summary>
        /// Range 0 to 100 with no starting Value, so it starts at 0. ValueChanged runs
        /// sdrBrightness_ValueChanged.
        /// </summary>
        internal Slider sdrBrightness = new Slider { Name = "sdrBrightness", Minimum = 0, Maximum = 100 };
        /// <summary>
        /// MaxLength 3 fits "100", the slider's maximum. Typed characters pass through
        /// txtRgain_PreviewTextInput, and edits run txtBrightness_TextChanged.
        /// </summary>
        internal TextBox txtBrightness = new TextBox { Name = "txtBrightness", MaxLength = 3 };
        internal Label lblPictureMode = new Label { Name = "lblPictureMode", Content = "PICTURE MODE" };
        /// <summary>
        /// Starts with no content. It sits between the PICTURE MODE caption and the READ SETTING
        /// FILE button.
        /// </summary>
        internal Label lblFileVersion = new Label { Name = "lblFileVersion" };
        /// <summary>
        /// Click runs btnReadSetFile_Click_1.
        /// </summary>
        internal Button btnReadSetFile = new Button { Name = "btnReadSetFile", Content = "READ SETTING FILE" };
        /// <summary>
        /// The ten picture-mode buttons get no Content here, so they show as bare radio circles
        /// until captions are assigned. Their parent is pnlColorPattern, not pnlColorBypassPattern,
        /// so they form a group separate from the btnColor buttons.
        /// </summary>
        internal RadioButton btnPictureMode1 = new RadioButton { Name = "btnPictureMode1" };
        internal RadioButton btnPictureMode2 = new RadioButton { Name = "btnPictureMode2" };
        internal RadioButton btnPictureMode3 = new RadioButton { Name = "btnPictureMode3" };
        internal RadioButton btnPictureMode4 = new RadioButton { Name = "btnPictureMode4" };
        internal RadioButton btnPictureMode5 = new RadioButton { Name = "btnPictureMode5" };
        internal RadioButton btnPictureMode6 = new RadioButton { Name = "btnPictureMode6" };
        internal RadioButton btnPictureMode7 = new RadioButton { Name = "btnPictureMode7" };
        internal RadioButton btnPictureMode8 = new RadioButton { Name = "btnPictureMode8" };
        internal RadioButton btnPictureMode9 = new RadioButton { Name = "btnPictureMode9" };
        /// <summary>
        /// Last child of pnlColorPattern. Like the other nine, it has its own Click handler.
        /// </summary>
        internal RadioButton btnPictureMode10 = new RadioButton { Name = "btnPictureMode10" };

        /// <summary>
        /// Registers every named element in the window's name scope, lays the elements out, sets
        /// MainContainer as the window content and subscribes every handler with "+=". Call it
        /// only once per window: a second call subscribes each handler again, so every click, value
        /// change and text input would run its handler twice.
        /// </summary>
        public void InitializeComponent()
        {
            Title = "ColorExpertCinema";
            Width = 1280;
            Height = 920;
            NameScope.SetNameScope(this, new NameScope());
            foreach (FieldInfo field in typeof(MainWindow).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (field.GetValue(this) is FrameworkElement element && element.Name != "")
                    RegisterName(element.Name, element);
            }

            // Layout: the side panel, the tabs above Reset and Apply, the overlay over everything and
            // the test pattern panel, which waits past the right edge until it slides in.
            Panel Fill(Panel panel, params UIElement[] children)
            {
                foreach (UIElement child in children)
                    panel.Children.Add(child);
                return panel;
            }
            Panel Row(params UIElement[] children) => Fill(new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 2, 0, 2) }, children);
            Panel Column(params UIElement[] children) => Fill(new StackPanel { Margin = new Thickness(5) }, children);
            Label Blank() => new Label();

            cmbPixelPitch.Items.Add(cbi1);
            cmbPixelPitch.Items.Add(cbi2);
            cmbPixelPitch.SelectedIndex = 0;
            cmbResolution.Items.Add(cbix1);
            cmbResolution.Items.Add(cbix2);
            cmbResolution.SelectedIndex = 0;
            Panel displaySpecification = Column(lblDisplaySpecification, lblPixelPitch, cmbPixelPitch, lblResolution, cmbResolution, lblPosition, Row(btnPositionLeft, btnPositionRight));
            displaySpecification.Visibility = Visibility.Collapsed;
            Panel sidePanel = Column(imgLogo, lblDisplaySpecTitle, Row(lblPixelPitchOpt, lblPixelPitchSelected), Row(lblResolutionOpt, lblResolutionSelected),
                Row(lblPositionOpt, lblPositionSelected), btnEdit, displaySpecification,
                lblViewOptions, chkShowCabinetID, chkShowPixelRGB, chkShowModuleRGB, chkShowEdgeCorrection,
                lblDataImportExport, btnPixelImport, btnDataImport, btnDataExport, lblTestPattern, btnTestPatternOpen, lblHelp, btnAbout, btnManual);

            SelectionRectangle.Stroke = moduleEdgeBrush;
            Fill(dragSelectionCanvas, SelectionRectangle);
            Fill(cabinetCanvas, Fill(new Grid(), exampleGrid, dragSelectionCanvas));
            Panel moduleIds = new UniformGrid { Columns = 4 };
            for (int i = 1; i <= 24; i++)
            {
                // Modules lie 4 to a row, as in a cabinet, inside the drag bounds of moduleCanvas.
                ToggleButton module = (ToggleButton)FindName("btnModule" + i);
                module.Content = i.ToString();
                module.Width = 48;
                module.Height = 64;
                Canvas.SetLeft(module, 23 + (i - 1) % 4 * 51);
                Canvas.SetTop(module, 23 + (i - 1) / 4 * 67);
                moduleCanvas.Children.Add(module);
                ToggleButton moduleId = (ToggleButton)FindName("btnModuleId" + i);
                moduleId.Content = i.ToString();
                moduleIds.Children.Add(moduleId);
            }
            Fill(colorGrid, Row(
                Column(rBtnCorrectionCabinet, Row(btnColorCorrectionSelect, btnColorCorrectionDeselect), cabinetCanvas),
                Column(rBtnCorrectionModule, Row(lblCabinetID, iudCabinetId), Row(btnColorModuleSelect, btnColorModuleDeselect, chkSelectAllModuleID), moduleCanvas),
                Column(tbColorCorrectionHelper, Row(lblRgain, btnRgainMinus, sdrRGain, btnRgainPlus, txtRgain), Row(lblGgain, btnGgainMinus, sdrGGain, btnGgainPlus, txtGgain),
                    Row(lblBgain, btnBgainMinus, sdrBGain, btnBgainPlus, txtBgain), ClrPcker_Background, Row(btnGainRestore, btnDefaultColorCorrection, btnApplyColorCorrection))));
            colorContent.Content = colorGrid;

            edgeScroller.Content = edgeGrid;
            Fill(singleControls, Fill(new UniformGrid { Columns = 3 }, Blank(), iudEdgeTop, Blank(), iudEdgeLeft, Blank(), iudEdgeRight, Blank(), iudEdgeBottom),
                lblNumericUnit, Row(rBtnUnit50, rBtnUnit100, rBtnUnit200), Row(btnEdgeCorrectionSingleRestore, btnEdgeCorrectionSingleApply));
            Fill(multiControls, oppositeToggle, iudOffeset, lblNumericUnitx, Row(rBtnMultiUnit50, rBtnMultiUnit100, rBtnMultiUnit200),
                Row(btnEdgeCorrectionMultiApply, btnEdgeCorrectionMultiRestore, btnEdgeCorrectionMultiDeselect));
            Fill(edgeGridMirror, edgeDragZoomRectangle);
            edgeContent.Content = Column(tbEdgeCorrectionHelper, edgeCorrectionDebugLBL, edgeScroller, Row(lblSelectOption, rBtnOptionSingle, rBtnOptionMulti),
                Row(singleControls, multiControls, Column(Row(label, btnZoomMinus, sdrZoom, btnZoomPlus, zoomValue), edgeGridMirror)));

            Panel measuredValues = Fill(new UniformGrid { Columns = 3 }, Blank(), lblReferenceModule, lblAdjustModule, lblModuleNumber, txtModuleNumberReference, txtModuleNumberTarget,
                lblBlue, Blank(), Blank(), lblBlueCCT, txtBlueReferenceCCT, txtBlueTargetCCT, lblBlueX, txtBlueReferenceX, txtBlueTargetX,
                lblBlueY, txtBlueReferenceY, txtBlueTargetY, lblBlueLV, txtBlueReferenceLV, txtBlueTargetLV,
                lblGreen, Blank(), Blank(), lblGreenCCT, txtGreenReferenceCCT, txtGreenTargetCCT, lblGreenX, txtGreenReferenceX, txtGreenTargetX,
                lblGreenY, txtGreenReferenceY, txtGreenTargetY, lblGreenLV, txtGreenReferenceLV, txtGreenTargetLV,
                lblRed, Blank(), Blank(), lblRedCCT, txtRedReferenceCCT, txtRedTargetCCT, lblRedX, txtRedReferenceX, txtRedTargetX,
                lblRedY, txtRedReferenceY, txtRedTargetY, lblRedLV, txtRedReferenceLV, txtRedTargetLV,
                lblWhite, Blank(), Blank(), lblWhiteCCT, txtWhiteReferenceCCT, txtWhiteTargetCCT, lblWhiteX, txtWhiteReferenceX, txtWhiteTargetX,
                lblWhiteY, txtWhiteReferenceY, txtWhiteTargetY, lblWhiteLV, txtWhiteReferenceLV, txtWhiteTargetLV);
            Panel colorimeterContent = Row(
                Column(lblColorimeterStep, tbColorimeterHelper, Row(lblCabinet, iudCabinet, chkSelectAllModule), moduleIds),
                Column(Row(lblCalibrationSensor, cmbDeviceName), lblMeasuredValues, measuredValues, Row(btnMeasureReference, btnManualInput, btnManualInputComplete)));

            tabControl.Items.Add(new TabItem { Header = "COLOR CORRECTION", Content = colorContent });
            tabControl.Items.Add(new TabItem { Header = "EDGE CORRECTION", Content = edgeContent });
            tabControl.Items.Add(new TabItem { Header = "COLORIMETER CALIBRATION", Content = new ScrollViewer { Content = colorimeterContent } });
            DockPanel mainPanel = new DockPanel();
            DockPanel.SetDock(pnlControls, Dock.Bottom);
            Fill(mainPanel, Fill(pnlControls, btnColorCorrectionReset, btnColorCorrectionApply), tabControl);

            Fill(pnlColorBypassPattern, lblBypass, btnColor0, btnColor1, btnColor2, btnColor3, btnColor4, btnColor5, btnColor6, btnColor7, btnColor8, btnColor9);
            Fill(pnlColorPattern, btnCloseColorPattern, lblColorPattern, pnlColorBypassPattern, lblBrightness, sdrBrightness, txtBrightness, lblPictureMode, lblFileVersion, btnReadSetFile,
                btnPictureMode1, btnPictureMode2, btnPictureMode3, btnPictureMode4, btnPictureMode5, btnPictureMode6, btnPictureMode7, btnPictureMode8, btnPictureMode9, btnPictureMode10);
            pnlColorPattern.RenderTransform = pnlColorPatternAnimation;

            MainContainer.ClipToBounds = true;
            MainContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            MainContainer.ColumnDefinitions.Add(new ColumnDefinition());
            Grid.SetColumn(mainPanel, 1);
            Grid.SetColumnSpan(canvas, 2);
            Grid.SetColumn(pnlColorPattern, 1);
            Fill(MainContainer, sidePanel, mainPanel, canvas, pnlColorPattern);
            Content = MainContainer;

            Activated += Window_Activated;
            SizeChanged += Window_SizeChanged;
            StateChanged += Window_StateChanged;
            Closing += Window_Closing;
            KeyDown += Window_KeyDown;

            btnEdit.Click += btnEdit_Click;
            chkShowCabinetID.Click += chkShowCabinetID_Click;
            chkShowPixelRGB.Click += chkShowPixelRGB_Click;
            chkShowModuleRGB.Click += chkShowModuleRGB_Click;
            chkShowEdgeCorrection.Click += chkShowEdgeCorrection_Click;
            cmbPixelPitch.SelectionChanged += cmbPixelPitch_SelectionChanged;
            cmbResolution.SelectionChanged += cmbResolution_SelectionChanged;
            btnPositionLeft.Click += btnPositionLeft_Click;
            btnPositionRight.Click += btnPositionLeft_Click;
            btnDataImport.Click += btnDataImport_Click;
            btnDataExport.Click += btnDataExport_Click;
            btnTestPatternOpen.Click += btnTestPatternOpen_Click;
            btnAbout.Click += btnAbout_Click;
            tabControl.SelectionChanged += tabControl_SelectionChanged;

            cabinetCanvas.PreviewMouseLeftButtonDown += EditedItems_PreviewMouseLeftButtonDown;
            cabinetCanvas.PreviewMouseLeftButtonUp += EditedItems_PreviewMouseLeftButtonUp;
            cabinetCanvas.PreviewMouseMove += EditedItems_PreviewMouseMove;
            rBtnCorrectionCabinet.Checked += rBtnCorrectionCabinet_Checked;
            btnColorCorrectionDeselect.Click += btnColorCorrectionDeselect_Click;
            btnColorCorrectionSelect.Click += btnColorCorrectionDeselect_Click;

            moduleCanvas.PreviewMouseLeftButtonDown += Modules_MouseLeftButtonDown;
            moduleCanvas.PreviewMouseLeftButtonUp += Modules_MouseLeftButtonUp;
            moduleCanvas.PreviewMouseMove += Modules_MouseMove;
            rBtnCorrectionModule.Checked += rBtnCorrectionModule_Checked;
            iudCabinetId.PreviewTextInput += NumberValidationTextBox;
            iudCabinetId.Spinned += iudCabinetId_Spinned;
            iudCabinetId.ValueChanged += iudCabinetId_ValueChanged;
            btnColorModuleDeselect.Click += chkSelectAllModuleID_Unchecked;
            btnColorModuleSelect.Click += chkSelectAllModuleID_Checked;
            chkSelectAllModuleID.Checked += chkSelectAllModuleID_Checked;
            chkSelectAllModuleID.Unchecked += chkSelectAllModuleID_Unchecked;

            btnRgainMinus.Click += btnRgainMinus_Click;
            sdrRGain.ValueChanged += sdrRGain_ValueChanged;
            sdrRGain.AddHandler(Thumb.DragStartedEvent, new DragStartedEventHandler(Slider_DragStarted));
            sdrRGain.AddHandler(Thumb.DragCompletedEvent, new DragCompletedEventHandler(Slider_DragEnded));
            btnRgainPlus.Click += btnRgainPlus_Click;
            txtRgain.TextChanged += txtRgain_TextChanged;
            txtRgain.PreviewTextInput += txtRgain_PreviewTextInput;

            btnGgainMinus.Click += btnGgainMinus_Click;
            sdrGGain.ValueChanged += sdrGGain_ValueChanged;
            sdrGGain.AddHandler(Thumb.DragStartedEvent, new DragStartedEventHandler(Slider_DragStarted));
            sdrGGain.AddHandler(Thumb.DragCompletedEvent, new DragCompletedEventHandler(Slider_DragEnded));
            btnGgainPlus.Click += btnGgainPlus_Click;
            txtGgain.KeyDown += NumberValidationKeyPress;
            txtGgain.TextChanged += txtGgain_TextChanged;
            txtGgain.PreviewTextInput += txtRgain_PreviewTextInput;

            btnBgainMinus.Click += btnBgainMinus_Click;
            sdrBGain.ValueChanged += sdrBGain_ValueChanged;
            sdrBGain.AddHandler(Thumb.DragStartedEvent, new DragStartedEventHandler(Slider_DragStarted));
            sdrBGain.AddHandler(Thumb.DragCompletedEvent, new DragCompletedEventHandler(Slider_DragEnded));
            btnBgainPlus.Click += btnBgainPlus_Click;
            txtBgain.KeyDown += NumberValidationKeyPress;
            txtBgain.TextChanged += txtBgain_TextChanged;
            txtBgain.PreviewTextInput += txtRgain_PreviewTextInput;

            btnDefaultColorCorrection.Click += btnColorCorrectionReset_Click;
            btnApplyColorCorrection.Click += btnColorCorrectionApply_Click;
            ClrPcker_Background.SelectedColorChanged += ClrPcker_Background_SelectedColorChanged;
            btnGainRestore.Click += btnGainRestore_Click;

            rBtnOptionSingle.Checked += rBtnOptionSingle_Checked;
            rBtnOptionMulti.Checked += rBtnOptionMulti_Checked;
            iudEdgeTop.PreviewTextInput += NumberValidationTextBox;
            iudEdgeTop.ValueChanged += iudEdgeTop_ValueChanged;
            iudEdgeLeft.PreviewTextInput += NumberValidationTextBox;
            iudEdgeLeft.ValueChanged += iudEdgeLeft_ValueChanged;
            iudEdgeRight.PreviewTextInput += NumberValidationTextBox;
            iudEdgeRight.ValueChanged += iudEdgeRight_ValueChanged;
            iudEdgeBottom.PreviewTextInput += NumberValidationTextBox;
            iudEdgeBottom.ValueChanged += iudEdgeBottom_ValueChanged;
            rBtnUnit50.Checked += rBtnUnit50_Checked;
            rBtnUnit100.Checked += rBtnUnit100_Checked;
            rBtnUnit200.Checked += rBtnUnit200_Checked;
            btnEdgeCorrectionSingleRestore.Click += btnEdgeCorrectionRestoreSINGLE_Click;
            btnEdgeCorrectionSingleApply.Click += btnColorCorrectionApply_Click;
            oppositeToggle.Click += oppositeToggle_Checked;
            btnEdgeCorrectionMultiApply.Click += btnColorCorrectionApply_Click;
            btnEdgeCorrectionMultiRestore.Click += btnEdgeCorrectionRestoreMULTI_Click;
            btnEdgeCorrectionMultiDeselect.Click += btnEdgeCorrectionDeselectMULTI_Click;

            zoomValue.PreviewTextInput += txtRgain_PreviewTextInput;
            zoomValue.TextChanged += zoomValue_TextChanged;
            btnZoomMinus.Click += btnZoomMinus_Click;
            sdrZoom.ValueChanged += sdrZoom_ValueChanged;
            btnZoomPlus.Click += btnZoomPlus_Click;
            edgeGridMirror.MouseDown += edgeGridMirror_MouseDown;
            edgeGridMirror.MouseMove += edgeGridMirror_MouseMove;
            iudOffeset.PreviewTextInput += NumberValidationTextBox;
            iudOffeset.ValueChanged += iudOffeset_ValueChanged;
            rBtnMultiUnit50.Checked += rBtnMultiUnit50_Checked;
            rBtnMultiUnit100.Checked += rBtnMultiUnit100_Checked;
            rBtnMultiUnit200.Checked += rBtnMultiUnit200_Checked;

            iudCabinet.PreviewTextInput += NumberValidationTextBox;
            txtModuleNumberReference.PreviewTextInput += NumberValidationTextBox;
            txtModuleNumberReference.TextChanged += txtModuleNumberReference_TextChanged;
            txtModuleNumberTarget.PreviewTextInput += NumberValidationTextBox;
            txtModuleNumberTarget.TextChanged += txtModuleNumberTarget_TextChanged;

            txtBlueReferenceCCT.PreviewTextInput += NumberValidationTextBox;
            txtBlueTargetCCT.PreviewTextInput += NumberValidationTextBox;
            txtBlueReferenceX.PreviewTextInput += NumberValidationTextBox;
            txtBlueTargetX.PreviewTextInput += NumberValidationTextBox;
            txtBlueReferenceY.PreviewTextInput += NumberValidationTextBox;
            txtBlueTargetY.PreviewTextInput += NumberValidationTextBox;
            txtBlueReferenceLV.PreviewTextInput += NumberValidationTextBox;
            txtBlueReferenceLV.TextChanged += txtBlueReferenceLV_TextChanged;
            txtBlueTargetLV.PreviewTextInput += NumberValidationTextBox;
            txtBlueTargetLV.TextChanged += txtBlueTargetLV_TextChanged;

            txtGreenReferenceCCT.PreviewTextInput += NumberValidationTextBox;
            txtGreenTargetCCT.PreviewTextInput += NumberValidationTextBox;
            txtGreenReferenceX.PreviewTextInput += NumberValidationTextBox;
            txtGreenTargetX.PreviewTextInput += NumberValidationTextBox;
            txtGreenReferenceY.PreviewTextInput += NumberValidationTextBox;
            txtGreenTargetY.PreviewTextInput += NumberValidationTextBox;
            txtGreenReferenceLV.PreviewTextInput += NumberValidationTextBox;
            txtGreenReferenceLV.TextChanged += txtGreenReferenceLV_TextChanged;
            txtGreenTargetLV.PreviewTextInput += NumberValidationTextBox;
            txtGreenTargetLV.TextChanged += txtGreenTargetLV_TextChanged;

            txtRedReferenceCCT.PreviewTextInput += NumberValidationTextBox;
            txtRedTargetCCT.PreviewTextInput += NumberValidationTextBox;
            txtRedReferenceX.PreviewTextInput += NumberValidationTextBox;
            txtRedTargetX.PreviewTextInput += NumberValidationTextBox;
            txtRedReferenceY.PreviewTextInput += NumberValidationTextBox;
            txtRedTargetY.PreviewTextInput += NumberValidationTextBox;
            txtRedReferenceLV.PreviewTextInput += NumberValidationTextBox;
            txtRedReferenceLV.TextChanged += txtRedReferenceLV_TextChanged;
            txtRedTargetLV.PreviewTextInput += NumberValidationTextBox;
            txtRedTargetLV.TextChanged += txtRedTargetLV_TextChanged;

            txtWhiteReferenceCCT.PreviewTextInput += NumberValidationTextBox;
            txtWhiteTargetCCT.PreviewTextInput += NumberValidationTextBox;
            txtWhiteReferenceX.PreviewTextInput += NumberValidationTextBox;
            txtWhiteTargetX.PreviewTextInput += NumberValidationTextBox;
            txtWhiteReferenceY.PreviewTextInput += NumberValidationTextBox;
            txtWhiteTargetY.PreviewTextInput += NumberValidationTextBox;
            txtWhiteReferenceLV.PreviewTextInput += NumberValidationTextBox;
            txtWhiteTargetLV.PreviewTextInput += NumberValidationTextBox;

            btnColorCorrectionReset.Click += btnColorCorrectionReset_Click;
            btnColorCorrectionApply.Click += btnColorCorrectionApply_Click;
            canvas.MouseDown += canvas1_MouseDown;
            btnCloseColorPattern.Click += btnCloseColorPattern_Click;

            btnColor0.Click += btnColor0_Click;
            btnColor1.Click += btnColor1_Click;
            btnColor2.Click += btnColor2_Click;
            btnColor3.Click += btnColor3_Click;
            btnColor4.Click += btnColor4_Click;
            btnColor5.Click += btnColor5_Click;
            btnColor6.Click += btnColor6_Click;
            btnColor7.Click += btnColor7_Click;
            btnColor8.Click += btnColor8_Click;
            btnColor9.Click += btnColor9_Click;

            sdrBrightness.ValueChanged += sdrBrightness_ValueChanged;
            txtBrightness.TextChanged += txtBrightness_TextChanged;
            txtBrightness.PreviewTextInput += txtRgain_PreviewTextInput;
            btnReadSetFile.Click += btnReadSetFile_Click_1;

            btnPictureMode1.Click += btnPictureMode1_Click;
            btnPictureMode2.Click += btnPictureMode2_Click;
            btnPictureMode3.Click += btnPictureMode3_Click;
            btnPictureMode4.Click += btnPictureMode4_Click;
            btnPictureMode5.Click += btnPictureMode5_Click;
            btnPictureMode6.Click += btnPictureMode6_Click;
            btnPictureMode7.Click += btnPictureMode7_Click;
            btnPictureMode8.Click += btnPictureMode8_Click;
            btnPictureMode9.Click += btnPictureMode9_Click;
            btnPictureMode10.Click += btnPictureMode10_Click;

            // Opening the first tab builds its cabinet wall.
            tabControl.SelectedIndex = 0;
        }
    }
}
