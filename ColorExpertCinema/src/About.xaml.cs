/*
 * Shows the executing assembly's name and version in a popup that the OK button closes.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace ColorExpertCinema
{
    public partial class About : Popup.PopupBase
    {
        public About(Window owner, Canvas blockOverlay) : base(owner, blockOverlay)
        {
            InitializeComponent();
            AssemblyName assembly = Assembly.GetExecutingAssembly().GetName();
            lblProductName.Text = assembly.Name;
            lblVersion.Text = "Version " + assembly.Version;
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
