/*
 * Tests the route tools: the licence check on the command, drawing stop lines from typed points,
 * the route settings dialog, finding and marking conflict points, the marker symbols, and the
 * extended data a route carries. Points and keywords are typed ahead of each call, and the
 * resulting entities are read back.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZWTraffic.LightsWindow;
using ZWTraffic.LightsWindow.Traces;
using ZWTraffic.LightsWindow.Utilities;

namespace ZWTraffic_Lights.Tests
{
	public class TracesTests : Drawing
	{
		[Fact]
		public void LicensedCommandStopsAtTheLicenceCheck()
		{
			Type("0,0", "10,0");

			// Without a licence, the command only shows the expired text and draws nothing.
			var shown = Driving(() => new Traces_cmd().StopLine());

			Assert.Equal(new[] { Texts.get("IDS_LicenseExpired") }, shown);
			Assert.Empty(Entities());
		}

		[Fact]
		public void StopLineIsDrawnFromTypedPoints()
		{
			// The width is set on the type, so it applies to the next line drawn and to later
			// calls as well.
			TracesSettings.LineWidth = 0.5;
			Type("0,0", "10,0");

			TraceDrawer.StopLine(Texts);

			Polyline line = Assert.IsType<Polyline>(Assert.Single(Entities()));
			Assert.Equal(new[] { new Point3d(0, 0, 0), new Point3d(10, 0, 0) }, Enumerable.Range(0, line.NumberOfVertices).Select(line.GetPoint3dAt));
			Assert.Equal(0.5, line.ConstantWidth);
			Assert.Equal(System.Drawing.Color.FromArgb(201, 52, 227), line.Color.ColorValue);
			Assert.Equal("ZWTraffic_Sygnalizacja_Trasy", LayerOf(line));
			Assert.Equal("StopLine", XDataOf(line).typ);
		}

		[Fact]
		public void SettingsKeywordOpensTheDialogWhoseConfirmKeepsTheValues()
		{
			Type("ust");

			Driving(() => TraceDrawer.StopLine(Texts), dialog =>
			{
				Find<NumericUpDown>(dialog, "num_LineWidth").Value = 2.5m;
				Find<NumericUpDown>(dialog, "num_SymbolsSize").Value = 4m;
				Find<Button>(dialog, "B_Confirm").PerformClick();
			});

			Assert.Equal(2.5, TracesSettings.LineWidth);
			Assert.Equal(4, TracesSettings.SymbolsSize);
			Assert.Empty(Entities());
		}

		[Fact]
		public void SettingsCancelKeepsTheOldValues()
		{
			Driving(() => new TracesSettings_dlg(Texts).ShowDialog(), dialog =>
			{
				Find<NumericUpDown>(dialog, "num_LineWidth").Value = 2.5m;
				Find<Button>(dialog, "B_Close").PerformClick();
			});

			// Closing the dialog without confirming keeps the width at 1.
			Assert.Equal(1, TracesSettings.LineWidth);
		}

		[Fact]
		public void ConflictPointsAreFoundAndMarked()
		{
			Route((0, 0, 0), (20, 0, 2), (20, 10, 4));
			Route((10, -10, 0), (10, 10, 4));
			// A stop line across route one at x = 5, drawn before the routes are picked.
			Type("5,-3", "5,3");
			TraceDrawer.StopLine(Texts);
			// Picks route one, route two, then the stop line, and the empty entry ends the
			// selection. The routes cross at (10, 0), marked Kolizja_pojpoj. The stop line meets
			// route one at (5, 0), marked Kolizja_ewak. Route two at x = 10 never reaches the stop
			// line.
			Type("15,0", "10,5", "5,-3", "");

			var points = IntersectionPoints.Get(Texts);

			Assert.Equal(2, points.Count);
			Assert.Contains((new Point3d(10, 0, 0), "Kolizja_pojpoj"), points);
			Assert.Contains((new Point3d(5, 0, 0), "Kolizja_ewak"), points);
		}

		[Fact]
		public void EachMarkerDrawsItsSymbol()
		{
			using (Transaction tr = Doc.Database.TransactionManager.StartTransaction())
			{
				TraceDrawer.InsertSymbol("Kolizja_doj", new Point3d(0, 0, 0), tr);
				TraceDrawer.InsertSymbol("Kolizja_ewak", new Point3d(10, 0, 0), tr);
				TraceDrawer.InsertSymbol("Kolizja_pojpoj", new Point3d(20, 0, 0), tr);
				tr.Commit();
			}

			var drawn = Entities();
			// Kolizja_doj and Kolizja_ewak each draw a circle and then a solid hatch whose single
			// loop is that circle. Kolizja_pojpoj draws a circle and a 12-vertex polyline of width
			// 0.1.
			Assert.Equal(new[] { typeof(Circle), typeof(Hatch), typeof(Circle), typeof(Hatch), typeof(Circle), typeof(Polyline) }, drawn.Select(e => e.GetType()));
			// Rounding to nine places removes floating-point noise. The radii are 1, 0.6 and 1, in
			// drawing order.
			Assert.Equal(new[] { 1, 0.6, 1 }, drawn.OfType<Circle>().Select(c => System.Math.Round(c.Radius, 9)));
			Assert.All(drawn.OfType<Hatch>(), h => Assert.Equal("SOLID", h.PatternName));
			Assert.Equal(drawn[0].Id, ((Hatch)drawn[1]).Loops.Single().Single());
			Assert.Equal(drawn[2].Id, ((Hatch)drawn[3]).Loops.Single().Single());
			Polyline cross = (Polyline)drawn[5];
			Assert.Equal(12, cross.NumberOfVertices);
			Assert.Equal(0.1, cross.ConstantWidth);
			Assert.All(drawn, e => Assert.Equal("ZWTraffic_Sygnalizacja_Trasy", LayerOf(e)));
		}

		[Fact]
		public void RouteXDataReadsBackAndMeasuresApproachAndExit()
		{
			// The third tuple value is the point type, so every vertex lies at z = 0. The approach
			// runs from the start to the type-2 point (50, 0): 30 + 20 = 50. The exit runs from
			// there to the end: 20 + 10 = 30.
			Polyline route = Route((0, 0, 0), (30, 0, 1), (50, 0, 2), (50, 20, 3), (50, 30, 4));

			XData data = XDataOf(route);
			Trace trace = new Trace(data);

			Assert.Equal("TrafficLine", data.typ);
			Assert.Equal(new short[] { 0, 1, 2, 3, 4 }, data.typPunktu);
			Assert.Equal(new Point3d(50, 20, 0), data.punkt[3]);
			Assert.Equal(50, trace.strDoj);
			Assert.Equal(30, trace.strEwak);
			// A route whose last point ends the approach has no exit.
			Assert.Equal(0, new Trace(XDataOf(Route((0, 40, 0), (20, 40, 2)))).strEwak);
		}
	}
}
