using System.Collections.Generic;

namespace Ixtelin.Synapse3.Common
{
    /// <summary>
    /// Functions shared by the pages
    /// </summary>
    public class UtilityFunctions
    {
        /// <summary>
        /// Names of the profiles that the last profile operation was about, for its error message
        /// </summary>
        public static List<string> profileNamesForErrorMsg = new List<string>();

        /// <summary>
        /// Method responsible for convert device info to the service's device
        /// </summary>
        /// <param name="deviceInfo">device of the application</param>
        public static Contract.Device ConvertDevice(DeviceInfo deviceInfo)
        {
            // Each call builds a new Contract.Device, so later changes to it don't reach the
            // DeviceInfo. A null deviceInfo throws NullReferenceException.
            return new Contract.Device() { Handle = deviceInfo.Handle, ProductId = deviceInfo.ProductId, EditionId = deviceInfo.EditionId };
        }
    }
}
