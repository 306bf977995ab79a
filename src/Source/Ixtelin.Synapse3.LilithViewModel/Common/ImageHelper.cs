namespace Ixtelin.Synapse3.Common
{
    /// <summary>
    /// Finds the pictures of the devices
    /// </summary>
    public class ImageHelper
    {
        /// <summary>
        /// Method responsible for return the pack uri of the device's picture, it is based on its product and edition
        /// </summary>
        /// <param name="device">device of the service</param>
        public static string GetImagePath(Contract.Device device)
        {
            return $"pack://application:,,,/Ixtelin.Synapse3_{device.ProductId}_{device.EditionId}.Resources;component/Images/{device.ProductId}_{device.EditionId}_0.png";
        }
    }
}
