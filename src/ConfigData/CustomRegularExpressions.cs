using System.Text.RegularExpressions;

namespace SatelliteServerConfigV4.ConfigData
{
	/// <summary>
	/// Contains the regular expressions that check the values a user gives.
	/// </summary>
	public class CustomRegularExpressions
	{
		/// <summary>
		/// Checks that the given text is an http or https URL.
		/// </summary>
		/// <param name="URL">Text to check.</param>
		/// <returns>true for a valid URL.</returns>
		public static bool IsValidURL(string URL)
		{
			return URL != null && Regex.IsMatch(URL, @"^https?://[\w-]+(\.[\w-]+)*(:\d{1,5})?(/[^\s?#]*)?(\?[^\s#]*)?$", RegexOptions.IgnoreCase);
		}
	}
}
