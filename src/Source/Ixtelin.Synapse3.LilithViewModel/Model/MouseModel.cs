using Ixtelin.Synapse3.Common;
using System.Collections.ObjectModel;

namespace Ixtelin.Synapse3.Model
{
    /// <summary>
    /// The mouse's profiles and the selected one
    /// </summary>
    public class MouseModel
    {
        private MouseProfile selectedProfile;

        /// <summary>
        /// The collection is observable, so a bound list sees adds and removes. Replacing the whole
        /// collection is not announced, because MouseModel raises no PropertyChanged.
        /// </summary>
        public ObservableCollection<MouseProfile> GetProfileList { get; set; } = new ObservableCollection<MouseProfile>();

        /// <summary>
        /// True while a selection comes from the user, false while the view model selects a profile that the service made active already
        /// </summary>
        public bool IsCallFromUI { get; set; } = true;

        /// <summary>
        /// True while a profile is removed from the list
        /// </summary>
        public bool IsCallFromRemoveProfile { get; set; }

        /// <summary>
        /// The selected profile, the user's pick becomes the device's active profile
        /// </summary>
        public MouseProfile SelectedProfile
        {
            get
            {
                return selectedProfile;
            }
            set
            {
                selectedProfile = value;
                // The field is always stored first. Only a non-null pick made while IsCallFromUI
                // is true and IsCallFromRemoveProfile is false makes the profile active.
                if (value != null && IsCallFromUI && !IsCallFromRemoveProfile)
                {
                    using (ProfileControllerClient profileControllerClient = new ProfileControllerClient())
                    {
                        profileControllerClient.Activate(value.DeviceProfile);
                    }
                }
            }
        }
    }
}
