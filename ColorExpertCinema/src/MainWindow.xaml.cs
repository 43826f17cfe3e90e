/*
 * Code-behind for the main window. It keeps layout constants and drag/selection state for the
 * cabinet and module canvas, and has setters that push configuration values into combo boxes,
 * toggle buttons and labels. initializeCabinet runs the hardware setup on a BackgroundWorker while
 * a modal "Initializing..." popup and a blocker overlay hold the UI. The worker applies the
 * edge-correction and color-correction steps chosen in the saved settings, and returns any
 * exception as its result. The completion handler then re-enables the checkboxes, closes the
 * popup, removes the overlay and shows the error if there was one.
 */
using ColorExpertCinemaModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ColorExpertCinema.Models;
using System.Windows.Media;
using System.Windows.Shapes;
using Image = System.Windows.Controls.Image;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;
using Cursors = System.Windows.Input.Cursors;
using Grid = System.Windows.Controls.Grid;

namespace ColorExpertCinema
{
    public partial class MainWindow : System.Windows.Window
    {
        bool _askExit = false;
        EdgeCorrectionModel _edgeCorrection = new EdgeCorrectionModel();
        public const int ProjectCode2K = 39;
        public const int ProjectCode4K = 95;
        public const int ProjectCode4KXL = 287;
        private const int NoData = -1;
        private const string Resolution4K = "4K";
        private const string ResolutionPixelPitch = "3.3";
        private const string EdgeConnectionFailed = "Edge correction could not be initialized.";

        private static System.Windows.Window instance;
        private const int canvasDragErrorMargin = 0;
        private const int canvasModuleMaxPointX = 227;
        private const int canvasModuleMaxPointY = 429;
        private const int canvasModuleMinPoint = 23;
        private Brush OriginalToggleEdge;
        private const int borderMargin = 1;
        private const int borderWidth = 1;
        private const double canvasHeight = 529;
        private const double canvasWidth = 880;
        private const int columns2K = 8;
        private const int columns4K = 8;
        private const int columns8K = 11;
        private const int defaultEdgeValue = 16384;
        private const double fontSizeMultiplier = 1.1;
        private const double mirrorHeight = 92.575;
        /// <summary>
        /// Equals canvasWidth / mirrorWidth (880 / 154 ≈ 5.714), and mirrorScaleY equals
        /// canvasHeight / mirrorHeight (529 / 92.575 ≈ 5.714), so the mirror keeps the canvas
        /// aspect ratio.
        /// </summary>
        private const double mirrorScaleX = 5.714285714285714;
        private const double mirrorScaleY = 5.714285714285714;
        private const double mirrorWidth = 154;
        private const int modulesOnCabinetColumn = 6;
        private const int modulesOnCabinetRow = 4;
        private const int rows2K = 3;
        private const int rows4K = 6;
        private const int rows8K = 8;

        private int _firstCabinetColorCorrection = 0;
        private bool cabinetInitilized = false;
        private List<Cabinet> cabinetsConfigurationData = new List<Cabinet>();
        private List<Cabinet> cabinetsOriginalData = new List<Cabinet>();
        private ColorimeterParam colorimeter = new ColorimeterParam();
        private Border dragBorder;
        private string dragDirection;
        private bool isDragging = false;
        private bool isReady = false;
        private int previousTab = 0;
        private string previousHover;
        private int canvasMaxPointX = 0;
        private int canvasMaxPointY = 0;
        private int canvasMinPoint = 0;
        private bool moduleDragging = false;
        private Brush OriginalToggleBackground = (Brush)brushConverter.ConvertFromString("#FF80878E");
        private Point PointWhereMouseIs = new Point();
        private Rectangle SelectionRectangle = new Rectangle();
        private Point StartPoint = new Point();
        private List<string> dragCount = new List<string>();
        private bool? dragSelection;
        private bool? currentlyDragging;
        private bool? selectNeighbor = true;
        private Border previousBorder;
        private Grid previousModule;
        private bool startedBySelecting = false;
        private SpinDirection direction = SpinDirection.Increase;

        public MainWindow()
        {
            Initialize();
        }

        /// <summary>
        /// The enum value is cast straight to a tab index, so the order of SelectedTab must match
        /// the order of the tabs in tabControl.
        /// </summary>
        public MainWindow(SelectedTab selectedTab)
        {
            Initialize();
            this.tabControl.SelectedIndex = (int)selectedTab;
        }

        public static System.Windows.Window Instance => instance;

        public int PixelPitch
        {
            set
            {
                // The label is read from cmbPixelPitch.Text after the index is set, so it shows
                // "P" followed by the newly selected item's text.
                this.cmbPixelPitch.SelectedIndex = value;
                this.lblPixelPitchSelected.Content = "P" + this.cmbPixelPitch.Text;
            }
        }

