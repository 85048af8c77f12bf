using Library;
using Licensing;
using ZwSoft.ZwCAD.Runtime;

namespace ZWTraffic.LightsWindow
{
	/// <summary>
	/// Base of the licensed commands: holds the interface texts and checks the licence of the command that cmdname() names.
	/// </summary>
	public abstract class ZWTraffic_Lights_cmd
	{
		protected ITextProvider texts;

		protected ZWTraffic_Lights_cmd(ITextProvider texts)
		{
			this.texts = texts;
		}

		public abstract string cmdname();

		/// <summary>
		/// The licence check: anything but OK means the command may not run.
		/// </summary>
		public ErrorStatus Init()
		{
			return LicenseServer.Check(cmdname());
		}
	}
}
