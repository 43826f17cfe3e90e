using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ColorExpertCinema
{
    /// <summary>
    /// Runs a piece of work in the background behind a modal progress popup that can cancel it.
    /// </summary>
    public partial class ProgressBar : Popup.PopupBase
    {
        private BackgroundWorker worker = new BackgroundWorker();

        private ProgressBar(Window owner, DoWorkEventHandler work, int maximum, RunWorkerCompletedEventHandler completed)
            : base(owner, owner.FindName("canvas") as Canvas)
        {
            InitializeComponent();
            progress.Maximum = maximum;
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += work;
            // The work may report past the maximum; the bar then stays full.
            worker.ProgressChanged += (sender, e) => progress.Value = e.ProgressPercentage;
            if (completed != null)
                worker.RunWorkerCompleted += completed;
            worker.RunWorkerCompleted += (sender, e) => Close();
            Loaded += (sender, e) => worker.RunWorkerAsync();
        }

        /// <summary>
        /// Returns only once the work has ended, whether it finished or was cancelled.
        /// </summary>
        public static void StartTask(Window owner, DoWorkEventHandler work, int maximum, RunWorkerCompletedEventHandler completed = null)
        {
            new ProgressBar(owner, work, maximum, completed).ShowDialog();
        }

        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            btnCancel.IsEnabled = false;
            worker.CancelAsync();
        }

        /// <summary>
        /// The popup stays while the work runs; closing it asks the work to stop instead.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (worker.IsBusy)
            {
                e.Cancel = true;
                btnCancel_Click(sender, null);
            }
        }
    }
}
