namespace Contract
{
    /// <summary>
    /// A device as the Synapse service's data contract names it
    /// </summary>
    public class Device
    {
        /// <summary>
        /// Has the same three fields as DeviceInfo. UtilityFunctions.ConvertDevice maps one to the
        /// other.
        /// </summary>
        public int Handle { get; set; }
        public int ProductId { get; set; }
        public int EditionId { get; set; }
    }
}
