using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.ViewModelCommon;

namespace Ixtelin.Synapse3.NewMouseSensitivityViewModel
{
    /// <summary>
    /// Sensitivity stages page of the current device
    /// </summary>
    public class NewMouseSensitivityStageViewModel : ObservableObject
    {
        private DeviceInfo currentDevice;

        public NewMouseSensitivityStageViewModel()
        {
            // The device is read at construction, so a device set afterwards is seen only after
            // OnLoad runs again.
            OnLoad();
        }

        public DeviceInfo CurrentDevice
        {
            get
            {
                return currentDevice;
            }
            set
            {
                currentDevice = value;
                OnPropertyChanged("CurrentDevice");
            }
        }

        /// <summary>
        /// Method responsible for take the device that is current now
        /// </summary>
        public void OnLoad()
        {
            CurrentDevice = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice;
        }

        /// <summary>
        /// Method responsible for let the device go when the page unloads
        /// </summary>
        public void UnLoad()
        {
            // Assigning through the property raises the change notification, so bound views drop
            // the device as well.
            CurrentDevice = null;
        }
    }
}
