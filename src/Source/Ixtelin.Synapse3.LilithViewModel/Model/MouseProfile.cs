namespace Ixtelin.Synapse3.Model
{
    /// <summary>
    /// A profile of the mouse as the mouse page lists it
    /// </summary>
    public class MouseProfile
    {
        public Contract.Profile DeviceProfile { get; set; }
        /// <summary>
        /// This is separate from DeviceProfile.Name. The host's combo box shows this one.
        /// </summary>
        public string ProfileNameLocal { get; set; }
    }
}
