using System;
using System.Globalization;
using System.IO;

namespace SatelliteServerConfigV4.ConfigData
{
	/// <summary>
	/// Contains the interpreter of the server license file.
	/// </summary>
	public class LicenseInterpreter
	{
		/// <summary>
		/// Reads and decrypts the license file into its eight '|' separated fields.
		/// </summary>
		/// <returns>1 on success, 0 or -1 on failure with ErrorMsg set.</returns>
		public static int GetLicenseData(ref Enumerators.LicenseData LicenseInfo, string LicenseFileName, ref string ErrorMsg)
		{
			string szLicenseText = string.Empty;
			try
			{
				if (Cryptography.Decrypt_String(File.ReadAllText(LicenseFileName).Trim(), ref szLicenseText, ref ErrorMsg) != 1)
					return -1;

				string[] szaFields = szLicenseText.Replace("\0", "").Split('|');
				if (szaFields.Length != 8)
				{
					ErrorMsg = "The license file is not valid";
					return 0;
				}

				LicenseInfo = new Enumerators.LicenseData(int.Parse(szaFields[0]), int.Parse(szaFields[1]), int.Parse(szaFields[2]), szaFields[3],
					(Enumerators.LicenseMode)Enum.Parse(typeof(Enumerators.LicenseMode), szaFields[4]), szaFields[5],
					(Enumerators.ServerType)Enum.Parse(typeof(Enumerators.ServerType), szaFields[6]), DateTime.Parse(szaFields[7], CultureInfo.InvariantCulture));
				return 1;
			}
			catch (Exception ex)
			{
				ErrorMsg = "Unable to read the license file\r\n" + ex.Message;
				return -1;
			}
		}
	}
}
