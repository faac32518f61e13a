using System;

namespace SatelliteServerConfigV4.ConfigData
{
	/// <summary>
	/// Contains the enums and the data of the server license.
	/// </summary>
	public class Enumerators
	{
		/// <summary>
		/// Mode of a license.
		/// </summary>
		public enum LicenseMode
		{
			Trial = 0,
			Full
		}
		/// <summary>
		/// Kind of server a license is for.
		/// </summary>
		public enum ServerType
		{
			MainServer = 0,
			AuxiliaryServer,
			Both
		}
		/// <summary>
		/// Contains the details held in a server license file.
		/// </summary>
		public struct LicenseData
		{
			/// <summary>Number of normal users.</summary>
			public int NoOfUsers;
			/// <summary>Number of VIP users.</summary>
			public int NoOfVIPUsers;
			/// <summary>Number of auxiliary servers.</summary>
			public int NoOfAuxiliaryServers;
			/// <summary>Name of the customer.</summary>
			public string CustomerName;
			/// <summary>Mode of the license.</summary>
			public LicenseMode Mode;
			/// <summary>MAC ID of the main server.</summary>
			public string MACID;
			/// <summary>Kind of server the license is for.</summary>
			public ServerType Server;
			/// <summary>Date the license expires.</summary>
			public DateTime ExpiryDate;

			/// <summary>
			/// Creates the license data from its fields, in the order of the license file.
			/// </summary>
			public LicenseData(int NoOfUsers, int NoOfVIPUsers, int NoOfAuxiliaryServers, string CustomerName, LicenseMode Mode, string MACID, ServerType Server, DateTime ExpiryDate)
			{
				this.NoOfUsers = NoOfUsers;
				this.NoOfVIPUsers = NoOfVIPUsers;
				this.NoOfAuxiliaryServers = NoOfAuxiliaryServers;
				this.CustomerName = CustomerName;
				this.Mode = Mode;
				this.MACID = MACID;
				this.Server = Server;
				this.ExpiryDate = ExpiryDate;
			}
		}
	}
}
