using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Library;
using ZWTraffic.LightsWindow;

namespace ZWTraffic_Base
{
	/// <summary>
	/// Builds the grids of the Lights dialog and fills its signal programme.
	/// </summary>
	public static class FormCreator
	{
		private const double DefaultVelocity = 30; // km/h
		private const double DefaultVehicleLength = 10; // m
		private const int DefaultGreen = 20, DefaultYellow = 3, DefaultRedYellow = 1; // s

		/// <summary>
		/// Column 0 holds the row names, then one column per trace. Rows: 0 approach length, 1 exit length, 2 speed,
		/// 3 approach time, 4 exit time, 5 intergreen, 6 vehicle length; rows 3 to 5 are worked out from the others.
		/// </summary>
		public static DataGridView CreateGroupsDataGridView(List<Trace> traces, ITextProvider texts)
		{
			DataGridView grid = NewGrid();
			grid.DefaultCellStyle.Format = "0.##";
			grid.Columns.Add("Name", texts.get("IDS_Lights_Grid_Group"));
			grid.Columns[0].ReadOnly = true;
			foreach (string row in new[] { "ApproachLen", "EvacLen", "Velocity", "ApproachTime", "EvacTime", "Intergreen", "VehicleLen" })
			{
				grid.Rows.Add(texts.get("IDS_Lights_Grid_" + row));
			}
			grid.Rows[3].ReadOnly = grid.Rows[4].ReadOnly = grid.Rows[5].ReadOnly = true;
			for (int i = 1; i <= traces.Count; i++)
			{
				grid.Columns.Add("G" + i, "G" + i);
				grid[i, 0].Value = traces[i - 1].strDoj;
				grid[i, 1].Value = traces[i - 1].strEwak;
				grid[i, 2].Value = DefaultVelocity;
				grid[i, 6].Value = DefaultVehicleLength;
				LightsDataCalculator.CzasStrumienia(grid[i, 3], DefaultVelocity, traces[i - 1].strDoj, texts);
				LightsDataCalculator.CzasStrumienia(grid[i, 4], DefaultVelocity, traces[i - 1].strEwak + DefaultVehicleLength, texts);
			}
			for (int i = 1; i <= traces.Count; i++)
			{
				grid[i, 5].Value = LightsDataCalculator.CzasMiedzyzielony(grid[i, 4], DefaultYellow, Convert.ToInt32(grid[i % traces.Count + 1, 3].Value));
			}
			return grid;
		}

		/// <summary>
		/// One row per group (row i belongs to group column i + 1); columns: group, green, yellow, red, red-yellow.
		/// </summary>
		public static DataGridView CreateSignalsDataGridView(int groups, ITextProvider texts)
		{
			DataGridView grid = NewGrid();
			foreach (string column in new[] { "Group", "Green", "Yellow", "Red", "RedYellow" })
			{
				grid.Columns.Add(column, texts.get("IDS_Lights_Grid_" + column));
			}
			grid.Columns[0].ReadOnly = grid.Columns[3].ReadOnly = true;
			for (int i = 1; i <= groups; i++)
			{
				grid.Rows.Add("G" + i);
			}
			return grid;
		}

		/// <summary>
		/// The programme: each group keeps the green, yellow and red-yellow it holds, else takes the defaults; red fills
		/// the rest of the cycle, which is the sum of the greens and the intergreens. Throws when an intergreen is not a number.
		/// </summary>
		public static void FillGridSignals(DataGridView signals, DataGridView groups)
		{
			int cycle = 0;
			foreach (DataGridViewRow row in signals.Rows)
			{
				row.Cells[1].Value = NumberOr(row.Cells[1].Value, DefaultGreen);
				row.Cells[2].Value = NumberOr(row.Cells[2].Value, DefaultYellow);
				row.Cells[4].Value = NumberOr(row.Cells[4].Value, DefaultRedYellow);
				cycle += (int)row.Cells[1].Value + int.Parse(groups[row.Index + 1, 5].Value.ToString());
			}
			foreach (DataGridViewRow row in signals.Rows)
			{
				row.Cells[3].Value = cycle - (int)row.Cells[1].Value - (int)row.Cells[2].Value - (int)row.Cells[4].Value;
			}
		}

		private static int NumberOr(object value, int fallback)
		{
			return int.TryParse(Convert.ToString(value), out int number) ? number : fallback;
		}

		private static DataGridView NewGrid()
		{
			return new DataGridView
			{
				AllowUserToAddRows = false,
				AllowUserToDeleteRows = false,
				AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
			};
		}
	}
}
