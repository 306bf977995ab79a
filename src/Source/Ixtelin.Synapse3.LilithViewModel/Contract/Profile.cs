using System;

namespace Contract
{
    /// <summary>
    /// A device profile as the Synapse service's data contract names it
    /// </summary>
    public class Profile
    {
        /// <summary>
        /// Equals is not overridden, so compare ProfileId rather than the references.
        /// </summary>
        public Guid ProfileId { get; set; }
        public string Name { get; set; }
    }
}
