using System.Web.Services;
using System.Web.Services.Protocols;

namespace SatelliteServerConfigV4.SatelliteServer
{
	/// <summary>
	/// Client proxy of the auxiliary server's web service; the caller sets Url.
	/// </summary>
	[WebServiceBinding(Name = "WrenchServerSoap", Namespace = "http://tempuri.org/")]
	public class WrenchServer : SoapHttpClientProtocol
	{
		/// <summary>
		/// Lists the drives of the auxiliary server.
		/// </summary>
		/// <returns>Status of the call; below 0 on failure.</returns>
		[SoapDocumentMethod("http://tempuri.org/GetDrives")]
		public int GetDrives(string Token, ref string[] DriveList, ref string ErrorMsg)
		{
			object[] oaResults = Invoke("GetDrives", new object[] { Token, DriveList, ErrorMsg });
			DriveList = (string[])oaResults[1];
			ErrorMsg = (string)oaResults[2];
			return (int)oaResults[0];
		}
	}
}
