using System.Collections.Generic;
using System.Drawing;

namespace ZWTraffic_Base
{
	/// <summary>
	/// The pens, brushes and font that the charts share, made when first needed.
	/// </summary>
	public static class GDIResources
	{
		private static readonly Dictionary<Color, SolidBrush> brushes = new Dictionary<Color, SolidBrush>();
		private static Pen pen;
		private static Font font;

		public static Pen Pen => pen ?? (pen = new Pen(Color.Black));

		public static Font Font => font ?? (font = new Font(FontFamily.GenericSansSerif, 8f));

		public static Brush Brush(Color color)
		{
			lock (brushes)
			{
				if (!brushes.TryGetValue(color, out SolidBrush brush))
				{
					brushes.Add(color, brush = new SolidBrush(color));
				}
				return brush;
			}
		}

		/// <summary>
		/// Frees them all; the next chart makes them anew.
		/// </summary>
		public static void DisposeResources()
		{
			pen?.Dispose();
			font?.Dispose();
			pen = null;
			font = null;
			lock (brushes)
			{
				foreach (SolidBrush brush in brushes.Values)
				{
					brush.Dispose();
				}
				brushes.Clear();
			}
		}
	}
}
