/*
 * Shows a modal dialog over its owner window, at the owner's size, position and window state,
 * offering cancel, reset or export, and returns one of three integer codes. Show turns the owner's
 * blocker overlay on and blocks in ShowDialog. The Closed handler turns the overlay off before
 * Show reads Result.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace ColorExpertCinema
{
  public partial class ResetConfirmation : Window
  {
    public const int CANCEL  = 1;
    public const int RESET   = 2;
    public const int EXPORT  = 3;

    private int result;
    public  int Result
    {
      get { return result; }
    }

    public ResetConfirmation( Window owner)
    {
      InitializeComponent();
      Owner = owner;
      Height = Owner.ActualHeight;
      Width = Owner.ActualWidth;
      Top = owner.Top;
      Left = owner.Left;
      WindowState = Owner.WindowState;
      // Export starts with keyboard focus rather than Reset.
      btnExport.Focus();
      // If the window is closed without a button, this default stays and the caller gets CANCEL.
      this.result = CANCEL;
      ShowInTaskbar = false;
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
      this.result = CANCEL;
      this.Close();
    }

    private void btnReset_Click(object sender, RoutedEventArgs e)
    {
      this.result = RESET;
      this.Close();
    }

    private void btnExport_Click(object sender, RoutedEventArgs e)
    {
      this.result = EXPORT;
      this.Close();
    }

    private void Window_Closed(object sender, EventArgs e)
    {
      (Owner as MainWindow).blockerOverlay(false);
    }

    public static int Show(Window owner)
    {
      ResetConfirmation confirmation = new ResetConfirmation(owner);
      (owner as MainWindow).blockerOverlay(true);
      confirmation.ShowDialog();
      return confirmation.Result;
    }
  }
}
