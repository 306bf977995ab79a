/*
 * Checks that MouseModel.SelectedProfile activates a profile only when IsCallFromUI is true and
 * IsCallFromRemoveProfile is false. Handle 101 keeps these profiles apart from other devices in
 * the in-memory profile store, which every client in the process shares.
 */
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;
using Xunit;

namespace Ixtelin.Synapse3.LilithViewModel.Tests
{
    public class MouseModelTests
    {
        [Fact]
        public void OnlyTheUsersPickBecomesTheActiveProfile()
        {
            Contract.Device device = new Contract.Device() { Handle = 101 };
            using (ProfileControllerClient profileControllerClient = new ProfileControllerClient())
            {
                MouseProfile picked = new MouseProfile() { DeviceProfile = profileControllerClient.Add(device) };
                // Each Add makes the new profile active, so active, not picked, is the active
                // profile from here on.
                Contract.Profile active = profileControllerClient.Add(device);
                MouseModel mouse = new MouseModel();

                mouse.IsCallFromUI = false;
                // IsCallFromUI is false, so the setter skips Activate and the active profile stays
                // the same.
                mouse.SelectedProfile = picked;
                Assert.Equal(active.ProfileId, profileControllerClient.GetActiveProfileByDeviceHandle(device.Handle).ProfileId);

                mouse.IsCallFromUI = true;
                mouse.IsCallFromRemoveProfile = true;
                mouse.SelectedProfile = picked;
                Assert.Equal(active.ProfileId, profileControllerClient.GetActiveProfileByDeviceHandle(device.Handle).ProfileId);

                mouse.IsCallFromRemoveProfile = false;
                // Both flags now allow it, so the setter calls Activate and picked becomes the
                // active profile.
                mouse.SelectedProfile = picked;
                Assert.Equal(picked.DeviceProfile.ProfileId, profileControllerClient.GetActiveProfileByDeviceHandle(device.Handle).ProfileId);
            }
        }
    }
}
