/*
 * Sets up the base legacy finder to look for devices under the SCILA prefix, optionally on one
 * network interface given by its id.
 */
using System.Net.NetworkInformation;
using SeltaNia.DeviceFinder.Legacy;


namespace SeltaNia.Scila.Finder.Legacy
{
	public class ScilaLegacyFinder : LegacyFinder
	{
		#region Constructors

		public ScilaLegacyFinder()
		{
			Prefix = "SCILA";
		}

		public ScilaLegacyFinder(string nicId) : base(nicId)
		{
			Prefix = "SCILA";
		}

		#endregion Constructors
	}
}