        public string Position
        {
            set
            {
                // Only "Right" and "Left" check a button; any other value leaves both buttons as
                // they were, but the label still shows that value.
                if (value == "Right")
                {
                    this.btnPositionRight.IsChecked = true;
                }
                if (value == "Left")
                {
                    this.btnPositionLeft.IsChecked = true;
                }
                this.lblPositionSelected.Content = value;
            }
        }

        public int Resolution
        {
            set
            {
                this.cmbResolution.SelectedIndex = value;
                this.lblResolutionSelected.Content = this.cmbResolution.Text;
            }
        }

        private bool PendingChanges { get; set; }

        public void blockerOverlay(bool show)
        {
            // The overlay is looked up by name on every call; Hidden rather than Collapsed keeps
            // its space in the layout.
            var canvas = (System.Windows.Controls.Canvas)FindName("canvas");
            canvas.Visibility = show ? Visibility.Visible : Visibility.Hidden;
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        public void initializeCabinet()
        {
            // Settings are read on the UI thread before the worker starts, and both delegates
            // capture these same values.
            bool isPixelRGBEnabled = Properties.Settings.Default.PixelRGB;
            bool isModuleRGBEnabled = Properties.Settings.Default.ColorCorrection;
            bool isEdgeCorrectionEnabled = Properties.Settings.Default.EdgeCorrection;
            // The popup is shown modally at the end of the method, so initializeCabinet does not
            // return until the completion handler closes it.
            MessagePopup popup =  new MessagePopup(this, "Initializing...", null);
            popup.ShowOkButton = false;
            BackgroundWorker CabinetInit = new BackgroundWorker();
            CabinetInit.RunWorkerCompleted += delegate (object sender, RunWorkerCompletedEventArgs args)
            {
                this.chkShowPixelRGB.IsEnabled = true;
                this.chkShowModuleRGB.IsEnabled = true;
                this.chkShowEdgeCorrection.IsEnabled = true;
                // The checkboxes show the settings read before the worker started once the
                // hardware calls have gone through; after a failure they stay as they were and the
                // error is shown.
                Exception error = args.Result as Exception;
                if (error == null)
                {
                    this.chkShowPixelRGB.IsChecked = isPixelRGBEnabled;
                    this.chkShowModuleRGB.IsChecked = isModuleRGBEnabled;
                    this.chkShowEdgeCorrection.IsChecked = isEdgeCorrectionEnabled;
                }
                // Set even when initialization failed, so this flag marks that the attempt
                // finished, not that it succeeded.
                this.cabinetInitilized = true;
                popup.Close();
                this.blockerOverlay(false);
                if (error != null)
                    MessagePopup.Show(this, error.Message);
            };
            CabinetInit.DoWork += delegate (object seneder, DoWorkEventArgs args)
            {
                try
                {
                    // Receives rBtnOptionSingle's checked state, passed in by RunWorkerAsync
                    // below; its value is read only when edge correction is enabled.
                    bool? value = args.Argument as bool?;
                    var edgeCorrectionModel = new EdgeCorrectionModel();
                    // Init runs only on an open connection, but ApplyBypass runs either way,
                    // before any display option is applied.
                    if (edgeCorrectionModel.isCabinetConnectionOpen())
                        edgeCorrectionModel.Init();
                    edgeCorrectionModel.ApplyBypass();
                    if (isEdgeCorrectionEnabled)
                        edgeCorrectionModel.ShowEdge(isEdgeCorrectionEnabled, value.Value);
                    var colorCorrectionModel = new ColorCorrectionModel();
                    // Each display call runs only when its setting is true, so it is always passed
                    // true; a false setting causes no hardware call.
                    if(isModuleRGBEnabled)
                        colorCorrectionModel.DisplayModuleRGB(isModuleRGBEnabled);
                    if (isPixelRGBEnabled)
                        colorCorrectionModel.DisplayPixelRGB(isPixelRGBEnabled);
                }
                catch(Exception ex) {
                    // The exception is stored as the result instead of being rethrown, so the
                    // completion handler finds it through args.Result rather than args.Error.
                    args.Result = ex;
                }
              
                
            };
            // The worker starts before ShowDialog, but RunWorkerCompleted is raised on the UI
            // thread and can only run once ShowDialog's message loop is pumping. This means
            // popup.Close cannot run before the dialog is open.
            CabinetInit.RunWorkerAsync(this.rBtnOptionSingle.IsChecked.Value);
            this.blockerOverlay(true);
            popup.ShowDialog();
        }

        private void btnBgainMinus_Click(object sender, RoutedEventArgs e)
        {
            // Each click lowers the blue gain slider by one step; the slider keeps Value within
            // its Minimum and Maximum.
            sdrBGain.Value -= 1;
        }
    }
}
