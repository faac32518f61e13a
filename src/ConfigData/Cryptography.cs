using System;
using System.Security.Cryptography;
using System.Text;

namespace SatelliteServerConfigV4.ConfigData
{
	/// <summary>
	/// Contains the cipher of the configuration file, the token and the license file.
	/// </summary>
	public class Cryptography
	{
		private static readonly byte[] Key = Encoding.ASCII.GetBytes("Sat3llite$erverC0nfigV4-Key-2x16");
		private static readonly byte[] IV = Encoding.ASCII.GetBytes("AuxServerInitV4!");

		/// <summary>
		/// Encrypts the given text to Base64 cipher text.
		/// </summary>
		/// <returns>1 on success, -1 on failure with ErrorMsg set.</returns>
		public static int Encrypt_String(string PlainText, ref string CipherText, ref string ErrorMsg)
		{
			try
			{
				CipherText = Convert.ToBase64String(Transform(Encoding.UTF8.GetBytes(PlainText), true));
				return 1;
			}
			catch (Exception ex)
			{
				ErrorMsg = "Unable to encrypt the text\r\n" + ex.Message;
				return -1;
			}
		}
		/// <summary>
		/// Decrypts the given Base64 cipher text; the result can end in NULs of the padding.
		/// </summary>
		/// <returns>1 on success, -1 on failure with ErrorMsg set.</returns>
		public static int Decrypt_String(string CipherText, ref string PlainText, ref string ErrorMsg)
		{
			try
			{
				PlainText = Encoding.UTF8.GetString(Transform(Convert.FromBase64String(CipherText), false));
				return 1;
			}
			catch (Exception ex)
			{
				ErrorMsg = "Unable to decrypt the text\r\n" + ex.Message;
				return -1;
			}
		}

		private static byte[] Transform(byte[] Input, bool Encrypt)
		{
			using (Aes oAes = Aes.Create())
			{
				oAes.Padding = PaddingMode.Zeros;
				using (ICryptoTransform oTransform = Encrypt ? oAes.CreateEncryptor(Key, IV) : oAes.CreateDecryptor(Key, IV))
					return oTransform.TransformFinalBlock(Input, 0, Input.Length);
			}
		}
	}
}
