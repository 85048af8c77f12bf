using System.Collections.Generic;
using ZwSoft.ZwCAD.Geometry;

namespace ZWTraffic.LightsWindow
{
	/// <summary>
	/// Represents a traffic trace with X-data.
	/// </summary>
	public class Trace
	{
		public XData XD;
		public double strDoj;
		public double strEwak;

		/// <summary>
		/// Initializes a new instance of <see cref="Trace"/>.
		/// </summary>
		public Trace() { }

		/// <summary>
		/// Initializes a new instance of <see cref="Trace"/> with X-data.
		/// </summary>
		/// <param name="xD">The X-data to assign.</param>
		public Trace(XData xD)
		{
			this.XD = xD;
			this.CalculateStreams();
		}

		/// <summary>
		/// Calculates inbound and outbound stream lengths.
		/// </summary>
		public void CalculateStreams()
		{
			// Each step reads typPunktu[i + 1], so the last point only ends the segment before it.
			for (int i = 0; i + 1 < this.XD.punkt.Count; i++)
			{
				// Types 0 to 2 mark the approach part; a segment counts when it runs from type 0
				// or 1 into type 1 or 2.
				if ((this.XD.typPunktu[i] == 0 || this.XD.typPunktu[i] == 1) && (this.XD.typPunktu[i + 1] == 1 || this.XD.typPunktu[i + 1] == 2))
				{
					// Sums add onto current values, so calling this twice on one trace doubles
					// them.
					this.strDoj += this.XD.punkt[i].DistanceTo(this.XD.punkt[i + 1]);
				}
				else if ((this.XD.typPunktu[i] == 2 || this.XD.typPunktu[i] == 3) && (this.XD.typPunktu[i + 1] == 3 || this.XD.typPunktu[i + 1] == 4))
				{
					this.strEwak += this.XD.punkt[i].DistanceTo(this.XD.punkt[i + 1]);
				}
			}
		}
	}

	/// <summary>
	/// Represents traffic lights signal durations.
	/// </summary>
	public class Signal
	{
		public int signalGreen;
		public int signalYellow;
		public int signalRed;
		public int signalYR;
	}

	/// <summary>
	/// Represents point and type data for traffic lines.
	/// </summary>
	public class XData
	{
		public List<short> typPunktu;
		public List<Point3d> punkt;
		public string typ;
	}
}
