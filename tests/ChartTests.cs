/*
 * Tests the signal chart: how GraphDrawer.rysujWykres responds to its flags and to freed GDI
 * resources, the chart window's redraw and insertion into the drawing, and a cancelled insertion.
 * The bitmaps are compared as PNG bytes. Timed message pumping lets the window finish redrawing
 * before the test checks it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZWTraffic.LightsWindow;
using ZWTraffic_Base;

namespace ZWTraffic_Lights.Tests
{
	public class ChartTests : Drawing
	{
		/// <summary>
		/// Two identical groups whose phases add up to 20 + 3 + 31 + 1 = 55 s. This is the same
		/// cycle LightsTests expects from the routes.
		/// </summary>
		private static readonly List<Signal> Programme = new List<Signal>
		{
			new Signal { signalGreen = 20, signalYellow = 3, signalRed = 31, signalYR = 1 },
			new Signal { signalGreen = 20, signalYellow = 3, signalRed = 31, signalYR = 1 },
		};

		/// <summary>
		/// Every test passes all four flags. The fourth flag switches to black and white, as
		/// BlackAndWhiteLeavesNoColouredPixel shows.
		/// </summary>
		private Bitmap Chart(params bool[] flags) => GraphDrawer.rysujWykres(Programme, flags.ToList(), new List<int> { 7, 8 }, (4, 5), Texts);

		/// <summary>
		/// Encodes the image as PNG bytes, so xUnit can compare two charts by content, element by
		/// element, instead of by reference.
		/// </summary>
		private static byte[] Png(Image image)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
				return stream.ToArray();
			}
		}

		/// <summary>Handles the window messages for up to the given seconds, until done.</summary>
		private static void Pump(double seconds, Func<bool> done)
		{
			// With done returning false, as in the first window test, the loop runs for the full
			// time. Otherwise it stops as soon as done holds.
			for (DateTime end = DateTime.Now.AddSeconds(seconds); !done() && DateTime.Now < end;)
			{
				System.Windows.Forms.Application.DoEvents();
			}
		}

		[Fact]
		public void ChartWindowShowsRedrawsAndInsertsTheChart()
		{
			Lights lights = new Lights(Traces(), Texts);
			lights.Show();
			Find<Button>(lights, Texts.get("IDS_Lights_Form_Chart")).PerformClick();
			Wykres chart = System.Windows.Forms.Application.OpenForms.OfType<Wykres>().Single();
			PictureBox picture = Find<PictureBox>(chart, "pictureBox1");
			Pump(1, () => false);
			Image saved = picture.Image;
			Assert.Equal(new Size(690, 360), saved.Size);

			// Ticking the black-and-white box starts a redraw. The old image stays in the picture
			// box until the new one replaces it, so the test waits up to 10 s for the reference to
			// change.
			Find<CheckBox>(chart, "CB_czarnobiale").Checked = true;
			// The saved chart stays shown, and paintable, while the new one is drawn.
			Assert.Equal(690, picture.Image.Width);
			Pump(10, () => picture.Image != saved);
			Assert.NotSame(saved, picture.Image);

			// The typed point answers the insertion prompt. The image is then placed at (100, 50,
			// 0) with an X axis of 690, one drawing unit per pixel of the 690 × 360 chart.
			Type("100,50");
			Find<Button>(chart, "buttonDraw").PerformClick();
			RasterImage image = Assert.Single(Entities().OfType<RasterImage>());
			Assert.Equal(new Point3d(100, 50, 0), image.Orientation.Origin);
			Assert.Equal(690, image.Orientation.Xaxis.X);
			Assert.True(chart.Visible && lights.Visible);
			Image shown = picture.Image;
			chart.Close();
			// Closing the window disposes the shown image. GDI+ then throws ArgumentException when
			// Width is read.
			Assert.Throws<ArgumentException>(() => shown.Width);
			lights.Close();
		}

		[Fact]
		public void EachFlagChangesTheChart()
		{
			byte[] all = Png(Chart(true, true, true, false));

			for (int flag = 0; flag < 4; flag++)
			{
				bool[] flags = { true, true, true, false };
				flags[flag] = !flags[flag];
				Assert.NotEqual(all, Png(Chart(flags)));
			}
		}

		[Fact]
		public void BlackAndWhiteLeavesNoColouredPixel()
		{
			Bitmap colour = Chart(true, true, true, false), bw = Chart(true, true, true, true);

			// A pixel counts as coloured when its red, green and blue values differ. Index i is
			// read as column i % width and row i / width: with width 690, i = 691 is pixel (1, 1).
			bool Coloured(Bitmap b) => Enumerable.Range(0, b.Width * b.Height).Select(i => b.GetPixel(i % b.Width, i / b.Width)).Any(c => c.R != c.G || c.G != c.B);
			Assert.True(Coloured(colour));
			Assert.False(Coloured(bw));
		}

		[Fact]
		public void ChartStillDrawsAfterTheResourcesAreFreed()
		{
			byte[] before = Png(Chart(true, true, true, false));

			// The chart drawn after the shared resources are freed must match the earlier one byte
			// for byte, so drawing has to work without the freed objects.
			GDIResources.DisposeResources();

			Assert.Equal(before, Png(Chart(true, true, true, false)));
		}

		[Fact]
		public void CancelledInsertionPointInsertsNothing()
		{
			string png = Path.GetTempFileName();
			Chart(true, true, true, false).Save(png, System.Drawing.Imaging.ImageFormat.Png);
			Form chart = new Form(), lights = new Form();
			chart.Show();
			lights.Show();
			// Standard input is emptied, so the insertion point prompt gets no answer. The test
			// then expects no entity and both forms still shown.
			Console.SetIn(new StringReader(""));

			Library.GraphInserter.InsertImage(png, chart, lights);

			Assert.Empty(Entities());
			Assert.True(chart.Visible && lights.Visible);
			chart.Close();
			lights.Close();
		}
	}
}
