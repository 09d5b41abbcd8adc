/*
 * Data types saved as connection settings: scalar preferences with nullable flags, dictionaries of
 * login credentials and servers, and the credential and server records themselves.
 * LoginCredentials holds Id, CompanyCode, UserName and ServerId twice, as plain text and as
 * ciphertext. Its setters keep each pair in step: writing the plain value encrypts it, and writing
 * the encrypted value decrypts it. Both directions go through EncryptionFactory with a salt from
 * the field's own name constant and a key and IV shared by all instances.
 */
namespace Solridex.InScribe.Subsystems.ConnectionSettings.Entities
{
    using System;
    using System.Collections.Generic;

    using Solridex.Encryption;

    /// <summary>
    /// Null flags mean unset, and ConnectionSettingsSubsystem turns them into defaults. Credentials
    /// and Servers are keyed by the Id of the entry each holds.
    /// </summary>
    public class ConnectionSettings
    {
        public bool? DownloadDictationsOnLogin { get; set; }

        public bool? HideAvailableUpgrades { get; set; }

        public bool? IsTrainingMode { get; set; }

        public Dictionary<string, LoginCredentials> Credentials { get; set; }

        public Dictionary<string, Server> Servers { get; set; }

        public string LocalizedLanguage { get; set; }

        public string WorkstationName { get; set; }

        public string InstallationTrackingIdentifier { get; set; }

    }

    public class LoginCredentials
    {
        /// <summary>
        /// Each field passes its own constant to GetSalt, and a field's encrypt and decrypt calls
        /// use the same constant.
        /// </summary>
        private const string CredentialSettings_Id = "Id";
        private const string CredentialSettings_CompanyCode = "CompanyCode";
        private const string CredentialSettings_UserName = "UserName";
        private const string CredentialSettings_ServerId = "ServerId";

        // Placeholder key material; supply the real values from secure configuration.
        private static byte[] password = new byte[16];
        /// <summary>
        /// Both arrays are static, so every instance and both directions use the same key and IV.
        /// </summary>
        private static byte[] iv = new byte[16];

        private string _Id;
        private string _CompanyCode;
        private string _UserName;
        private DateTimeOffset? _LastLogin;
        private string _ServerId;
        private string _EncryptedId;
        private string _EncryptedCompanyCode;
        private string _EncryptedUserName;
        private string _EncryptedServerId;

        /// <summary>
        /// Any exception is swallowed and null returned, so setting an encrypted value that cannot
        /// be decrypted clears the plain field instead of throwing.
        /// </summary>
        private static string DecryptString(string encryptedString, string key)
        {
            try
            {
                return EncryptionFactory.Decrypt(encryptedString, EncryptionFactory.GetSalt(key), password, iv);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Also returns null on any failure, which leaves the encrypted field null while the plain
        /// field keeps its value.
        /// </summary>
        private static string EncryptString(string unencryptedString, string key)
        {
            try
            {
                return EncryptionFactory.Encrypt(unencryptedString, EncryptionFactory.GetSalt(key), password, iv);
            }
            catch
            {
                return null;
            }
        }

        public string Id
        {
            get { return _Id; }
            set
            {
                // Goes through the EncryptedId property rather than its field, and that setter
                // decrypts the fresh ciphertext back into _Id. The assignment after the if then
                // sets _Id to the given value in every case.
                if (value != null)
                {
                    EncryptedId = EncryptString(value, CredentialSettings_Id);
                }
                else
                {
                    EncryptedId = null;
                }
                _Id = value;
            }
        }

        public string CompanyCode
        {
            get { return _CompanyCode; }
            set
            {
                // The plain setter pattern shared by CompanyCode, UserName and ServerId: encrypt
                // into the encrypted backing field, or clear it for null, then store the plain
                // value.
                if (value != null)
                {
                    _EncryptedCompanyCode = EncryptString(value, CredentialSettings_CompanyCode);
                }
                else
                {
                    _EncryptedCompanyCode = null;
                }
                _CompanyCode = value;
            }
        }

        public string UserName
        {
            get { return _UserName; }
            set
            {
                if (value != null)
                {
                    _EncryptedUserName = EncryptString(value, CredentialSettings_UserName);
                }
                else
                {
                    _EncryptedUserName = null;
                }
                _UserName = value;
            }
        }

        public DateTimeOffset? LastLogin
        {
            get { return _LastLogin; }
            // LastLogin has no encrypted twin and is stored as given.
            set { _LastLogin = value; }
        }

        public string ServerId
        {
            get { return _ServerId; }
            set
            {
                if (value != null)
                {
                    _EncryptedServerId = EncryptString(value, CredentialSettings_ServerId);
                }
                else
                {
                    _EncryptedServerId = null;
                }
                _ServerId = value;
            }
        }

        public string EncryptedId
        {
            get { return _EncryptedId; }
            set
            {
                // The encrypted setter pattern shared by all four fields: decrypt into the plain
                // field, or clear it for null, then keep the ciphertext as given, even when
                // decryption fails and yields null.
                if (value != null)
                {
                    _Id = DecryptString(value, CredentialSettings_Id);
                }
                else
                {
                    _Id = null;
                }
                _EncryptedId = value;
            }
        }

        public string EncryptedCompanyCode
        {
            get { return _EncryptedCompanyCode; }
            set
            {
                if (value != null)
                {
                    _CompanyCode = DecryptString(value, CredentialSettings_CompanyCode);
                }
                else
                {
                    _CompanyCode = null;
                }
                _EncryptedCompanyCode = value;
            }
        }

        public string EncryptedUserName
        {
            get { return _EncryptedUserName; }
            set
            {
                if (value != null)
                {
                    _UserName = DecryptString(value, CredentialSettings_UserName);
                }
                else
                {
                    _UserName = null;
                }
                _EncryptedUserName = value;
            }
        }

        public string EncryptedServerId
        {
            get { return _EncryptedServerId; }
            set
            {
                if (value != null)
                {
                    _ServerId = DecryptString(value, CredentialSettings_ServerId);
                }
                else
                {
                    _ServerId = null;
                }
                _EncryptedServerId = value;
            }
        }
    }

    /// <summary>
    /// Id is the key in ConnectionSettings.Servers; for the default endpoint added by GetServers,
    /// it is the endpoint's Uri string.
    /// </summary>
    public class Server
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public Uri Address { get; set; }

        public DateTimeOffset? LastConnection { get; set; }

    }
}
