/*
 * Holds plain data: a ServerKey with client details, date strings, counts, integer feature codes
 * and ClientUser entries, and a ClientKey that carries only a server path. Each constructor sets
 * every property to an empty string, zero, false or an empty list, so new instances hold no nulls.
 */
using System.Collections.Generic;

namespace ExcelToTally
{
    public class ServerKey
    {
        public string ClientID { get; set; }
        public string ClientName { get; set; }
        /// <summary>
        /// Dates stay as strings, and nothing here parses them or relates them to BalanceDays.
        /// </summary>
        public string StartDate { get; set; }
        public string ExpiryDate { get; set; }
        public int BalanceDays { get; set; }
        public int MultiUserCount { get; set; }
        public List<int> Features { get; set; }
        public List<ClientUser> ClientUsers { get; set; }

        public ServerKey()
        {
            ClientID = string.Empty;
            ClientName = string.Empty;
            StartDate = string.Empty;
            ExpiryDate = string.Empty;
            BalanceDays = 0;
            MultiUserCount = 0;
            // Lists start empty, so callers can add items without creating the list first.
            Features = new List<int>();
            ClientUsers = new List<ClientUser>();
        }
    }

    public class ClientUser
    {
        public string ClientPCName { get; set; }
        public string RawKey { get; set; }
        public bool IsActive { get; set; }
        public bool IsRegistered { get; set; }

        public ClientUser()
        {
            ClientPCName = string.Empty;
            RawKey = string.Empty;
            IsActive = false;
            IsRegistered = false;
        }
    }

    public class ClientKey
    {
        public string ServerPath { get; set; }

        public ClientKey()
        {
            ServerPath = string.Empty;
        }
    }
}
