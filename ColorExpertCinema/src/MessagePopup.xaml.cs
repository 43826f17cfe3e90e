using System.Windows;
using System.Windows.Controls;

namespace ColorExpertCinema
{
    public partial class MessagePopup : Popup.PopupBase
    {
        public MessagePopup(Window owner, string message, Canvas blockOverlay) : base(owner, blockOverlay)
        {
            InitializeComponent();
            txtMessage.Text = message;
        }

        /// <summary>
        /// A message without the OK button stays until its caller closes it.
        /// </summary>
        public bool ShowOkButton
        {
            set { btnOk.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// Shows the message modally; returns once OK is pressed.
        /// </summary>
        public static void Show(Window owner, string message, Canvas blockOverlay = null)
        {
            new MessagePopup(owner, message, blockOverlay).ShowDialog();
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
