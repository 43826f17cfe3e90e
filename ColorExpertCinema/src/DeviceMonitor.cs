using System;
using System.Management;
using ColorExpertCinemaModel;

namespace ColorExpertCinema
{
    /// <summary>
    /// Watches the USB-I2C link to the wall: it asks the wall whether the cabinet connection opens
    /// when started and again on every device change, and tells when the answer changes.
    /// </summary>
    public class DeviceMonitor
    {
        public enum Device
        {
            I2C_DEVICE
        }

        /// <summary>
        /// Shows the debug labels and skips the hardware start-up when true.
        /// </summary>
        public static bool isDebug = false;

        private readonly object checkLock = new object();
        private EdgeCorrectionModel edgeCorrectionModel = new EdgeCorrectionModel();
        private ManagementEventWatcher watcher;

        /// <summary>
        /// Raised with the new state, off the UI thread, whenever the link comes or goes.
        /// </summary>
        public event Action<bool> DeviceStatusChange;

        public Device Method { get; set; }

        public bool IsI2CConnected { get; private set; }

        public void StartMonitor()
        {
            CheckDevice();
            watcher = new ManagementEventWatcher(new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent"));
            watcher.EventArrived += (sender, e) => CheckDevice();
            watcher.Start();
        }

        private void CheckDevice()
        {
            bool isConnected;
            lock (checkLock)
            {
                try
                {
                    isConnected = edgeCorrectionModel.ConnectUSB();
                }
                catch
                {
                    isConnected = false;
                }
                if (isConnected == IsI2CConnected)
                    return;
                IsI2CConnected = isConnected;
            }
            DeviceStatusChange?.Invoke(isConnected);
        }
    }
}
