namespace Ixtelin.Synapse3.CommonVMs.DualDongle.Assembler
{
    /// <summary>
    /// Assembles the data of the dongle devices that the fetcher finds
    /// </summary>
    public class DongleDevicesDataAssembler
    {
        /// <summary>
        /// This class holds the fetcher but never disposes it. DonglePairingVM.Unload does that.
        /// </summary>
        private readonly DualDongleCompatibleDevicesFetcher dongleDevicesFetcher;

        public DongleDevicesDataAssembler(DualDongleCompatibleDevicesFetcher dongleDevicesFetcher)
        {
            this.dongleDevicesFetcher = dongleDevicesFetcher;
        }
    }
}
