// Stand-in for Windows Management Instrumentation (System.Management). Mono's System.Management
// throws NotImplementedException for WMI queries, so off Windows this file is compiled in instead.
// It knows one class, Win32_NetworkAdapterConfiguration, read from NetworkInterface; Dispose frees nothing.
using System.Collections;
using System.ComponentModel;
using System.Net.NetworkInformation;

namespace System.Management
{
	/// <summary>
	/// Stand-in for a WMI class.
	/// </summary>
	public class ManagementClass : Component
	{
		private string szPath;

		/// <summary>
		/// Names the WMI class.
		/// </summary>
		public ManagementClass(string Path)
		{
			szPath = Path;
		}
		/// <summary>
		/// Gets one object for each network adapter, loopback left out.
		/// </summary>
		public ManagementObjectCollection GetInstances()
		{
			if (szPath != "Win32_NetworkAdapterConfiguration")
				throw new NotSupportedException("The WMI stand-in does not know the class " + szPath);

			ArrayList alObjects = new ArrayList();
			foreach (NetworkInterface oAdapter in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (oAdapter.NetworkInterfaceType == NetworkInterfaceType.Loopback)
					continue;
				Hashtable htProperties = new Hashtable();
				htProperties["IPEnabled"] = oAdapter.OperationalStatus == OperationalStatus.Up && oAdapter.GetIPProperties().UnicastAddresses.Count > 0;
				// WMI's form: upper-case hex pairs joined by colons
				htProperties["MacAddress"] = BitConverter.ToString(oAdapter.GetPhysicalAddress().GetAddressBytes()).Replace('-', ':');
				alObjects.Add(new ManagementObject(htProperties));
			}
			return new ManagementObjectCollection(alObjects);
		}
	}
	/// <summary>
	/// Stand-in for the objects a WMI query returns.
	/// </summary>
	public class ManagementObjectCollection : Component, IEnumerable
	{
		private ArrayList alObjects;

		internal ManagementObjectCollection(ArrayList Objects)
		{
			alObjects = Objects;
		}
		/// <summary>
		/// Enumerates the ManagementObjects.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return alObjects.GetEnumerator();
		}
	}
	/// <summary>
	/// Stand-in for one WMI object.
	/// </summary>
	public class ManagementObject : Component
	{
		private Hashtable htProperties;

		internal ManagementObject(Hashtable Properties)
		{
			htProperties = Properties;
		}
		/// <summary>
		/// Gets a property by its name.
		/// </summary>
		public object this[string PropertyName]
		{
			get { return htProperties[PropertyName]; }
		}
	}
}
