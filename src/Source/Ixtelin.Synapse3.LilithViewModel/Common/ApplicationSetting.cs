namespace Ixtelin.Synapse3.Common
{
    /// <summary>
    /// Settings of the application, one instance for all pages
    /// </summary>
    public class ApplicationSetting
    {
        /// <summary>
        /// Created on first use of the type. The private constructor keeps it the only instance, so
        /// every page shares one CurrentDevice.
        /// </summary>
        private static readonly ApplicationSetting applicationSettingInstance = new ApplicationSetting();

        private ApplicationSetting()
        {
        }

        /// <summary>
        /// Method responsible for return the one instance of application settings
        /// </summary>
        public static ApplicationSetting GetApplicationSettingInstance()
        {
            return applicationSettingInstance;
        }

        /// <summary>
        /// The device that the pages show, it is set by the host
        /// </summary>
        public DeviceInfo CurrentDevice { get; set; }
    }
}
