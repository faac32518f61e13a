using System;
using System.Xml;

namespace SatelliteServerConfigV4.ConfigData
{
	/// <summary>
	/// Contains the tools that read the XML configuration file.
	/// </summary>
	public class Tools
	{
		/// <summary>
		/// Reads the value of one key from one section of the configuration file.
		/// </summary>
		/// <returns>1 on success, 0 when the key is not there, -1 when the file can't be read; ErrorMsg tells why.</returns>
		public static int ReadConfigData(string AppName, string KeyName, ref string KeyValue, string FileName, ref string ErrorMsg)
		{
			try
			{
				XmlDocument oDocument = new XmlDocument();
				oDocument.Load(FileName);
				// Key names hold spaces, so section and key are found by their Name attribute
				XmlElement oKey = oDocument.SelectSingleNode("/Configuration/Section[@Name='" + AppName + "']/Key[@Name='" + KeyName + "']") as XmlElement;
				if (oKey == null)
				{
					ErrorMsg = "Key " + KeyName + " is not in section " + AppName + " of " + FileName;
					return 0;
				}

				KeyValue = oKey.GetAttribute("Value");
				return 1;
			}
			catch (Exception ex)
			{
				ErrorMsg = "Unable to read the configuration file " + FileName + "\r\n" + ex.Message;
				return -1;
			}
		}
	}
}
