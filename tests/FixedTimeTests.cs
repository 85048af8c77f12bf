/*
 * Tests the fixed-time signal group dialog. Groups are made by picking routes, and routes that
 * cross a group member or objects that are not routes are refused. A group's routes can be edited
 * through keywords. Typed points and keywords are queued before each action, and the messages
 * shown are collected.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZWLibrary;
using ZWTraffic.LightsWindow.FixedTime;

namespace ZWTraffic_Lights.Tests
{
	public class FixedTimeTests : Drawing
	{
		/// <summary>
		/// Route tuples give x, y and a point type. The first and third routes run in parallel at y
		/// = 0 and y = 5. The second route crosses the first at (10, 0), but not the third.
		/// </summary>
		public FixedTimeTests()
		{
			Route((0, 0, 0), (20, 0, 4));
			Route((10, -10, 0), (10, 2, 4)); // crosses the first
			Route((0, 5, 0), (20, 5, 4));
		}

		private static DataGridView Groups(Form dialog) => Find<DataGridView>(dialog, "DGV_Groups");

		private static string[] Rows(Form dialog) => Groups(dialog).Rows.Cast<DataGridViewRow>().Select(r => r.HeaderCell.Value + ":" + r.Cells[0].Value).ToArray();

		private static void Select(Form dialog, int row)
		{
			Groups(dialog).ClearSelection();
			Groups(dialog).Rows[row].Selected = true;
		}

		[Fact]
		public void CommandOpensTheConfiguratorThatAddsAndRemovesGroups()
		{
			// Picks 5,0 and 15,5 (routes one and three) into G1. Dalej starts G2, where 10,-5
			// picks route two. Rows reads each row as header:count, giving G1:2 and G2:1. Removing
			// with no row selected gives the first message. Removing row 0 asks for confirmation
			// and leaves G2.
			Type("5,0", "15,5", "Dalej", "10,-5", "");
			string[] added = null, left = null;

			var messages = Driving(FixedTimeProgram_cmd.FixedTimeProgram, dialog =>
			{
				Find<Button>(dialog, "B_AddGroup").PerformClick();
				Find<Button>(dialog, "B_AddGroup").PerformClick();
				added = Rows(dialog);
				Groups(dialog).ClearSelection();
				Find<Button>(dialog, "B_RemoveGroup").PerformClick();
				Select(dialog, 0);
				Find<Button>(dialog, "B_RemoveGroup").PerformClick();
				left = Rows(dialog);
				Find<Button>(dialog, "B_Close").PerformClick();
			});

			Assert.Equal(new[] { "G1:2", "G2:1" }, added);
			Assert.Equal(new[] { "G2:1" }, left);
			Assert.Equal(2, messages.Count);
			Assert.StartsWith("Nie wybrano grupy", messages[0]);
			Assert.StartsWith("Czy na pewno", messages[1]);
		}

		[Fact]
		public void CrossingRouteOrUntaggedObjectIsRefusedFromAGroup()
		{
			using (Transaction tr = Doc.Database.TransactionManager.StartTransaction())
			{
				ZWDrawer.Add(new Circle { Center = new Point3d(30, 30, 0), Radius = 1 }, tr);
			}
			// After route one, 10,-5 picks the crossing route and is refused. 31,30 lies on the
			// circle's edge (centre 30,30, radius 1), which is refused because it is not a route.
			// G1 keeps one route.
			Type("5,0", "10,-5", "31,30", "");
			SignalGroupConfiguration_dlg dialog = new SignalGroupConfiguration_dlg();
			dialog.Show();

			var messages = Driving(Find<Button>(dialog, "B_AddGroup").PerformClick);

			Assert.Equal(new[] { "G1:1" }, Rows(dialog));
			Assert.Equal(2, messages.Count);
			Assert.Contains("koliduje", messages[0]);
			Assert.Contains("nie jest trasą", messages[1]);
			dialog.Close();
		}

		[Fact]
		public void EditStreamsAddsAndRemovesRoutesOfTheSelectedGroup()
		{
			// The first two entries make G1 from route one. The first edit uses Dodaj to add route
			// three (G1:2). The second edit uses usuń to remove route one, leaving route three,
			// the third drawn entity.
			Type("5,0", "", "Dodaj", "15,5", "", "usuń", "5,0", "");
			SignalGroupConfiguration_dlg dialog = new SignalGroupConfiguration_dlg();
			dialog.Show();
			Find<Button>(dialog, "B_AddGroup").PerformClick();
			Select(dialog, 0);

			Assert.Empty(Driving(Find<Button>(dialog, "B_EditStreams").PerformClick));
			Assert.Equal(new[] { "G1:2" }, Rows(dialog));

			Assert.Empty(Driving(Find<Button>(dialog, "B_EditStreams").PerformClick));
			Assert.Equal(new[] { "G1:1" }, Rows(dialog));
			Assert.Equal(Entities()[2].Id, ((StreamGroup)Groups(dialog).Rows[0].Tag).entities.Single().Id);
			dialog.Close();
		}
	}
}
