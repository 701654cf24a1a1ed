/*
 * Holds a storage access token and the server addresses for an account as five string properties,
 * all null until set.
 */
using System;

namespace Landatro.CSuite.Core.Entities
{
    public class AccountSettings
    {
        public String AzureSASToken { get; set; }

        public String VoiceServerIP { get; set; }

        public String ChatServerUrl { get; set; }

        public String TenantUrl { get; set; }

        public String RegistrationUrl { get; set; }
    }
}
