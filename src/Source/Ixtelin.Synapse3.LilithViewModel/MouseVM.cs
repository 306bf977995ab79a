/*
 * Acts as the WPF view model for a mouse's customize page, exposing the device's profile list, the
 * selected profile and child view models for battery, sensitivity stages and dongle pairing. The
 * profile commands call a ProfileControllerClient and then mirror the result in the MouseModel's
 * list. Add, delete and duplicate do their service work on a thread-pool task and marshal list and
 * selection changes onto the UI dispatcher, while rename runs on the caller's thread. After each
 * change the list is replaced with a copy sorted by ProfileNameLocal, which raises the change
 * notification that rebinds the view. LoadNewMouseSensitivityStage and Unload pair up to create,
 * reload and drop the sensitivity child view model.
 */
using Ixtelin.Synapse3.BatteryIndicatorViewModel;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CommonVMs.DualDongle;
using Ixtelin.Synapse3.CommonVMs.DualDongle.Assembler;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.NewMouseSensitivityViewModel;
using Ixtelin.Synapse3.ViewModelCommon;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Unity;
using MouseModel = Ixtelin.Synapse3.Model.MouseModel;


namespace Ixtelin.Synapse3.Advanced.ViewModel
{
    public class MouseVM : ObservableObject
    {
        /// <summary>
        /// Backing model for the profile list and selection; GetProfileList and SelectedProfile
        /// read and write through it rather than through fields of their own.
        /// </summary>
        private MouseModel objMouse;
        private AccountsClient objAccount;
        private bool isEscapeKey;
        private bool updateBindings;
        private UserControl mouseMainControl;
        private Model.CalibrationModel objCalibration;
        /// <summary>
        /// Busy indicator passed in by the view; AddProfile and DeleteProfile show it through this
        /// reference, while DuplicateProfile looks an indicator up by name on mouseMainControl
        /// instead.
        /// </summary>
        private CheckBox customizeTabBusyAnimation;
        private NewMouseSensitivityStageViewModel m_SensitivityStageViewModel;
        private Model.CalibrationModel calibrationViewModel;
        private NewBatteryIndicatorViewModel batteryViewModel;
        private DonglePairingVM _donglePairingLaunch;

        #region Constructor
        public MouseVM(UserControl control, CheckBox busyAnimation, IUnityContainer container)
        {
            mouseMainControl = control;
            customizeTabBusyAnimation = busyAnimation;
            objMouse = new MouseModel();
            objAccount = AccountsClient.Instance();
            calibrationViewModel = new Model.CalibrationModel();
            // Resolved from the Unity container rather than constructed, so its dependencies come
            // from the container's registrations.
            batteryViewModel = container.Resolve<NewBatteryIndicatorViewModel>(); 
            updateBindings = false;
            // The commands are built here, before the view can bind to them; each wraps a private
            // handler in a RelayCommand.
            CreateAddProfileCommand();
            CreateDeleteProfileCommand();
            CreateEditProfileCommand();
            CreateDuplicateProfileCommand();
            // The device currently chosen in the shared application settings decides the product
            // image, replacing the pack URI set by the field initializer.
            var deviceInfo = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
            ProductImageSourcePath = ImageHelper.GetImagePath(deviceInfo);
            // Location is the assembly file itself, so the first '..' drops the file name and the
            // next two climb two folders: for dir\a\b\app.dll the result is
            // dir\DualDongle\Settings\DualDongleCompatibleDevices.json. GetFullPath resolves the
            // '..' parts and TrimEnd removes any trailing backslash.
            var dongleDevicesFetcher = new DualDongleCompatibleDevicesFetcher(Path.GetFullPath(Path.Combine(Assembly.GetExecutingAssembly().Location, @"..\..\..\DualDongle\Settings\DualDongleCompatibleDevices.json")).TrimEnd('\\'), new DeviceClient());
            var dualDongleClient = new DualDongleClient();
            var dongleDevicesDataAssembler = new DongleDevicesDataAssembler(dongleDevicesFetcher);
            var dualDongleOperationHelper = new DualDongleOperationHelper(dualDongleClient);
            // The fetcher is shared by the pairing view model and the data assembler, so both read
            // the same compatible-devices file.
            DonglePairingLaunch = new DonglePairingVM(dongleDevicesFetcher, dongleDevicesDataAssembler, dualDongleOperationHelper);
        }
        #endregion

