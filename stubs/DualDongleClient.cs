// Stand-in for the Synapse service's dual dongle client, which can't be had here: nothing is called on it but Dispose.
using System;

namespace Ixtelin.Synapse3.Common
{
    /// <summary>
    /// Client of the dual dongle service
    /// </summary>
    public class DualDongleClient : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
