using Ixtelin.Synapse3.Common;
using System;

namespace Ixtelin.Synapse3.CommonVMs.DualDongle
{
    /// <summary>
    /// Fetches the devices that can pair with a dual dongle
    /// </summary>
    public class DualDongleCompatibleDevicesFetcher : IDisposable
    {
        private readonly string settingsPath;
        private readonly DeviceClient deviceClient;

        /// <param name="settingsPath">path of the compatible devices settings</param>
        /// <param name="deviceClient">client of the device service</param>
        public DualDongleCompatibleDevicesFetcher(string settingsPath, DeviceClient deviceClient)
        {
            this.settingsPath = settingsPath;
            this.deviceClient = deviceClient;
        }

        public void Dispose()
        {
            // Closes the client handed in at construction, so the caller must not use it
            // afterwards. settingsPath needs no release.
            deviceClient.Dispose();
        }
    }
}
