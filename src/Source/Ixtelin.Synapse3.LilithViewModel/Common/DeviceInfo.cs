namespace Ixtelin.Synapse3.Common
{
    /// <summary>
    /// A device that the application shows
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// ConvertDevice copies these three values unchanged into Contract.Device.
        /// </summary>
        public int Handle { get; set; }
        public int ProductId { get; set; }
        public int EditionId { get; set; }
    }
}
