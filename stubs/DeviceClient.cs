// Stand-in for the Synapse service's device client, which can't be had here: nothing is called on it but Dispose.
using System;

namespace Ixtelin.Synapse3.Common
{
    /// <summary>
    /// Client of the device service
    /// </summary>
    public class DeviceClient : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