        /// <summary>
        /// Backed by objCalibration, which starts null, unlike CalibrationViewModel, whose model is
        /// created in the constructor; it notifies only when a different reference is assigned.
        /// </summary>
        public Ixtelin.Synapse3.Model.CalibrationModel GetSetCalibrationModel
        {
            get
            {
                return objCalibration;
            }
            set
            {
                if (objCalibration != value)
                {
                    objCalibration = value;
                    OnPropertyChanged("GetSetCalibrationModel");
                }
            }
        }
        /// <summary>
        /// Defaults to 4; the setter is internal and raises no change notification.
        /// </summary>
        int maxObmProfiles = 4;
        public int MaxObmProfiles
        {
            get
            {

                return maxObmProfiles;
            }
            internal set
            {
                maxObmProfiles = value;
            }
        }

        public NewBatteryIndicatorViewModel BatteryViewModel
        {
            get => batteryViewModel;
            set
            {
                if (batteryViewModel != value)
                {
                    batteryViewModel = value;
                    OnPropertyChanged(nameof(BatteryViewModel));
                }
            }
        }

        public Model.CalibrationModel CalibrationViewModel
        {
            get
            {
                return calibrationViewModel;
            }
            set
            {
                if (calibrationViewModel != value)
                {
                    calibrationViewModel = value;
                    OnPropertyChanged("CalibrationViewModel");
                }
            }
        }

        /// <summary>
        /// Unlike most setters here, this raises PropertyChanged on every assignment, even when the
        /// value is unchanged.
        /// </summary>
        public bool UpdateBindings
        {
            get
            {
                return this.updateBindings;
            }
            set
            {
                this.updateBindings = value;
                OnPropertyChanged("UpdateBindings");
            }
        }

        /// <summary>
        /// Replacing the model swaps the source of GetProfileList and SelectedProfile, but only
        /// GetMouse is announced.
        /// </summary>
        public Model.MouseModel GetMouse
        {
            set
            {
                this.objMouse = value;
                OnPropertyChanged("GetMouse");
            }
            get
            {
                return objMouse;
            }
        }
        public ObservableCollection<MouseProfile> GetProfileList
        {
            set
            {
                // The comparison is by reference, and since the getter hands out copies, assigning
                // any new collection replaces the model's list and raises GetProfileList.
                if (objMouse.GetProfileList != value)
                {
                    objMouse.GetProfileList = value;
                    OnPropertyChanged("GetProfileList");
                }
            }
            get
            {
                // With local names 'Zeta' and 'Alpha' the getter returns a new collection Alpha,
                // Zeta; when the list is empty it returns the model's own collection instead.
                // Because a non-empty list comes back as a copy each time, adding to the result
                // does not change the model's list.
                if (objMouse.GetProfileList.Count > 0)
                {
                    return new ObservableCollection<MouseProfile>(objMouse.GetProfileList.OrderBy(o => o.ProfileNameLocal));
                }
                return objMouse.GetProfileList;
            }
        }

        public MouseProfile SelectedProfile
        {
            set
            {
                if (objMouse.SelectedProfile != value)
                {
                    objMouse.SelectedProfile = value;
                    OnPropertyChanged("SelectedProfile");
                }
            }
            get
            {
                return objMouse.SelectedProfile;
            }
        }

        /// <summary>
        /// EditProfile reads this flag to skip the rename and sets it back to false on each of its
        /// exit paths.
        /// </summary>
        public bool IsEscapeKey
        {
            get
            {
                return this.isEscapeKey;
            }
            set
            {

                if (isEscapeKey != value)
                {
                    this.isEscapeKey = value;
                    OnPropertyChanged("IsEscapeKey");
                }
            }
        }
        public DonglePairingVM DonglePairingLaunch
        {
            get => this._donglePairingLaunch;
            set
            {
                this._donglePairingLaunch = value;
                OnPropertyChanged("DonglePairingLaunch");
            }
        }


