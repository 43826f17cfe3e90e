/*
 * Confirmation dialog shown before exit that displays one of three messages, chosen by EType in
 * the constructor. Exit and Cancel close it by setting DialogResult. OnAndExit closes it directly,
 * so callers should read Result rather than the DialogResult alone to tell the three outcomes
 * apart.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ColorExpertCinema.Popup
{
    public partial class ExitConfirmation : PopupBase
    {
        private EType Type;
        public enum EResult { Exit, Cancel, OnAndExit }
        // A dialog closed from its title bar, without a button, counts as Cancel.
        private EResult result = EResult.Cancel;
        public EResult Result
        {
            get { return result; }
        }
        public enum EType { OptionsOFF, UnappliedChanges, Exit }

        public ExitConfirmation(Window owner, EType Type) : this(owner, null, Type) { }

        /// <summary>
        /// Each message panel is made visible only for its type, and only OptionsOFF also shows the
        /// extra On-and-Exit button.
        /// </summary>
        public ExitConfirmation(Window owner, Canvas blockOverlay, EType Type) : base(owner, blockOverlay)
        {
            this.Type = Type;
            InitializeComponent();
            switch (Type)
            {
                case EType.UnappliedChanges:
                    UnappliedChanges.Visibility = Visibility.Visible;
                    break;
                case EType.OptionsOFF:
                    OptionsOFF.Visibility = Visibility.Visible;
                    btnOnAndExit.Visibility = Visibility.Visible; //btnOnAndExit is hidden by default use this toggling when it is avaliable
                    break;
                case EType.Exit:
                    Exit.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }

        void btnExit_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window opened with ShowDialog closes it, so result is
            // assigned after the close has been requested.
            this.DialogResult = true;
            result = EResult.Exit;
        }

        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            result = EResult.Cancel;
        }

        /// <summary>
        /// DialogResult is left unset here, so ShowDialog returns false just as it does for Cancel,
        /// and only Result marks this choice.
        /// </summary>
        void btnOnAndExit_Click(object sender, RoutedEventArgs e)
        {
            result = EResult.OnAndExit;
            this.Close();
        }
    }
}
