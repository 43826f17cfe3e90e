/*
 * Asks a yes-or-no question in a modal popup and returns OK or Cancel to its caller.
 */
using System.Windows;

namespace ColorExpertCinema
{
    public partial class ConfirmationPopup : Popup.PopupBase
    {
        public enum Confirmation { OK, Cancel }

        /// <summary>
        /// Closing the popup any other way than with OK reads as Cancel.
        /// </summary>
        private Confirmation result = Confirmation.Cancel;

        /// <summary>
        /// The constructor is private, so callers go through Show, and null means no owner overlay
        /// is shown.
        /// </summary>
        private ConfirmationPopup(Window owner, string message, string question) : base(owner, null)
        {
            InitializeComponent();
            txtMessage.Text = message;
            txtQuestion.Text = question;
        }

        /// <summary>
        /// ShowDialog blocks until the popup closes, so result is read only once the user has
        /// chosen, and Cancel is the outcome of any close other than OK.
        /// </summary>
        public static Confirmation Show(Window owner, string message, string question)
        {
            ConfirmationPopup popup = new ConfirmationPopup(owner, message, question);
            popup.ShowDialog();
            return popup.result;
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            result = Confirmation.OK;
            Close();
        }

        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
