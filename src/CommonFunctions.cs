using System;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Collections;
using SatelliteServerConfigV4.ConfigData;

namespace SatelliteServerConfigV4
{
	/// <summary>
	/// Containes the base cloass file which used a function which is use different places.
	/// </summary>
	public class CommonFunctions
	{
		private string ConfigAppName = "OPTIONS"; //this is the app name used to store this setting

		private string ScriptFileName = Application.StartupPath + @"\WrenchEPC6.sql";   

		private string ConfigurationFileName = Application.StartupPath + @"\EPCSysConfig.XML";
		private string LicenseFileName = Application.StartupPath + @"\WrenchLicenseEPC.LIC";
		private string UpgradeManagerFileName = Application.StartupPath + @"\UpgradeManager.exe";

		private const string UpdateScriptFileName = "UpdateScript.SQL";
		private const string UploadFileList = "UploadFileList.TXT";
		/// <summary>
		/// Containes the method which is used to test the given Aux. path is correct one or not.
		/// </summary>
		/// <param name="SatelliteServerURL">URL of Auxiliary Server.</param>
		/// <param name="ProxyURL">Proxy URL of Auxiliary Server.</param>
		/// <param name="ProxyUserName">User name of Auxiliary Server.</param>
		/// <param name="ProxyPassword">Pwd of Auxiliary Server.</param>
		/// <returns>information about file path.</returns>
		public bool IsValidAuxiliaryPath(string SatelliteServerURL, string ProxyURL, string ProxyUserName, string ProxyPassword)
		{
			string szErrorMsg = "";
			string[] szaDriveList = new string[1];

			try
			{
				//Aux Path should be a valid URL
				if (!CustomRegularExpressions.IsValidURL(SatelliteServerURL))
					return false;

				//Now create the proxy object to the Aux Server Path
				SatelliteServerConfigV4.SatelliteServer.WrenchServer oSatelliteServer = new SatelliteServerConfigV4.SatelliteServer.WrenchServer();
				oSatelliteServer.Url = SatelliteServerURL;
				// The proxy must be set before the GetDrives call below, because that call is the
				// actual connection test.
				SetProxyForAuxiliaryServer(ref oSatelliteServer, ProxyURL, ProxyUserName, ProxyPassword);

				//Check the Aux Server connection parameters
				if(oSatelliteServer.GetDrives(CreateToken(), ref szaDriveList, ref szErrorMsg)<0)
					return false;

				// A non-negative return code alone is not enough; the server must also report at
				// least one drive for the path to count as valid.
				if(szaDriveList == null || szaDriveList.Length == 0)
					return false;

				return true;

			}
			catch
			{
				// Any exception, such as a missing license while building the token, a failed
				// decryption or a network error, is reported as an invalid path rather than
				// thrown.
				return false;
			}
		}
		/// <summary>
		/// Containes the method which are used to Auxiliary Server using Proxy.
		/// </summary>
		/// <param name="oSatelliteServer">object Auxiliary Server.</param>
		/// <param name="ProxyURL">Auxiliary Server proxy URL.</param>
		/// <param name="ProxyUserName">Auxiliary Server proxy user name.</param>
		/// <param name="ProxyPassword">Proxy Password.</param>
		public void SetProxyForAuxiliaryServer(ref SatelliteServerConfigV4.SatelliteServer.WrenchServer oSatelliteServer, string ProxyURL, string ProxyUserName, string ProxyPassword)
		{
			if(oSatelliteServer == null)
				throw new Exception("Given Auxiliary server is not valid");

			// A null ProxyURL throws here. A blank or whitespace-only URL leaves the server's
			// current Proxy setting unchanged.
			if(ProxyURL.Trim() != string.Empty)
			{
				NetworkCredential ProxyCredentials = new NetworkCredential(ProxyUserName, ProxyPassword);
				// The true argument makes local addresses bypass this proxy.
				WebProxy oNewProxy = new WebProxy(ProxyURL, true);
				oNewProxy.Credentials = ProxyCredentials;

				oSatelliteServer.Proxy = oNewProxy;
			}
		}
		/// <summary>
		/// Containes the method which are used to get proxy details from configuration file.
		/// </summary>
		/// <param name="ProxyURL">Auxiliary Server proxy URL.</param>
		/// <param name="ProxyUserName">Auxiliary Server proxy user name.</param>
		/// <param name="ProxyPassword">Auxiliary Server proxy password.</param>
		public void GetProxyDetailsFromConfigFile(ref string ProxyURL, ref  string ProxyUserName, ref  string ProxyPassword)
		{
			string szMsg = string.Empty;
			string szEncryptedProxyURL = string.Empty;
			string szEncryptedProxyUserName = string.Empty;
			string szEncryptedProxyPassword = string.Empty;

			// Outputs are cleared first, so any field that is missing or fails to decrypt comes
			// back empty instead of keeping the caller's value. Each field is read independently.
			ProxyURL = string.Empty;
			ProxyUserName = string.Empty;
			ProxyPassword = string.Empty;

			// Only a return of 1 from both the read and the decrypt is accepted, and any NUL
			// characters in the decrypted text are then dropped.
			if (Tools.ReadConfigData(ConfigAppName, ConfigFileFields.ProxyURL, ref szEncryptedProxyURL, ConfigurationFileName, ref szMsg) == 1)
				if (Cryptography.Decrypt_String(szEncryptedProxyURL, ref ProxyURL, ref szMsg) == 1)
					ProxyURL = ProxyURL.Replace("\0", "");

			if (Tools.ReadConfigData(ConfigAppName, ConfigFileFields.ProxyUserName, ref szEncryptedProxyUserName, ConfigurationFileName, ref szMsg) == 1)
				if (Cryptography.Decrypt_String(szEncryptedProxyUserName, ref ProxyUserName, ref szMsg) == 1)
					ProxyUserName = ProxyUserName.Replace("\0", "");

			if (Tools.ReadConfigData(ConfigAppName, ConfigFileFields.ProxyPassword, ref szEncryptedProxyPassword, ConfigurationFileName, ref szMsg) == 1)
				if (Cryptography.Decrypt_String(szEncryptedProxyPassword, ref ProxyPassword, ref szMsg) == 1)
					ProxyPassword = ProxyPassword.Replace("\0", "");

		}
		/// <summary>
		/// Creates the token.
		/// </summary>
		/// <returns></returns>
		public string CreateToken()
		{
			string szEncryptMsg = string.Empty;
			string szMsg = string.Empty;
			// This throws when the license file is missing or unreadable, so no token can be made
			// before the server license is configured.
			string szMACID = GetMainServerMACID();
			string szUserName = "Admin";
			string szCurrentDateTime = DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss:ff");
			// This value comes from the same clock as the timestamp, but from a separate read. For
			// example, 14:03:07.25 gives "14030725".
			string szRandomNo = DateTime.UtcNow.ToString("HHmmssff");
			string szEncryptedToken = string.Empty;

			// The token has four pipe-separated fields: user name, MACID, UTC timestamp and
			// number.
			szMsg = szUserName + "|" + szMACID + "|" + szCurrentDateTime + "|"  + szRandomNo;

			// Encrypt_String signals success with 1; any other value aborts with its message.
			if (Cryptography.Encrypt_String(szMsg, ref szEncryptedToken, ref szEncryptMsg) != 1)
				throw new Exception("Unable to create token " + "\r\n" + szEncryptMsg);

			return szEncryptedToken;
		}
		/// <summary>
		/// Gets the mainserver MACID.
		/// </summary>
		/// <returns></returns>
		public string GetMainServerMACID()
		{
			string szErrorMsg = string.Empty;
			//Check the Configuration file for details on License file
			if(System.IO.File.Exists(LicenseFileName) == false)
				throw new Exception("You need to configure the server license first to configure an auxiliary server");

			//Check the status of the server license file
			Enumerators.LicenseData LicenseInfo = new Enumerators.LicenseData(0, 0, 0, string.Empty, Enumerators.LicenseMode.Trial, string.Empty, Enumerators.ServerType.Both, DateTime.Now);
			// A return below 1 is treated as failure, and its message is thrown to the caller.
			if(LicenseInterpreter.GetLicenseData(ref LicenseInfo, LicenseFileName, ref szErrorMsg)<1)
				throw new Exception(szErrorMsg);

			return LicenseInfo.MACID;
		}
		/// <summary>
		/// Gets the MACIDs.
		/// </summary>
		/// <returns></returns>
		public ArrayList GetMACIDs()
		{
			ArrayList alMacIds = new ArrayList();
			// Disposed here, so the WMI handles don't stay open until finalization
			using (System.Management.ManagementClass oMc = new System.Management.ManagementClass("Win32_NetworkAdapterConfiguration"))
			using (System.Management.ManagementObjectCollection moc = oMc.GetInstances())
			{
				foreach (System.Management.ManagementObject mo in moc)
				{
					using (mo)
					{
						// Only adapters with IP enabled contribute a MAC address.
						if ((bool)mo["IPEnabled"] == true)
						{
							alMacIds.Add(mo["MacAddress"].ToString());
						}
					}
				}
			}

			// An empty list is treated as an error, so callers always get at least one entry.
			if(alMacIds.Count == 0)
				throw new Exception("Failed to retrive server code of this machine");

			return alMacIds;
		}
		/// <summary>
		/// Containes the static method which are used to Config file fidels. 
		/// </summary>
		public static class ConfigFileFields
		{
			public const string FileTransportMode = "File Transport Mode";
			public const string NativeDBConnectString = "Native DB Connect String";

