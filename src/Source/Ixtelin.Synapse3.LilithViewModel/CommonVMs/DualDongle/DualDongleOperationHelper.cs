using Ixtelin.Synapse3.Common;
using System;

namespace Ixtelin.Synapse3.CommonVMs.DualDongle
{
    /// <summary>
    /// Runs the dual dongle operations through the dual dongle service
    /// </summary>
    public class DualDongleOperationHelper : IDisposable
    {
        private readonly DualDongleClient dualDongleClient;

        public DualDongleOperationHelper(DualDongleClient dualDongleClient)
        {
            this.dualDongleClient = dualDongleClient;
        }

        public void Dispose()
        {
            // Closes the client handed in at construction. From then on the helper owns that
            // client.
            dualDongleClient.Dispose();
        }
    }
}
