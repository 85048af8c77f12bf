// Stand-in for the maker's licence server, which can't be had here: it refuses every command.
using ZwSoft.ZwCAD.Runtime;

namespace Licensing
{
	public static class LicenseServer
	{
		/// <summary>Asks whether the named command is licensed on this machine: never.</summary>
		public static ErrorStatus Check(string command) => ErrorStatus.NotAuthorized;
	}
}
