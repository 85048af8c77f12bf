/*
 * Tests the lights window: the group times computed from the routes, the signal programme worked
 * out from them, and how edited or invalid cells become messages that spread to the dependent
 * cells.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZWTraffic.LightsWindow;
using ZWTraffic_Base;

namespace ZWTraffic_Lights.Tests
{
	public class LightsTests : Drawing
	{
		/// <summary>
		/// Group grid rows, in order: approach length, exit length, speed, approach time, exit
		/// time, intergreen, vehicle length. Column 1 is G1 and column 2 is G2.
		/// </summary>
		protected static object[] Column(DataGridView grid, int column) => Enumerable.Range(0, grid.RowCount).Select(r => grid[column, r].Value).ToArray();

		/// <summary>
		/// Columns 1 to 4 of a signal row are green, yellow, red and red-yellow, in the order of
		/// the Signal fields.
		/// </summary>
		protected static int[] Row(DataGridView grid, int row) => Enumerable.Range(1, 4).Select(c => System.Convert.ToInt32(grid[c, row].Value)).ToArray();

		[Fact]
		public void LightsShowsTheRoutesAndAProgramme()
		{
			Lights lights = new Lights(Traces(), Texts);

			// At 30 km/h: 50 m in 6 s, 20 m + 10 m vehicle in 4 s, intergreen 4 s + 3 s yellow; 40 m in 5 s, 40 m in 5 s.
			Assert.Equal(new object[] { 50.0, 20.0, 30.0, 6.0, 4.0, 7, 10.0 }, Column(lights.GroupsGridView, 1));
			// Times round up to whole seconds. At 30 km/h (8.33 m/s), 30 m takes 3.6 s and shows
			// 4. 40 m takes 4.8 s and shows 5.
			Assert.Equal(new object[] { 40.0, 30.0, 30.0, 5.0, 5.0, 8, 10.0 }, Column(lights.GroupsGridView, 2));
			// Cycle 20 + 20 + 7 + 8 = 55 s.
			Assert.Equal(new[] { 20, 3, 31, 1 }, Row(lights.SignalsGridView, 0));
			// Red fills the rest of the cycle: 55 − 20 − 3 − 1 = 31.
			Assert.Equal(new[] { 20, 3, 31, 1 }, Row(lights.SignalsGridView, 1));
		}

		[Fact]
		public void ProgramRefillsRedsAfterAGreenChanges()
		{
			Lights lights = new Lights(Traces(), Texts);
			lights.Show();
			lights.SignalsGridView[1, 0].Value = "30";
			lights.SignalsGridView[2, 1].Value = "4";

			Find<Button>(lights, Texts.get("IDS_Lights_Form_Program")).PerformClick();

			// Cycle 30 + 20 + 7 + 9 = 66 s; G2's intergreen follows G2's yellow of 4 s.
			Assert.Equal(9, lights.GroupsGridView[2, 5].Value);
			Assert.Equal(new[] { 30, 3, 32, 1 }, Row(lights.SignalsGridView, 0));
			// Reds become 66 − 30 − 3 − 1 = 32 for G1 and 66 − 20 − 4 − 1 = 41 for G2.
			Assert.Equal(new[] { 20, 4, 41, 1 }, Row(lights.SignalsGridView, 1));
			lights.Close();
		}

		[Fact]
		public void EditedSpeedRecomputesTheTimes()
		{
			Lights lights = new Lights(Traces(), Texts);

			lights.GroupsGridView[2, 2].Value = "60";
			// At 60 km/h (16.67 m/s), both 40 m spans take 2.4 s, so they show 3, and the
			// intergreen is 3 + 3 = 6.
			Assert.Equal(new object[] { 3.0, 3.0, 6 }, Column(lights.GroupsGridView, 2).Skip(3).Take(3));

			lights.GroupsGridView[1, 2].Value = "0";
			Assert.Equal(new object[] { Texts.get("IDS_Lights_Form_InvalidVelocity"), Texts.get("IDS_Lights_Form_InvalidVelocity"), Texts.get("IDS_Lights_Form_InvalidData") }, Column(lights.GroupsGridView, 1).Skip(3).Take(3));
			// A zero speed in G1 also spoils G2's intergreen, which shows the estimate error text
			// instead of a number.
			Assert.Equal(Texts.get("IDS_Estimate_error"), lights.GroupsGridView[2, 5].Value);

			// With no intergreen to draw, the chart button says so and opens no chart.
			lights.Show();
			Assert.NotEmpty(Driving(Find<Button>(lights, Texts.get("IDS_Lights_Form_Chart")).PerformClick));
			Assert.Empty(Application.OpenForms.OfType<Wykres>());
			lights.Close();
		}

		[Fact]
		public void BadLengthBecomesTheMessage()
		{
			Lights lights = new Lights(Traces(), Texts);

			lights.GroupsGridView[1, 0].Value = "-5";
			// An invalid entry replaces the cell with a message. The time computed from that cell
			// shows the invalid-data text.
			Assert.Equal(Texts.get("IDS_Lights_Form_NonNegativeValue"), lights.GroupsGridView[1, 0].Value);
			Assert.Equal(Texts.get("IDS_Lights_Form_InvalidData"), lights.GroupsGridView[1, 3].Value);

			lights.GroupsGridView[2, 1].Value = "abc";
			Assert.Equal(Texts.get("IDS_Lights_Form_NonNegativeNumber"), lights.GroupsGridView[2, 1].Value);
			Assert.Equal(Texts.get("IDS_Lights_Form_InvalidData"), lights.GroupsGridView[2, 4].Value);
		}

		[Fact]
		public void ProgrammeNeedsNumericIntergreens()
		{
			DataGridView groups = FormCreator.CreateGroupsDataGridView(Traces(), Texts);
			DataGridView signals = FormCreator.CreateSignalsDataGridView(2, Texts);
			groups[2, 5].Value = Texts.get("IDS_Lights_Form_InvalidData");

			// Only the exception is checked: the programme cannot be filled while an intergreen
			// cell holds text.
			Assert.ThrowsAny<System.Exception>(() => FormCreator.FillGridSignals(signals, groups));
		}

		[Fact]
		public void MiedzyzielIsFlooredAtZero()
		{
			// Both cases fit a + b − c: 3 + 8 − 5 = 6, and 3 + 2 − 9 = −4, which is raised to 0.
			Assert.Equal(6, LightsDataCalculator.Miedzyziel(3, 8, 5));
			Assert.Equal(0, LightsDataCalculator.Miedzyziel(3, 2, 9));
		}
	}
}
