/*
 * Command-line front end that picks one CommonFunctions call by the first argument, fills that
 * call's parameters from the later arguments and prints what it returns. Missing arguments become
 * empty strings through Arg, so a short command line still reaches the call. Any exception the
 * call throws is caught, and only its message is printed.
 */
using System;
using System.Net;
using SatelliteServerConfigV4;

namespace Example
{
	/// <summary>
	/// Runs one job of CommonFunctions a command and prints its result.
	/// </summary>
	public class Program
	{
		/// <summary>
		/// Runs the command given in the arguments.
		/// </summary>
		public static void Main(string[] args)
		{
			CommonFunctions oCommonFunctions = new CommonFunctions();
			try
			{
				// With no arguments the empty string matches no case, so the usage text is
				// printed.
				switch (args.Length > 0 ? args[0] : "")
				{
					case "check":
						Console.WriteLine(oCommonFunctions.IsValidAuxiliaryPath(Arg(args, 1), Arg(args, 2), Arg(args, 3), Arg(args, 4)));
						break;
					case "setproxy":
						SatelliteServerConfigV4.SatelliteServer.WrenchServer oSatelliteServer = new SatelliteServerConfigV4.SatelliteServer.WrenchServer();
						oCommonFunctions.SetProxyForAuxiliaryServer(ref oSatelliteServer, Arg(args, 1), Arg(args, 2), Arg(args, 3));
						// Proxy is an IWebProxy, so the as cast gives null both when no proxy was
						// set and when the proxy is of another kind.
						WebProxy oProxy = oSatelliteServer.Proxy as WebProxy;
						if (oProxy == null)
							Console.WriteLine("No proxy is set");
						else
							Console.WriteLine(oProxy.Address + " " + ((NetworkCredential)oProxy.Credentials).UserName + " BypassProxyOnLocal=" + oProxy.BypassProxyOnLocal);
						break;
					case "proxy":
						string szProxyURL = "", szProxyUserName = "", szProxyPassword = "";
						oCommonFunctions.GetProxyDetailsFromConfigFile(ref szProxyURL, ref szProxyUserName, ref szProxyPassword);
						Console.WriteLine(szProxyURL + "\n" + szProxyUserName + "\n" + szProxyPassword);
						break;
					case "token":
						Console.WriteLine(oCommonFunctions.CreateToken());
						break;
					case "macid":
						Console.WriteLine(oCommonFunctions.GetMainServerMACID());
						break;
					case "macids":
						foreach (string szMACID in oCommonFunctions.GetMACIDs())
							Console.WriteLine(szMACID);
						break;
					default:
						Console.WriteLine("Usage: Example check URL [PROXYURL USER PASSWORD] | setproxy PROXYURL USER PASSWORD | proxy | token | macid | macids");
						break;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}

		private static string Arg(string[] Args, int Index)
		{
			return Args.Length > Index ? Args[Index] : "";
		}
	}
}
