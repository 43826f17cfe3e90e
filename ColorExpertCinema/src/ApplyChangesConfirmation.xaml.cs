/*
 * Shows a modal dialog over its owner window, at the owner's size, position and window state,
 * asking whether to apply changes, and returns CANCEL, NO_APPLY or APPLY. Show turns the owner's
 * blocker overlay on and blocks in ShowDialog. The Closed handler turns the overlay off before
 * Show reads Result.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace ColorExpertCinema
{
  public partial class ApplyChangesConfirmation : Window
  {
    public const int CANCEL  = 1;
    public const int NO_APPLY = 2;
    public const int APPLY = 3;

    private int result;
    public  int Result
    {
      get { return result; }
    }

    public ApplyChangesConfirmation( Window owner)
    {
      InitializeComponent();
      Owner = owner;
      Height = Owner.ActualHeight;
      Width = Owner.ActualWidth;
      Top = owner.Top;
      Left = owner.Left;
      WindowState = Owner.WindowState;
      // If the window is closed by any means other than the three buttons, this default stays, so
      // the caller gets CANCEL.
      this.result = CANCEL;
      ShowInTaskbar = false;
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
      this.result = CANCEL;
      this.Close();
    }

    private void btnNoApply_Click(object sender, RoutedEventArgs e)
    {
      this.result = NO_APPLY;
      this.Close();
    }

    private void btnApply_Click(object sender, RoutedEventArgs e)
    {
      this.result = APPLY;
      this.Close();
    }

    private void Window_Closed(object sender, EventArgs e)
    {
      (Owner as MainWindow).blockerOverlay(false);
    }

    public static int Show(Window owner)
    {
      ApplyChangesConfirmation confirmation = new ApplyChangesConfirmation(owner);
      (owner as MainWindow).blockerOverlay(true);
      confirmation.ShowDialog();
      return confirmation.Result;
    }
  }
}
