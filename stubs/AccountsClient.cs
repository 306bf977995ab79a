// Stand-in for the client of the sign-in service, which can't be had here: it hands out its one instance and does nothing more.
namespace Ixtelin.Synapse3.Common
{
    /// <summary>
    /// Client of the accounts service
    /// </summary>
    public class AccountsClient
    {
        private static readonly AccountsClient accountsClientInstance = new AccountsClient();

        public static AccountsClient Instance()
        {
            return accountsClientInstance;
        }
    }
}