			public const string FrequencyOfScheduler = "Frequency of Scheduler";
			public const string TimeOutNormalUser = "Time out Normal User";
			public const string TimeOutVIPUser = "Time out VIP User";

			public const string AuxiliaryServerURL = "Auxiliary Server URL";
			/// <summary>
			/// These strings are the key names passed to Tools.ReadConfigData, so renaming one
			/// stops existing configuration files from matching.
			/// </summary>
			public const string ProxyURL = "Proxy URL";
			public const string ProxyUserName = "Proxy User Name";
			public const string ProxyPassword = "Proxy Password";

			public const string Admin_DatabaseType = "Admin Database Type";
			public const string Admin_DatabaseLoginName = "Admin_DatabaseLoginName";
			public const string Admin_DatabasePassword = "Admin_DatabasePassword";
			public const string Admin_DataSource = "Admin_DataSource";
			public const string Admin_OLEDBProviderName = "Admin_OLEDBProviderName";

			public const string User_DatabaseType = "User Database Type";
			public const string User_DatabaseLoginName = "User_DatabaseLoginName";
			public const string User_DatabasePassword = "User_DatabasePassword";
			public const string User_DataSource = "User_DataSource";
			public const string User_InitialCatalog = "User_InitialCatalog";
			public const string User_OLEDBProviderName = "User_OLEDBProviderName";

			public const string Status_CreateDB = "Create DB Status";
			public const string Status_CreateConfig = "Create Config Status";
			public const string Status_SMTPSettings = "SMTP Setting Status";
			public const string Status_VaultSettings = "Vault Setting Status";
			public const string Status_Licensing = "Licensing Status";
		}
		/// <summary>
		/// Containes the databasetype enum lets Auxiliary Server work with sql server.
		/// </summary>
		public enum DB_Type
		{
			SQLServer = 0,
			Oracle
		}
		/// <summary>
		/// Containes the configurationWriteMode enum lets Auxiliary Server write according to enum constaint.
		/// </summary>
		public enum ConfigurationWriteMode
		{
			All = 0,
			CreateDB,
			CreateConfig,
			SMTPSettings,
			VaultSettings,
			Licensing
		}
	}

}
