using System.Management;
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
        /// it in a namescope, so FindName will not find it unless RegisterName is also called.
        /// </summary>
        internal Grid MainContainer = new Grid { Name = "MainContainer" };
        internal Image imgLogo = new Image { Name = "imgLogo" };
        internal TextBlock lblDisplaySpecTitle = new TextBlock { Name = "lblDisplaySpecTitle" };
        internal Label lblPixelPitchOpt = new Label { Name = "lblPixelPitchOpt" };
        internal Label lblPixelPitchSelected = new Label { Name = "lblPixelPitchSelected" };
        internal Label lblResolutionOpt = new Label { Name = "lblResolutionOpt" };
        internal Label lblResolutionSelected = new Label { Name = "lblResolutionSelected" };
        internal Label lblPositionOpt = new Label { Name = "lblPositionOpt" };
        internal Label lblPositionSelected = new Label { Name = "lblPositionSelected" };
        internal Button btnEdit = new Button { Name = "btnEdit" };
        internal TextBlock lblViewOptions = new TextBlock { Name = "lblViewOptions" };
        internal CheckBox chkShowCabinetID = new CheckBox { Name = "chkShowCabinetID" };
        internal CheckBox chkShowPixelRGB = new CheckBox { Name = "chkShowPixelRGB" };
        internal CheckBox chkShowModuleRGB = new CheckBox { Name = "chkShowModuleRGB" };
        internal CheckBox chkShowEdgeCorrection = new CheckBox { Name = "chkShowEdgeCorrection" };
        internal TextBlock lblDisplaySpecification = new TextBlock { Name = "lblDisplaySpecification" };
        internal Label lblPixelPitch = new Label { Name = "lblPixelPitch" };
        internal ComboBox cmbPixelPitch = new ComboBox { Name = "cmbPixelPitch" };
        /// <summary>
        /// Items of cmbPixelPitch; the pitch handler reacts to SelectionChanged.
        /// </summary>
        internal ComboBoxItem cbi1 = new ComboBoxItem { Name = "cbi1" };
        internal ComboBoxItem cbi2 = new ComboBoxItem { Name = "cbi2" };
        internal Label lblResolution = new Label { Name = "lblResolution" };
        internal ComboBox cmbResolution = new ComboBox { Name = "cmbResolution" };
        /// <summary>
        /// Items of cmbResolution.
        /// </summary>
        internal ComboBoxItem cbix1 = new ComboBoxItem { Name = "cbix1" };
        internal ComboBoxItem cbix2 = new ComboBoxItem { Name = "cbix2" };
        internal Label lblPosition = new Label { Name = "lblPosition" };
        /// <summary>
        /// Left and right share one click handler.
        /// </summary>
        internal RadioButton btnPositionLeft = new RadioButton { Name = "btnPositionLeft" };
        internal RadioButton btnPositionRight = new RadioButton { Name = "btnPositionRight" };
        internal TextBlock lblDataImportExport = new TextBlock { Name = "lblDataImportExport" };
        internal Button btnPixelImport = new Button { Name = "btnPixelImport" };
        internal Button btnDataImport = new Button { Name = "btnDataImport" };
        internal Button btnDataExport = new Button { Name = "btnDataExport" };
        internal TextBlock lblTestPattern = new TextBlock { Name = "lblTestPattern" };
        internal Button btnTestPatternOpen = new Button { Name = "btnTestPatternOpen" };
        internal TextBlock lblHelp = new TextBlock { Name = "lblHelp" };
        internal Button btnAbout = new Button { Name = "btnAbout" };
        internal Button btnManual = new Button { Name = "btnManual" };
        internal TabControl tabControl = new TabControl { Name = "tabControl" };
        internal Grid colorGrid = new Grid { Name = "colorGrid" };
        internal ScrollViewer colorContent = new ScrollViewer { Name = "colorContent" };
        /// <summary>
        /// Cabinet drag selection uses the Preview mouse events on this canvas. Preview events
        /// tunnel, so the canvas sees a press before the cabinet toggle buttons on it do.
        /// </summary>
        internal Canvas cabinetCanvas = new Canvas { Name = "cabinetCanvas" };
        internal RadioButton rBtnCorrectionCabinet = new RadioButton { Name = "rBtnCorrectionCabinet" };
        internal Button btnColorCorrectionDeselect = new Button { Name = "btnColorCorrectionDeselect" };
        internal Button btnColorCorrectionSelect = new Button { Name = "btnColorCorrectionSelect" };
        /// <summary>
        /// dragSelectionBorder is the rubber band drawn while dragging.
        /// </summary>
        internal Canvas dragSelectionCanvas = new Canvas { Name = "dragSelectionCanvas" };
        internal Border dragSelectionBorder = new Border { Name = "dragSelectionBorder" };
        internal Grid exampleGrid = new Grid { Name = "exampleGrid" };
        internal Canvas testCanvas = new Canvas { Name = "testCanvas" };
        /// <summary>
        /// Cabinet buttons run from 00 to 87, which gives 88 cabinets. The numbers are zero padded
        /// to two digits, so cabinet 5 is btnCabinet05.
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
        /// Module selection inside one cabinet also uses the tunnelling Preview mouse events.
        /// </summary>
        internal Canvas moduleCanvas = new Canvas { Name = "moduleCanvas" };
        internal RadioButton rBtnCorrectionModule = new RadioButton { Name = "rBtnCorrectionModule" };
        internal Label lblCabinetID = new Label { Name = "lblCabinetID" };
        /// <summary>
        /// Cabinet number for the module view. Typed text is filtered, and both Spinned and
        /// ValueChanged are handled, so a spin can raise both.
        /// </summary>
        internal IntegerUpDown iudCabinetId = new IntegerUpDown { Name = "iudCabinetId" };
        internal Button btnColorModuleDeselect = new Button { Name = "btnColorModuleDeselect" };
        internal Button btnColorModuleSelect = new Button { Name = "btnColorModuleSelect" };
        internal CheckBox chkSelectAllModuleID = new CheckBox { Name = "chkSelectAllModuleID" };
        /// <summary>
        /// Modules of one cabinet run from 1 to 24 and are not zero padded, unlike the cabinet
        /// buttons.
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
        internal TextBlock tbColorCorrectionHelper = new TextBlock { Name = "tbColorCorrectionHelper" };
        internal Label lblRgain = new Label { Name = "lblRgain" };
        internal Button btnRgainMinus = new Button { Name = "btnRgainMinus" };
        /// <summary>
        /// Red gain can be changed by the minus and plus buttons, by the slider or by txtRgain.
        /// Handlers that copy one into another will raise the other's change event.
        /// </summary>
        internal Slider sdrRGain = new Slider { Name = "sdrRGain" };
        internal Button btnRgainPlus = new Button { Name = "btnRgainPlus" };
        internal TextBox txtRgain = new TextBox { Name = "txtRgain" };
        internal Label lblGgain = new Label { Name = "lblGgain" };
        internal Button btnGgainMinus = new Button { Name = "btnGgainMinus" };
        internal Slider sdrGGain = new Slider { Name = "sdrGGain" };
        internal Button btnGgainPlus = new Button { Name = "btnGgainPlus" };
        internal TextBox txtGgain = new TextBox { Name = "txtGgain" };
        internal Label lblBgain = new Label { Name = "lblBgain" };
        internal Button btnBgainMinus = new Button { Name = "btnBgainMinus" };
        internal Slider sdrBGain = new Slider { Name = "sdrBGain" };
        internal Button btnBgainPlus = new Button { Name = "btnBgainPlus" };
        internal TextBox txtBgain = new TextBox { Name = "txtBgain" };
        internal Button btnDefaultColorCorrection = new Button { Name = "btnDefaultColorCorrection" };
        internal Button btnApplyColorCorrection = new Button { Name = "btnApplyColorCorrection" };
        /// <summary>
        /// Color picker for the background; its SelectedColorChanged is handled.
        /// </summary>
        internal ColorPicker ClrPcker_Background = new ColorPicker { Name = "ClrPcker_Background" };
        internal Button btnGainRestore = new Button { Name = "btnGainRestore" };
        internal ScrollViewer edgeContent = new ScrollViewer { Name = "edgeContent" };
        internal TextBlock tbEdgeCorrectionHelper = new TextBlock { Name = "tbEdgeCorrectionHelper" };
        internal Label edgeCorrectionDebugLBL = new Label { Name = "edgeCorrectionDebugLBL" };
        internal ScrollViewer edgeScroller = new ScrollViewer { Name = "edgeScroller" };
        internal Grid edgeGrid = new Grid { Name = "edgeGrid" };
        internal Label lblSelectOption = new Label { Name = "lblSelectOption" };
        /// <summary>
        /// Single and multi edge correction each have their own control panel: singleControls and
        /// multiControls.
        /// </summary>
        internal RadioButton rBtnOptionSingle = new RadioButton { Name = "rBtnOptionSingle" };
        internal RadioButton rBtnOptionMulti = new RadioButton { Name = "rBtnOptionMulti" };
        internal StackPanel singleControls = new StackPanel { Name = "singleControls" };
        /// <summary>
        /// Edge offsets for the four sides; typed text is filtered and each side has its own
        /// ValueChanged handler.
        /// </summary>
        internal IntegerUpDown iudEdgeTop = new IntegerUpDown { Name = "iudEdgeTop" };
        internal IntegerUpDown iudEdgeLeft = new IntegerUpDown { Name = "iudEdgeLeft" };
        internal IntegerUpDown iudEdgeRight = new IntegerUpDown { Name = "iudEdgeRight" };
        internal IntegerUpDown iudEdgeBottom = new IntegerUpDown { Name = "iudEdgeBottom" };
        internal Label lblNumericUnit = new Label { Name = "lblNumericUnit" };
        /// <summary>
        /// Step sizes of 50, 100 and 200 for single edge correction, each with its own Checked
        /// handler.
        /// </summary>
        internal RadioButton rBtnUnit50 = new RadioButton { Name = "rBtnUnit50" };
        internal RadioButton rBtnUnit100 = new RadioButton { Name = "rBtnUnit100" };
        internal RadioButton rBtnUnit200 = new RadioButton { Name = "rBtnUnit200" };
        internal Button btnEdgeCorrectionSingleRestore = new Button { Name = "btnEdgeCorrectionSingleRestore" };
        internal Button btnEdgeCorrectionSingleApply = new Button { Name = "btnEdgeCorrectionSingleApply" };
        internal StackPanel multiControls = new StackPanel { Name = "multiControls" };
        /// <summary>
        /// Subscribed through Click, not Checked, even though the handler name says Checked.
        /// </summary>
        internal CheckBox oppositeToggle = new CheckBox { Name = "oppositeToggle" };
        internal Button btnEdgeCorrectionMultiApply = new Button { Name = "btnEdgeCorrectionMultiApply" };
        internal Button btnEdgeCorrectionMultiRestore = new Button { Name = "btnEdgeCorrectionMultiRestore" };
        internal Button btnEdgeCorrectionMultiDeselect = new Button { Name = "btnEdgeCorrectionMultiDeselect" };
        internal Label label = new Label { Name = "label" };
        /// <summary>
        /// Zoom can be set by this text box, the slider or the minus and plus buttons.
        /// </summary>
        internal TextBox zoomValue = new TextBox { Name = "zoomValue" };
        internal Button btnZoomMinus = new Button { Name = "btnZoomMinus" };
        internal Slider sdrZoom = new Slider { Name = "sdrZoom" };
        internal Button btnZoomPlus = new Button { Name = "btnZoomPlus" };
        /// <summary>
        /// Takes MouseDown and MouseMove for drag zoom; edgeDragZoomRectangle is the drag area.
        /// </summary>
        internal Grid edgeGridMirror = new Grid { Name = "edgeGridMirror" };
        internal Rectangle edgeDragZoomRectangle = new Rectangle { Name = "edgeDragZoomRectangle" };
        /// <summary>
        /// Offset used in multi edge correction.
        /// </summary>
        internal IntegerUpDown iudOffeset = new IntegerUpDown { Name = "iudOffeset" };
        internal Label lblNumericUnitx = new Label { Name = "lblNumericUnitx" };
        /// <summary>
        /// Step sizes of 50, 100 and 200 for multi edge correction, separate from the single edge
        /// set.
        /// </summary>
        internal RadioButton rBtnMultiUnit50 = new RadioButton { Name = "rBtnMultiUnit50" };
        internal RadioButton rBtnMultiUnit100 = new RadioButton { Name = "rBtnMultiUnit100" };
        internal RadioButton rBtnMultiUnit200 = new RadioButton { Name = "rBtnMultiUnit200" };
        internal Label lblColorimeterStep = new Label { Name = "lblColorimeterStep" };
        internal TextBlock tbColorimeterHelper = new TextBlock { Name = "tbColorimeterHelper" };
        internal Label lblCabinet = new Label { Name = "lblCabinet" };
        /// <summary>
        /// Cabinet number for colorimeter entry; typed text is filtered.
        /// </summary>
        internal IntegerUpDown iudCabinet = new IntegerUpDown { Name = "iudCabinet" };
        internal CheckBox chkSelectAllModule = new CheckBox { Name = "chkSelectAllModule" };
        /// <summary>
        /// A second set of 24 module buttons, separate from btnModule1 to btnModule24.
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
        internal TextBlock lblCalibrationSensor = new TextBlock { Name = "lblCalibrationSensor" };
        internal ComboBox cmbDeviceName = new ComboBox { Name = "cmbDeviceName" };
        internal TextBlock lblMeasuredValues = new TextBlock { Name = "lblMeasuredValues" };
        internal TextBlock lblReferenceModule = new TextBlock { Name = "lblReferenceModule" };
        internal TextBlock lblAdjustModule = new TextBlock { Name = "lblAdjustModule" };
        internal TextBlock lblModuleNumber = new TextBlock { Name = "lblModuleNumber" };
        /// <summary>
        /// Reference and target module numbers; each is filtered and handles TextChanged.
        /// </summary>
        internal TextBox txtModuleNumberReference = new TextBox { Name = "txtModuleNumberReference" };
        internal TextBox txtModuleNumberTarget = new TextBox { Name = "txtModuleNumberTarget" };
        internal TextBlock lblBlue = new TextBlock { Name = "lblBlue" };
        internal Label lblBlueCCT = new Label { Name = "lblBlueCCT" };
        /// <summary>
        /// Every channel (Blue, Green, Red, White) has reference and target boxes for CCT, X, Y and
        /// LV, which makes 32 boxes. All of them are filtered. TextChanged is wired only on the
        /// Blue, Green and Red LV boxes.
        /// </summary>
        internal TextBox txtBlueReferenceCCT = new TextBox { Name = "txtBlueReferenceCCT" };
        internal TextBox txtBlueTargetCCT = new TextBox { Name = "txtBlueTargetCCT" };
        internal Label lblBlueX = new Label { Name = "lblBlueX" };
        internal TextBox txtBlueReferenceX = new TextBox { Name = "txtBlueReferenceX" };
        internal TextBox txtBlueTargetX = new TextBox { Name = "txtBlueTargetX" };
        internal Label lblBlueY = new Label { Name = "lblBlueY" };
        internal TextBox txtBlueReferenceY = new TextBox { Name = "txtBlueReferenceY" };
        internal TextBox txtBlueTargetY = new TextBox { Name = "txtBlueTargetY" };
        internal Label lblBlueLV = new Label { Name = "lblBlueLV" };
        internal TextBox txtBlueReferenceLV = new TextBox { Name = "txtBlueReferenceLV" };
        internal TextBox txtBlueTargetLV = new TextBox { Name = "txtBlueTargetLV" };
        internal TextBlock lblGreen = new TextBlock { Name = "lblGreen" };
        internal Label lblGreenCCT = new Label { Name = "lblGreenCCT" };
        internal TextBox txtGreenReferenceCCT = new TextBox { Name = "txtGreenReferenceCCT" };
        internal TextBox txtGreenTargetCCT = new TextBox { Name = "txtGreenTargetCCT" };
        internal Label lblGreenX = new Label { Name = "lblGreenX" };
        internal TextBox txtGreenReferenceX = new TextBox { Name = "txtGreenReferenceX" };
        internal TextBox txtGreenTargetX = new TextBox { Name = "txtGreenTargetX" };
        internal Label lblGreenY = new Label { Name = "lblGreenY" };
        internal TextBox txtGreenReferenceY = new TextBox { Name = "txtGreenReferenceY" };
        internal TextBox txtGreenTargetY = new TextBox { Name = "txtGreenTargetY" };
        internal Label lblGreenLV = new Label { Name = "lblGreenLV" };
        internal TextBox txtGreenReferenceLV = new TextBox { Name = "txtGreenReferenceLV" };
        internal TextBox txtGreenTargetLV = new TextBox { Name = "txtGreenTargetLV" };
        internal TextBlock lblRed = new TextBlock { Name = "lblRed" };
        internal Label lblRedCCT = new Label { Name = "lblRedCCT" };
        internal TextBox txtRedReferenceCCT = new TextBox { Name = "txtRedReferenceCCT" };
        internal TextBox txtRedTargetCCT = new TextBox { Name = "txtRedTargetCCT" };
        internal Label lblRedX = new Label { Name = "lblRedX" };
        internal TextBox txtRedReferenceX = new TextBox { Name = "txtRedReferenceX" };
        internal TextBox txtRedTargetX = new TextBox { Name = "txtRedTargetX" };
        internal Label lblRedY = new Label { Name = "lblRedY" };
        internal TextBox txtRedReferenceY = new TextBox { Name = "txtRedReferenceY" };
        internal TextBox txtRedTargetY = new TextBox { Name = "txtRedTargetY" };
        internal Label lblRedLV = new Label { Name = "lblRedLV" };
        internal TextBox txtRedReferenceLV = new TextBox { Name = "txtRedReferenceLV" };
        internal TextBox txtRedTargetLV = new TextBox { Name = "txtRedTargetLV" };
        internal TextBlock lblWhite = new TextBlock { Name = "lblWhite" };
        internal Label lblWhiteCCT = new Label { Name = "lblWhiteCCT" };
        internal TextBox txtWhiteReferenceCCT = new TextBox { Name = "txtWhiteReferenceCCT" };
        internal TextBox txtWhiteTargetCCT = new TextBox { Name = "txtWhiteTargetCCT" };
        internal Label lblWhiteX = new Label { Name = "lblWhiteX" };
        internal TextBox txtWhiteReferenceX = new TextBox { Name = "txtWhiteReferenceX" };
        internal TextBox txtWhiteTargetX = new TextBox { Name = "txtWhiteTargetX" };
        internal Label lblWhiteY = new Label { Name = "lblWhiteY" };
        internal TextBox txtWhiteReferenceY = new TextBox { Name = "txtWhiteReferenceY" };
        internal TextBox txtWhiteTargetY = new TextBox { Name = "txtWhiteTargetY" };
        internal Label lblWhiteLV = new Label { Name = "lblWhiteLV" };
        internal TextBox txtWhiteReferenceLV = new TextBox { Name = "txtWhiteReferenceLV" };
        internal TextBox txtWhiteTargetLV = new TextBox { Name = "txtWhiteTargetLV" };
        internal Button btnManualInputComplete = new Button { Name = "btnManualInputComplete" };
        internal Button btnManualInput = new Button { Name = "btnManualInput" };
        internal Button btnMeasureReference = new Button { Name = "btnMeasureReference" };
        internal StackPanel pnlControls = new StackPanel { Name = "pnlControls" };
        internal Button btnColorCorrectionReset = new Button { Name = "btnColorCorrectionReset" };
        internal Button btnColorCorrectionApply = new Button { Name = "btnColorCorrectionApply" };
        /// <summary>
        /// Canvas whose MouseDown goes to canvas1_MouseDown.
        /// </summary>
        internal Canvas canvas = new Canvas { Name = "canvas" };
        internal StackPanel pnlColorPattern = new StackPanel { Name = "pnlColorPattern" };
        /// <summary>
        /// Created without a Name and not attached to pnlColorPattern in this method.
        /// </summary>
        internal TranslateTransform pnlColorPatternAnimation = new TranslateTransform();
        internal Button btnCloseColorPattern = new Button { Name = "btnCloseColorPattern" };
        internal StackPanel pnlColorBypassPattern = new StackPanel { Name = "pnlColorBypassPattern" };
        internal Label lblColorPattern = new Label { Name = "lblColorPattern" };
        internal TextBlock lblBypass = new TextBlock { Name = "lblBypass" };
        /// <summary>
        /// Color pattern buttons 0 to 9, each with its own click handler.
        /// </summary>
        internal RadioButton btnColor0 = new RadioButton { Name = "btnColor0" };
        internal RadioButton btnColor1 = new RadioButton { Name = "btnColor1" };
        internal RadioButton btnColor2 = new RadioButton { Name = "btnColor2" };
        internal RadioButton btnColor3 = new RadioButton { Name = "btnColor3" };
        internal RadioButton btnColor4 = new RadioButton { Name = "btnColor4" };
        internal RadioButton btnColor5 = new RadioButton { Name = "btnColor5" };
        internal RadioButton btnColor6 = new RadioButton { Name = "btnColor6" };
        internal RadioButton btnColor7 = new RadioButton { Name = "btnColor7" };
        internal RadioButton btnColor8 = new RadioButton { Name = "btnColor8" };
        internal RadioButton btnColor9 = new RadioButton { Name = "btnColor9" };
        internal Label lblBrightness = new Label { Name = "lblBrightness" };
        /// <summary>
        /// Brightness can be set by the slider or the text box; the text box shares the gain input
        /// filter.
        /// </summary>
        internal Slider sdrBrightness = new Slider { Name = "sdrBrightness" };
        internal TextBox txtBrightness = new TextBox { Name = "txtBrightness" };
        internal Label lblPictureMode = new Label { Name = "lblPictureMode" };
        internal Label lblFileVersion = new Label { Name = "lblFileVersion" };
        /// <summary>
        /// Its click handler is btnReadSetFile_Click_1.
        /// </summary>
        internal Button btnReadSetFile = new Button { Name = "btnReadSetFile" };
        /// <summary>
        /// Picture modes 1 to 10, numbered from 1 unlike the color buttons, each with its own click
        /// handler.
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
        internal RadioButton btnPictureMode10 = new RadioButton { Name = "btnPictureMode10" };

        /// <summary>
        /// Sets MainContainer as the window content and subscribes every handler with "+=". Call it
        /// only once per window: a second call subscribes each handler again, so every click, value
        /// change and text input would run its handler twice.
        /// </summary>
        public void InitializeComponent()
        {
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
        }
    }
}
