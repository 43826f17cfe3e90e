/*
 * Shared brushes and a selection marker for the MainWindow partial class. Every instance of the
 * window shares them because they are static, and they are built once when the type initialises.
 * The hex colour strings are parsed with BrushConverter. The remaining fields are predefined WPF
 * brushes.
 */
using ColorExpertCinema;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ColorExpertCinema
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        #region static variables

        private static System.Windows.Media.BrushConverter brushConverter = new System.Windows.Media.BrushConverter();
        /// <summary>
        /// ConvertFromString returns object, so the direct cast throws if the string does not
        /// parse, whereas the "as Brush" fields below would quietly become null.
        /// </summary>
        private static System.Windows.Media.Brush moduleEdgeBrush = (System.Windows.Media.Brush)brushConverter.ConvertFromString("#FF3196FF"); //edge color of the module when it is selected

        /// <summary>
        /// The four edge brushes are separate instances parsed from the same colour, so changing
        /// one does not affect the others.
        /// </summary>
        private static Brush brushBottom = (new BrushConverter()).ConvertFromString("#00c9ff") as Brush;
        private static Brush brushLeft = (new BrushConverter()).ConvertFromString("#00c9ff") as Brush;
        private static Brush brushRight = (new BrushConverter()).ConvertFromString("#00c9ff") as Brush;
        private static Brush brushTop = (new BrushConverter()).ConvertFromString("#00c9ff") as Brush;
        private static Brush highlightBrush = System.Windows.Media.Brushes.Khaki;
        private static Brush modulebackground = System.Windows.Media.Brushes.Transparent;        
        /// <summary>
        /// -1 means no cabinet is marked, because valid cabinet IDs are expected to be
        /// non-negative.
        /// </summary>
        private static int singleEdgeCabinetID = -1;
        private static Brush unselectedBrush = System.Windows.Media.Brushes.LightBlue;

        #endregion static variables
    }
}
