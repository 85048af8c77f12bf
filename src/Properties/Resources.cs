using System.Drawing;

namespace ZWTraffic_Lights.Properties
{
	/// <summary>
	/// The plug-in's embedded resources.
	/// </summary>
	internal static class Resources
	{
		/// <summary>
		/// The window icon; the art is missing, so Logo.ico is a blank placeholder.
		/// </summary>
		internal static Icon Logo => new Icon(typeof(Resources).Assembly.GetManifestResourceStream("ZWTraffic_Lights.Properties.Logo.ico"));
	}
}
