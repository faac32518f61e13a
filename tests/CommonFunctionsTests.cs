/*
 * xUnit tests that drive CommonFunctions through files in Application.StartupPath: they write a
 * configuration or license file, call the methods, then restore or delete that file in a finally
 * block. Encrypt builds cipher text with the same Cryptography routine that reads it back, and
 * WriteConfig writes the three proxy keys of section OPTIONS. The tests need the shipped
 * configuration file to be there and no license file to be present when they start.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SatelliteServerConfigV4.ConfigData;
using SatelliteServerConfigV4.SatelliteServer;
using Xunit;

namespace SatelliteServerConfigV4.Tests
{
	/// <summary>
	/// Tests the jobs of CommonFunctions; one class, so the tests that write files beside the program run one at a time.
	/// </summary>
	public class CommonFunctionsTests
	{
		private static readonly string ConfigFileName = Path.Combine(Application.StartupPath, "EPCSysConfig.XML");
		private static readonly string LicenseFileName = Path.Combine(Application.StartupPath, "WrenchLicenseEPC.LIC");
		private const string NoLicenseMsg = "You need to configure the server license first to configure an auxiliary server";

		[Fact]
		public void ProxyDetailsAreDecryptedFromConfigFile()
		{
			CommonFunctions oCommonFunctions = new CommonFunctions();
			string szURL = "old", szUserName = "old", szPassword = "old";
			// The shipped file is read before anything is written so the finally block can put it
			// back; if it is missing the test fails here with nothing changed.
			string szShipped = File.ReadAllText(ConfigFileName);
			try
			{
				WriteConfig(Encrypt("http://proxy:8080"), Encrypt("jdoe"), Encrypt("s3cret"));
				oCommonFunctions.GetProxyDetailsFromConfigFile(ref szURL, ref szUserName, ref szPassword);
				Assert.Equal(new[] { "http://proxy:8080", "jdoe", "s3cret" }, new[] { szURL, szUserName, szPassword });

				// A value that is not Base64 empties only its own field; the other two still
				// decrypt.
				WriteConfig(Encrypt("http://proxy:8080"), "not base64!", Encrypt("s3cret"));
				oCommonFunctions.GetProxyDetailsFromConfigFile(ref szURL, ref szUserName, ref szPassword);
				Assert.Equal(new[] { "http://proxy:8080", "", "s3cret" }, new[] { szURL, szUserName, szPassword });

				// With the file gone all three come back empty instead of keeping the values from
				// the previous call, so every ref argument is overwritten.
				File.Delete(ConfigFileName);
				oCommonFunctions.GetProxyDetailsFromConfigFile(ref szURL, ref szUserName, ref szPassword);
				Assert.Equal(new[] { "", "", "" }, new[] { szURL, szUserName, szPassword });
			}
			finally
			{
				File.WriteAllText(ConfigFileName, szShipped);
			}
		}

		[Fact]
		public void TokenAndMainServerMACIDRefuseWithoutLicense()
		{
			CommonFunctions oCommonFunctions = new CommonFunctions();
			// Assert.Throws matches the exact type Exception, so a subclass thrown with this
			// message would fail the test.
			Assert.Equal(NoLicenseMsg, Assert.Throws<Exception>(() => oCommonFunctions.CreateToken()).Message);
			Assert.Equal(NoLicenseMsg, Assert.Throws<Exception>(() => oCommonFunctions.GetMainServerMACID()).Message);

			try
			{
				// Not Base64, then decrypted text with too few fields, then a field that does not parse
				foreach (string szLicenseText in new[] { "not a licence", Encrypt("10|2|1|Customer"), Encrypt("ten|2|1|Customer|Full|02:FC:00:00:00:01|Both|2030/01/01") })
				{
					File.WriteAllText(LicenseFileName, szLicenseText);
					string szMsg = string.Empty;
					Enumerators.LicenseData LicenseInfo = new Enumerators.LicenseData();
					// Each bad file is first read through LicenseInterpreter to get its error
					// text: a Base64 failure or an unparsable "ten" gives -1, four fields give 0.
					// Both calls under test must then throw with that same text.
					Assert.True(LicenseInterpreter.GetLicenseData(ref LicenseInfo, LicenseFileName, ref szMsg) < 1);
					Assert.Equal(szMsg, Assert.Throws<Exception>(() => oCommonFunctions.CreateToken()).Message);
					Assert.Equal(szMsg, Assert.Throws<Exception>(() => oCommonFunctions.GetMainServerMACID()).Message);
				}
			}
			finally
			{
				// Deleting the license keeps the no-license state that the other tests rely on.
				File.Delete(LicenseFileName);
			}
		}

		[Fact]
		public void AuxiliaryPathIsCheckedAndItsProxySet()
		{
			CommonFunctions oCommonFunctions = new CommonFunctions();
			Assert.True(CustomRegularExpressions.IsValidURL("https://aux-server.example:8443/WrenchServer.asmx?wsdl"));
			Assert.False(CustomRegularExpressions.IsValidURL("ftp://aux-server.example/"));
			Assert.False(oCommonFunctions.IsValidAuxiliaryPath("not a url", "", "", ""));
			// No license, so no token: the server is never asked
			Assert.False(oCommonFunctions.IsValidAuxiliaryPath("http://localhost/WrenchServer.asmx", "", "", ""));

			WrenchServer oSatelliteServer = new WrenchServer();
			oCommonFunctions.SetProxyForAuxiliaryServer(ref oSatelliteServer, "http://proxy:8080", "jdoe", "s3cret");
			WebProxy oProxy = Assert.IsType<WebProxy>(oSatelliteServer.Proxy);
			Assert.Equal(new Uri("http://proxy:8080"), oProxy.Address);
			// Requests to local addresses are expected to skip the proxy.
			Assert.True(oProxy.BypassProxyOnLocal);
			NetworkCredential oCredentials = (NetworkCredential)oProxy.Credentials;
			Assert.Equal("jdoe", oCredentials.UserName);
			Assert.Equal("s3cret", oCredentials.Password);

			// A blank proxy URL must leave the earlier proxy object in place, not replace it.
			oCommonFunctions.SetProxyForAuxiliaryServer(ref oSatelliteServer, " ", "", "");
			Assert.Same(oProxy, oSatelliteServer.Proxy);

			oSatelliteServer = null;
			// A null service reference must surface as a plain Exception.
			Assert.Throws<Exception>(() => oCommonFunctions.SetProxyForAuxiliaryServer(ref oSatelliteServer, "http://proxy:8080", "", ""));
		}

		[Fact]
		public void MACIDsOfThisMachineAreListed()
		{
			System.Collections.ArrayList alMacIds = new CommonFunctions().GetMACIDs();
			Assert.NotEmpty(alMacIds);
			foreach (string szMacId in alMacIds)
				Assert.Matches(new Regex("^([0-9A-F]{2}:){5}[0-9A-F]{2}$"), szMacId);
		}

		private static string Encrypt(string PlainText)
		{
			string szCipherText = string.Empty, szMsg = string.Empty;
			// A result other than 1 fails the test at once, so broken cipher text never reaches
			// the code under test.
			Assert.Equal(1, Cryptography.Encrypt_String(PlainText, ref szCipherText, ref szMsg));
			return szCipherText;
		}

		private static void WriteConfig(string ProxyURL, string ProxyUserName, string ProxyPassword)
		{
			// Values go into attributes unescaped; Base64 text and these test strings hold no
			// quote, ampersand or angle bracket, so the XML stays well formed.
			File.WriteAllText(ConfigFileName, "<Configuration><Section Name=\"OPTIONS\"><Key Name=\"Proxy URL\" Value=\"" + ProxyURL
				+ "\" /><Key Name=\"Proxy User Name\" Value=\"" + ProxyUserName + "\" /><Key Name=\"Proxy Password\" Value=\"" + ProxyPassword + "\" /></Section></Configuration>");
		}
	}
}
