using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using Library;
using ZWTraffic.LightsWindow;

namespace ZWTraffic_Base
{
	/// <summary>
	/// Draws the signal timing chart of the programme.
	/// </summary>
	public static class GraphDrawer
	{
		private const int Width = 690, Height = 360, Left = 40, Right = 20, Top = 20, Bottom = 45;

		/// <summary>
		/// One cycle, one row per group. Each group's green starts one intergreen (intergreens[i], from group i to the next)
		/// after the previous group's green ends. Flags: green signal, green period, intergreen time, black-and-white.
		/// </summary>
		public static Bitmap rysujWykres(List<Signal> signals, List<bool> flags, List<int> intergreens, (int, int) evacs, ITextProvider texts)
		{
			bool bw = flags[3];
			Signal first = signals[0];
			int cycle = first.signalGreen + first.signalYellow + first.signalRed + first.signalYR;
			float scale = (float)(Width - Left - Right) / cycle;
			float rowHeight = (float)(Height - Top - Bottom) / signals.Count;
			Brush black = GDIResources.Brush(Color.Black);
			Bitmap bitmap = new Bitmap(Width, Height);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				// Greyscale smoothing, so that text adds no coloured fringes.
				g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

				float axis = Height - Bottom;
				g.DrawLine(GDIResources.Pen, Left, axis, Left + cycle * scale, axis);
				for (int t = 0; t <= cycle; t += cycle > 60 ? 10 : 5)
				{
					g.DrawLine(GDIResources.Pen, Left + t * scale, axis, Left + t * scale, axis + 4);
					g.DrawString(t.ToString(), GDIResources.Font, black, Left + t * scale - 6, axis + 6);
				}
				g.DrawString(texts.get("IDS_Lights_Chart_Time"), GDIResources.Font, black, Width - Right - 30, axis + 22);

				int start = 0;
				for (int i = 0; i < signals.Count; i++)
				{
					Signal s = signals[i];
					float y = Top + i * rowHeight + rowHeight / 4, h = rowHeight / 3;
					g.DrawString("G" + (i + 1), GDIResources.Font, black, 5, y + h / 2 - 6);
					if (flags[0])
					{
						Bar(g, GDIResources.Brush(bw ? Color.Black : Color.Green), start, s.signalGreen, cycle, scale, y, h);
					}
					Bar(g, GDIResources.Brush(bw ? Color.Silver : Color.Gold), start + s.signalGreen, s.signalYellow, cycle, scale, y, h);
					Bar(g, GDIResources.Brush(bw ? Color.Gainsboro : Color.Red), start + s.signalGreen + s.signalYellow, s.signalRed, cycle, scale, y, h);
					Bar(g, GDIResources.Brush(bw ? Color.Gray : Color.Orange), start + cycle - s.signalYR, s.signalYR, cycle, scale, y, h);
					g.DrawRectangle(GDIResources.Pen, Left, y, cycle * scale, h);
					if (flags[1])
					{
						SpanLabel(g, start, s.signalGreen, cycle, scale, y - 14);
					}

					int end = start + s.signalGreen;
					if (flags[2])
					{
						// The intergreen runs from this green's end to the next green's start; the clearing time ends it.
						int evac = i == 0 ? evacs.Item1 : i == 1 ? evacs.Item2 : 0;
						Bar(g, black, end, intergreens[i], cycle, scale, y + h + 6, 2);
						Bar(g, GDIResources.Brush(Color.DimGray), end + intergreens[i] - evac, evac, cycle, scale, y + h + 4, 6);
						SpanLabel(g, end, intergreens[i], cycle, scale, y + h + 10);
					}
					start = (end + intergreens[i]) % cycle;
				}
			}
			return bitmap;
		}

		/// <summary>
		/// Writes the length of the span in seconds over its middle, wrapping round the end of the cycle.
		/// </summary>
		private static void SpanLabel(Graphics g, int from, int length, int cycle, float scale, float y)
		{
			g.DrawString(length + " s", GDIResources.Font, GDIResources.Brush(Color.Black), Left + ((from + length / 2f) % cycle) * scale - 8, y);
		}

		/// <summary>
		/// Fills the seconds from <paramref name="from"/> for <paramref name="length"/>, wrapping round the end of the cycle.
		/// </summary>
		private static void Bar(Graphics g, Brush brush, int from, int length, int cycle, float scale, float y, float h)
		{
			from %= cycle;
			int before = System.Math.Min(length, cycle - from);
			g.FillRectangle(brush, Left + from * scale, y, before * scale, h);
			if (length > before)
			{
				g.FillRectangle(brush, Left, y, (length - before) * scale, h);
			}
		}
	}
}