        #region Command Properties
        public ICommand AddProfileCommand { get; internal set; }
        public ICommand DeleteProfileCommand { get; internal set; }
        public ICommand EditProfileCommand { get; internal set; }
        public ICommand DuplicateProfileCommand { get; internal set; }

        #endregion

        #region Add Profile
        /// <summary>
        /// Method responsible for create add profile command
        /// </summary>
        private void CreateAddProfileCommand()
        {
            this.AddProfileCommand = new RelayCommand(this.AddProfile);
        }

        /// <summary>
        /// Method responsible for add profile to mouse view modes, it is based on selected mouse
        /// </summary>
        /// <param name="obj">null</param>
        private void AddProfile(Object obj)
        {

            // The work runs on a thread-pool task so the service call does not block the UI;
            // showing the indicator and adding to the bound list go through Dispatcher.Invoke,
            // which waits for the UI thread to finish them.
            Task.Factory.StartNew(() =>
                 {
                     // The indicator is shown only when both the main control and the indicator
                     // were supplied to the constructor.
                     if (mouseMainControl != null)
                     {
                         Application.Current.Dispatcher.Invoke(() =>
                         {
                             if (customizeTabBusyAnimation != null)
                             {
                                 customizeTabBusyAnimation.Visibility = System.Windows.Visibility.Visible;
                             }
                         }); // sample busy anim.
                     }
                     Contract.Device deviceInfo = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                     using (ProfileControllerClient profileControllerClient = new ProfileControllerClient())
                     {
                         // The service creates the profile for the current device and returns it;
                         // only a returned profile whose name is non-empty is added to the local
                         // list and selected.
                         Contract.Profile profile = profileControllerClient.Add(deviceInfo);

                         if (profile.Name != "")
                         {
                             // The shared error-message name list is cleared and then holds only
                             // the new profile's name.
                             UtilityFunctions.profileNamesForErrorMsg.Clear();
                             UtilityFunctions.profileNamesForErrorMsg.Add(profile.Name);
                             MouseProfile mouseProfile = new MouseProfile() { DeviceProfile = profile, ProfileNameLocal = profile.Name };
                             Application.Current.Dispatcher.Invoke(() =>
                             {
                                 objMouse.GetProfileList.Add(mouseProfile);
                                 // IsCallFromUI is false only for the duration of this
                                 // programmatic selection and is restored to true right after.
                                 objMouse.IsCallFromUI = false;
                                 SelectedProfile = mouseProfile;
                                objMouse.IsCallFromUI = true;
                             });
                         }

                     }
                     // Reassigning a freshly sorted copy makes the setter see a different
                     // reference, replace the model's list and raise GetProfileList; this runs
                     // even when no profile was added.
                     GetProfileList = new ObservableCollection<MouseProfile>(objMouse.GetProfileList.OrderBy(o => o.ProfileNameLocal));
                 });
        }

        #endregion

        #region Delete Profile
        /// <summary>
        /// Method responsible for create delete profile command
        /// </summary>
        private void CreateDeleteProfileCommand()
        {
            this.DeleteProfileCommand = new RelayCommand(this.DeleteProfile);
        }

