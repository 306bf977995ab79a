/*
 * Holds the devices fetcher, data assembler and operation helper it is handed. Its Unload disposes
 * only the fetcher and the helper, which close their device and dual dongle clients. The assembler
 * is not IDisposable, so it is left as is.
 */
using Ixtelin.Synapse3.CommonVMs.DualDongle.Assembler;
using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.CommonVMs.DualDongle
{
    /// <summary>
    /// Dongle pairing part of the page
    /// </summary>
    public class DonglePairingVM : ObservableObject
    {
        private readonly DualDongleCompatibleDevicesFetcher dongleDevicesFetcher;
        private readonly DongleDevicesDataAssembler dongleDevicesDataAssembler;
        private readonly DualDongleOperationHelper dualDongleOperationHelper;

        public DonglePairingVM(DualDongleCompatibleDevicesFetcher dongleDevicesFetcher, DongleDevicesDataAssembler dongleDevicesDataAssembler, DualDongleOperationHelper dualDongleOperationHelper)
        {
            this.dongleDevicesFetcher = dongleDevicesFetcher;
            this.dongleDevicesDataAssembler = dongleDevicesDataAssembler;
            this.dualDongleOperationHelper = dualDongleOperationHelper;
        }

        /// <summary>
        /// Method responsible for close the service clients when the page unloads
        /// </summary>
        public void Unload()
        {
            // After this, the fetcher and helper no longer have usable clients, so the view model
            // should not use them once the page has unloaded.
            dongleDevicesFetcher.Dispose();
            dualDongleOperationHelper.Dispose();
        }
    }
}
