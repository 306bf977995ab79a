/*
 * Sets the one shared CurrentDevice and checks what depends on it. For the image path, product
 * 1556 and edition 2 give the assembly ..._1556_2.Resources and the file 1556_2_0.png. The
 * sensitivity-stages view model follows the setting only when OnLoad runs and drops it on UnLoad.
 */
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.NewMouseSensitivityViewModel;
using Xunit;

namespace Ixtelin.Synapse3.LilithViewModel.Tests
{
    /// <summary>
    /// Tests of the parts that take the current device of the one application setting, in one class so that they don't run at the same time
    /// </summary>
    public class CurrentDeviceTests
    {
        [Fact]
        public void ProductImageNamesTheCurrentDevice()
        {
            ApplicationSetting.GetApplicationSettingInstance().CurrentDevice = new DeviceInfo() { Handle = 1, ProductId = 1556, EditionId = 2 };

            string imagePath = ImageHelper.GetImagePath(UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice));

            Assert.Equal("pack://application:,,,/Ixtelin.Synapse3_1556_2.Resources;component/Images/1556_2_0.png", imagePath);
        }

        /// <summary>
        /// The constructor takes the device with handle 1. The setting changes afterwards, so only
        /// an explicit OnLoad picks up handle 2.
        /// </summary>
        [Fact]
        public void SensitivityStagesTakeTheDeviceCurrentOnLoadAndLetItGoOnUnLoad()
        {
            ApplicationSetting.GetApplicationSettingInstance().CurrentDevice = new DeviceInfo() { Handle = 1 };
            NewMouseSensitivityStageViewModel sensitivityStageViewModel = new NewMouseSensitivityStageViewModel();
            DeviceInfo nextDevice = new DeviceInfo() { Handle = 2 };
            ApplicationSetting.GetApplicationSettingInstance().CurrentDevice = nextDevice;

            sensitivityStageViewModel.OnLoad();
            // Same checks that the view model holds the setting's own object, not a copy.
            Assert.Same(nextDevice, sensitivityStageViewModel.CurrentDevice);

            sensitivityStageViewModel.UnLoad();
            Assert.Null(sensitivityStageViewModel.CurrentDevice);
        }
    }
}