        /// <summary>
        /// This method responsible for delete profile
        /// this method is async call
        /// </summary>
        /// <param name="obj"></param>
        private void DeleteProfile(object obj)
        {
            Task.Factory.StartNew(() =>
            {
                if (mouseMainControl != null)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        if (customizeTabBusyAnimation != null)
                        {
                            customizeTabBusyAnimation.Visibility = System.Windows.Visibility.Visible;
                        }
                    }); // sample busy anim.
                }
                using (ProfileControllerClient profileControllerClient = new ProfileControllerClient())
                {
                    // The selection is captured once, so the same profile object is both deleted
                    // through the service and removed from the local list.
                    MouseProfile spToBeDeleted = SelectedProfile;
                    UtilityFunctions.profileNamesForErrorMsg.Clear();
                    UtilityFunctions.profileNamesForErrorMsg.Add(spToBeDeleted.DeviceProfile.Name);
                    // Local removal and reselection happen only when Delete returns true;
                    // otherwise the list and selection are left as they were.
                    if (profileControllerClient.Delete(spToBeDeleted.DeviceProfile))
                    {
                        DeviceInfo selectedDeviceInfo = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice;
                        // After deletion the service is asked which profile is now active for the
                        // current device's handle, and that profile is selected locally.
                        var profile = profileControllerClient.GetActiveProfileByDeviceHandle(selectedDeviceInfo.Handle);
                        // IsCallFromRemoveProfile stays true across the removal; because
                        // Dispatcher.Invoke is synchronous, the flag is still set while the UI
                        // thread removes the item and is cleared only afterwards.
                        objMouse.IsCallFromRemoveProfile = true;
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            objMouse.GetProfileList.Remove(spToBeDeleted);
                        });
                        objMouse.IsCallFromRemoveProfile = false;
                        if (profile.Name != "")
                        {
                            // Matching is by ProfileId, not name; if no local profile matches, or
                            // the active profile has an empty name, the selection is not changed
                            // here.
                            var matchedProfile = objMouse.GetProfileList.FirstOrDefault(p => p.DeviceProfile.ProfileId == profile.ProfileId);
                            if (matchedProfile != null)
                            {
                                objMouse.IsCallFromUI = false;
                                SelectedProfile = matchedProfile;
                                objMouse.IsCallFromUI = true;
                            }
                        }
                        // GetProfileList already returns a sorted copy when the list has items;
                        // sorting it again and reassigning triggers the setter's
                        // replace-and-notify path.
                        GetProfileList = new ObservableCollection<MouseProfile>(GetProfileList.OrderBy(o => o.ProfileNameLocal).ToList());
                    }
                }
              
            });
        }
        #endregion

        #region Edit Profile

        /// <summary>
        /// Method responsible for create edit profile command that is rename profile command
        /// </summary>
        private void CreateEditProfileCommand()
        {
            this.EditProfileCommand = new RelayCommand(this.EditProfile);
        }

        /// <summary>
        /// Method responsible for edit (rename) profile
        /// </summary>
        /// <param name="obj">new profile name</param>
        private void EditProfile(object obj)
        {
            // The command parameter is the new name text; surrounding whitespace is dropped, so '
            // Work ' becomes 'Work', and an all-space name counts as empty and is ignored.
            string newName = (obj as string).Trim();
            if (newName == "")
            {
                IsEscapeKey = false;

                return;
            }

            // When the edit ended with Escape the rename is skipped, but the list is still
            // re-sorted and the flag reset below.
            if (!IsEscapeKey)
            {
                // Names are compared exactly and case-sensitively against every profile, the
                // selected one included, so renaming 'Work' to 'Work' returns here with no service
                // call, while 'work' goes through.
                if (GetProfileList.Where(p => p.DeviceProfile.Name.Equals(newName)).Count() > 0)
                {
                    IsEscapeKey = false;
                   
                    return;
                }
                
                MouseProfile mouseProfile = SelectedProfile;
                using (ProfileControllerClient profileControllerClient = new ProfileControllerClient())
                {
                    // Both the service-side name and the local display name are set on the
                    // selected profile object before Rename is called.
                    mouseProfile.DeviceProfile.Name = newName;
                    mouseProfile.ProfileNameLocal = newName;
                    if (profileControllerClient.Rename(mouseProfile.DeviceProfile))
                    {
                        // On success the entry with the same ProfileId is replaced with the
                        // renamed object, and the loop stops at the first match.
                        for (int i = 0; i < GetProfileList.Count; i++)
                        {
                            if (mouseProfile.DeviceProfile.ProfileId == GetProfileList[i].DeviceProfile.ProfileId)
                            {
                                GetProfileList[i] = mouseProfile;
                                break;
                            }
                        }
                    }
                }

            }

            // Every path that gets this far assigns a sorted copy, so the order follows the
            // current ProfileNameLocal values.
            GetProfileList = new ObservableCollection<MouseProfile>(GetProfileList.OrderBy(o => o.ProfileNameLocal).ToList());
            IsEscapeKey = false;
        }

        #endregion

        #region Duplicate Profile
        /// <summary>
        /// Method responsible for create duplicate command
        /// </summary>
        private void CreateDuplicateProfileCommand()
        {
            this.DuplicateProfileCommand = new RelayCommand(this.DuplicateProfile);
        }

        /// <summary>
        /// Method responsible for duplicate profile, it will clone current profile, settings are copied to new profile.
        /// </summary>
        /// <param name="obj"></param>
        private void DuplicateProfile(object obj)
        {
            Task.Factory.StartNew(() =>
            {
                // Declared outside the try so the finally block can hide the same indicator that
                // was shown.
                CheckBox busyAnimation =null;
                try
                {
                    if (mouseMainControl != null)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                             // Looked up by name on the main control on the UI thread, since
                             // FindName is a WPF element call; if no element has that name the
                             // indicator stays null and is neither shown nor hidden.
                             busyAnimation = (CheckBox)mouseMainControl.FindName("customizeTabBusyAnimation");
                            if (busyAnimation != null)
                            {
                                busyAnimation.Visibility = System.Windows.Visibility.Visible;
                            }
                        }); // sample busy anim.
                    }
                    Contract.Profile oldProfile = SelectedProfile.DeviceProfile;
                    // Without a device profile there is nothing to duplicate; the return still
                    // runs the finally block, so the indicator is hidden.
                    if (oldProfile == null) { return; }

                    using (ProfileControllerClient profileControllerClient = new ProfileControllerClient())
                    {
                        // The service returns the copied profile; unlike AddProfile, its name is
                        // not checked before it is added and selected.
                        Contract.Profile finalProfile = profileControllerClient.Duplicate(oldProfile);
                        MouseProfile mouseProfile = new MouseProfile() { DeviceProfile = finalProfile, ProfileNameLocal = finalProfile.Name };
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            objMouse.GetProfileList.Add(mouseProfile);
                            objMouse.IsCallFromUI = false;
                            SelectedProfile = mouseProfile;
                            objMouse.IsCallFromUI = true;
                        });
                        GetProfileList = new ObservableCollection<MouseProfile>(objMouse.GetProfileList.OrderBy(o => o.ProfileNameLocal));
                    }
                }
                finally
                {
                    // The finally block hides the indicator whether the duplicate succeeded,
                    // returned early or threw.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        if (busyAnimation != null)
                        {
                            busyAnimation.Visibility = System.Windows.Visibility.Hidden;
                        }
                    });
                }
            });
        }
        #endregion

        #region NewMouseSensitivityViewModel
        /// <summary>
        /// A property for  <see cref="Ixtelin.Synapse3.NewMouseSensitivityViewModel.NewMouseSensitivityStageViewModel"/>
        ///</summary>
        public NewMouseSensitivityStageViewModel SensitivityStageViewModel
        {
            get
            {
                return m_SensitivityStageViewModel;
            }
            set
            {
                m_SensitivityStageViewModel = value;
                OnPropertyChanged("SensitivityStageViewModel");
            }
        }
        /// <summary>
        /// The first call creates the sensitivity view model; later calls keep that instance and
        /// call its OnLoad instead. Unload clears it, so the first call after an Unload creates a
        /// new one.
        /// </summary>
        public void LoadNewMouseSensitivityStage()
        {
            if (SensitivityStageViewModel == null)
            {
                SensitivityStageViewModel = new NewMouseSensitivityStageViewModel();
            }
            else
            {
                SensitivityStageViewModel.OnLoad();
            }
        }
        #endregion
        #region Unload

        public void Unload()
        {
            // The sensitivity view model is unloaded and dropped, while the dongle pairing view
            // model is unloaded but kept, so the same instance remains after the page is unloaded.
            SensitivityStageViewModel?.UnLoad();
            SensitivityStageViewModel = null;
            DonglePairingLaunch?.Unload();
        }
        #endregion
        /// <summary>
        /// Default image shown until the constructor replaces it with the path for the current
        /// device.
        /// </summary>
        private string productImageSourcePath = @"pack://application:,,,/Ixtelin.Synapse3_156_0.Resources;component/Images/1556_0_0.png";
        public string ProductImageSourcePath
        {
            get => productImageSourcePath;
            set
            {
                productImageSourcePath = value;
                OnPropertyChanged(nameof(ProductImageSourcePath));
            }
        }
    }
}
