// Stand-in for the Synapse service's profile controller client: the service, which talks to the device,
// can't be had here, so one in-memory store that every client in the process shares keeps the profiles.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixtelin.Synapse3.Common
{
    /// <summary>
    /// Client of the profile controller, it keeps the profiles of each device and which one is active
    /// </summary>
    public class ProfileControllerClient : IDisposable
    {
        private static readonly object storeLock = new object();
        private static readonly Dictionary<int, List<Contract.Profile>> profilesByDeviceHandle = new Dictionary<int, List<Contract.Profile>>();
        private static readonly Dictionary<int, Guid> activeProfileIdByDeviceHandle = new Dictionary<int, Guid>();

        /// <summary>
        /// Method responsible for add a new profile to the device, it becomes the active one
        /// </summary>
        /// <param name="device">device of the new profile</param>
        public Contract.Profile Add(Contract.Device device)
        {
            lock (storeLock)
            {
                if (!profilesByDeviceHandle.ContainsKey(device.Handle))
                {
                    profilesByDeviceHandle[device.Handle] = new List<Contract.Profile>();
                }
                return AddActive(device.Handle, number => "Profile " + number);
            }
        }

        /// <summary>
        /// Method responsible for duplicate a profile on its device, the copy becomes the active one
        /// </summary>
        /// <param name="profile">profile to be copied</param>
        public Contract.Profile Duplicate(Contract.Profile profile)
        {
            lock (storeLock)
            {
                string sourceName = FindStoredProfile(profile.ProfileId, out int deviceHandle).Name;
                return AddActive(deviceHandle, number => number == 1 ? sourceName + " - Copy" : sourceName + " - Copy " + number);
            }
        }

        /// <summary>
        /// Method responsible for rename the stored profile with the same id
        /// </summary>
        /// <param name="profile">profile with its new name</param>
        public bool Rename(Contract.Profile profile)
        {
            lock (storeLock)
            {
                Contract.Profile storedProfile = FindStoredProfile(profile.ProfileId, out _);
                if (storedProfile == null)
                {
                    return false;
                }
                storedProfile.Name = profile.Name;
                return true;
            }
        }

        /// <summary>
        /// Method responsible for delete a profile, when it was active the first remaining profile becomes active
        /// </summary>
        /// <param name="profile">profile to be deleted</param>
        public bool Delete(Contract.Profile profile)
        {
            lock (storeLock)
            {
                Contract.Profile storedProfile = FindStoredProfile(profile.ProfileId, out int deviceHandle);
                if (storedProfile == null)
                {
                    return false;
                }
                List<Contract.Profile> profiles = profilesByDeviceHandle[deviceHandle];
                profiles.Remove(storedProfile);
                if (activeProfileIdByDeviceHandle[deviceHandle] == profile.ProfileId)
                {
                    activeProfileIdByDeviceHandle[deviceHandle] = profiles.Count > 0 ? profiles[0].ProfileId : Guid.Empty;
                }
                return true;
            }
        }

        /// <summary>
        /// Method responsible for make a profile the active one of its device
        /// </summary>
        /// <param name="profile">profile to be activated</param>
        public bool Activate(Contract.Profile profile)
        {
            lock (storeLock)
            {
                if (FindStoredProfile(profile.ProfileId, out int deviceHandle) == null)
                {
                    return false;
                }
                activeProfileIdByDeviceHandle[deviceHandle] = profile.ProfileId;
                return true;
            }
        }

        /// <summary>
        /// Method responsible for return the device's active profile, or a profile without name when it has none
        /// </summary>
        /// <param name="handle">handle of the device</param>
        public Contract.Profile GetActiveProfileByDeviceHandle(int handle)
        {
            lock (storeLock)
            {
                Contract.Profile activeProfile = null;
                if (profilesByDeviceHandle.ContainsKey(handle))
                {
                    activeProfile = profilesByDeviceHandle[handle].FirstOrDefault(p => p.ProfileId == activeProfileIdByDeviceHandle[handle]);
                }
                return activeProfile == null ? new Contract.Profile() { Name = "" } : Copy(activeProfile);
            }
        }

        /// <summary>
        /// The store outlives the client, so nothing is closed
        /// </summary>
        public void Dispose()
        {
        }

        private static Contract.Profile AddActive(int deviceHandle, Func<int, string> nameOfNumber)
        {
            List<Contract.Profile> profiles = profilesByDeviceHandle[deviceHandle];
            int number = 1;
            while (profiles.Any(p => p.Name == nameOfNumber(number)))
            {
                number++;
            }
            Contract.Profile profile = new Contract.Profile() { ProfileId = Guid.NewGuid(), Name = nameOfNumber(number) };
            profiles.Add(profile);
            activeProfileIdByDeviceHandle[deviceHandle] = profile.ProfileId;
            return Copy(profile);
        }

        private static Contract.Profile FindStoredProfile(Guid profileId, out int deviceHandle)
        {
            foreach (KeyValuePair<int, List<Contract.Profile>> deviceProfiles in profilesByDeviceHandle)
            {
                deviceHandle = deviceProfiles.Key;
                Contract.Profile storedProfile = deviceProfiles.Value.FirstOrDefault(p => p.ProfileId == profileId);
                if (storedProfile != null)
                {
                    return storedProfile;
                }
            }
            deviceHandle = 0;
            return null;
        }

        private static Contract.Profile Copy(Contract.Profile profile)
        {
            return new Contract.Profile() { ProfileId = profile.ProfileId, Name = profile.Name };
        }
    }
}
