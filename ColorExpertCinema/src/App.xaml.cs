/*
 * Starts the application as a single instance and handles fatal errors for the whole process. A
 * named mutex held in a static field decides whether this process goes on; a second process
 * signals the running one and shuts down. The first instance hooks a handler for unhandled
 * exceptions, starts the shared device monitor and then runs the base startup. The handler logs
 * the exception, tells the user and shuts down on the UI thread, and OnExit releases the mutex.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Threading;
using System.Windows;

namespace ColorExpertCinema
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        #region Properties

        /// <summary>
        /// Single monitor shared by the whole application, created with the class and started once
        /// in OnStartup.
        /// </summary>
        public static DeviceMonitor DeviceMonitor
        {
            get { return deviceMonitor; }
        }

        #endregion
        private static DeviceMonitor deviceMonitor = new DeviceMonitor();

        /// <summary>
        /// Kept in a static field so the named mutex stays owned for the life of the process; it is
        /// null until checkAppInstances runs.
        /// </summary>
        private static Mutex instanceMutex = null;

        protected override void OnExit(ExitEventArgs e)
        {
            if (instanceMutex != null)
                instanceMutex.Dispose();
            base.OnExit(e);
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            // A second instance only brings the first to the front and shuts down.
            if (!checkAppInstances())
                return;

            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            deviceMonitor.StartMonitor();
            // Blocks the startup thread for two seconds after the monitor starts, before the base
            // startup runs.
            Thread.Sleep(2000);

            base.OnStartup(e);
        }

        /// <summary>
        /// Prevent duplicate execution. Returns false when another instance already runs.
        /// </summary>  
        private static bool checkAppInstances()
        {
            bool createdNew = false;
            try
            {
                // With initiallyOwned true, createdNew comes back true only for the first process
                // to create this name, and that process then owns the mutex until OnExit disposes
                // it.
                instanceMutex = new Mutex(true, "ColorExpertLEDCinema", out createdNew);

                if (!createdNew)
                {
                    // Show already started window and shutdown
                    NativeMethods.PostMessage((IntPtr)NativeMethods.HWND_BROADCAST,
                        NativeMethods.WM_SHOWME, IntPtr.Zero, IntPtr.Zero);
                    Application.Current.Shutdown();
                }
            }
            catch (Exception)
            {
                throw;
            }
            return createdNew;
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // The day's date in the file name makes every crash on the same day append to one file
            // under local application data.
            var fileName = "Quavilor\\\\"+ "ColorExpertCinema-" + DateTime.Today.ToString("d-M-yyyy") + ".log";
            var filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), fileName);
            File.AppendAllText(filePath, e.ExceptionObject.ToString() + "\n");
            MessageBox.Show("A fatal error has occurred. The application will now close.");
            // The exception may come from any thread; the application object is the UI thread's.
            Application.Current.Dispatcher.Invoke(() =>
            {
                Application.Current.ShutdownMode = ShutdownMode.OnExplicitShutdown;
                Application.Current.Shutdown();
            });
        }
    }
}
