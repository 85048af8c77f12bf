using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZWLibrary;
using ZWTraffic.LightsWindow;
using ZWTraffic.LightsWindow.Traces;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZWTraffic_Lights.Tests
{
	/// <summary>
	/// Each test starts on a new, empty drawing with the default settings; answers to prompts are typed with Type.
	/// </summary>
	public abstract class Drawing
	{
		protected readonly Document Doc = Application.DocumentManager.MdiActiveDocument = new Document();
		protected readonly VTexts Texts = new VTexts();

		protected Drawing()
		{
			TracesSettings.LineWidth = 1;
			TracesSettings.SymbolsSize = 2;
			TracesSettings.TrafficLineColor = ZwSoft.ZwCAD.Colors.Color.FromRgb(0, 0, 0);
			TracesSettings.StopLineColor = ZwSoft.ZwCAD.Colors.Color.FromRgb(201, 52, 227);
		}

		protected static void Type(params string[] lines) => Console.SetIn(new StringReader(string.Join("\n", lines) + "\n"));

		/// <summary>The entities in model space, in the order they were drawn.</summary>
		protected List<Entity> Entities()
		{
			using (Transaction tr = Doc.Database.TransactionManager.StartTransaction())
			{
				BlockTable blocks = (BlockTable)tr.GetObject(Doc.Database.BlockTableId, OpenMode.ForRead);
				return ((BlockTableRecord)tr.GetObject(blocks[BlockTableRecord.ModelSpace], OpenMode.ForRead)).Select(id => (Entity)tr.GetObject(id, OpenMode.ForRead)).ToList();
			}
		}

		protected string LayerOf(Entity entity)
		{
			using (Transaction tr = Doc.Database.TransactionManager.StartTransaction())
			{
				return ((LayerTableRecord)tr.GetObject(entity.LayerId, OpenMode.ForRead)).Name;
			}
		}

		/// <summary>The XData of an entity of the drawing, read in a transaction as the commands read it.</summary>
		protected XData XDataOf(Entity entity)
		{
			using (Transaction tr = Doc.Database.TransactionManager.StartTransaction())
			{
				return XDataManager.getXData((Entity)tr.GetObject(entity.Id, OpenMode.ForRead));
			}
		}

		/// <summary>
		/// A route as NewTrace leaves it, drawn through ZWDrawer.Add and tagged by XDataManager: the points with their types
		/// (0 start, 1 approach, 2 approach end, 3 exit, 4 end).
		/// </summary>
		protected Polyline Route(params (double x, double y, short type)[] points)
		{
			XDataManager.registerApp("ZWTraffic", Doc.Database);
			Polyline route = new Polyline();
			for (int i = 0; i < points.Length; i++)
			{
				route.AddVertexAt(i, new Point2d(points[i].x, points[i].y), 0, 1, 1);
			}
			using (Transaction tr = Doc.Database.TransactionManager.StartTransaction())
			{
				ZWDrawer.Add(route, tr);
				tr.Commit();
			}
			XDataManager.addXData(route, "TrafficLine", points.Select(p => new Point3d(p.x, p.y, 0)).ToList(), points.Select(p => p.type).ToList());
			return route;
		}

		/// <summary>
		/// Two routes as ShuttleTrafficProgram reads them: approach 50 m and exit 20 m, approach 40 m and exit 30 m.
		/// </summary>
		protected List<Trace> Traces()
		{
			var routes = new[] { Route((0, 0, 0), (50, 0, 2), (70, 0, 4)), Route((0, 10, 0), (40, 10, 2), (70, 10, 4)) };
			return routes.Select(r =>
			{
				Trace trace = new Trace { XD = XDataOf(r) };
				trace.CalculateStreams();
				return trace;
			}).ToList();
		}

		/// <summary>
		/// Runs the action while a timer hands each form that opens to onForm, once; a message box is answered OK, and its
		/// text is given back.
		/// </summary>
		protected static List<string> Driving(Action action, Action<Form> onForm = null)
		{
			List<string> messages = new List<string>();
			HashSet<Form> seen = new HashSet<Form>();
			using (Timer timer = new Timer { Interval = 50 })
			{
				timer.Tick += (s, e) =>
				{
					foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Visible && seen.Add(f)).ToList())
					{
						if (form.GetType().Name == "MessageBoxForm")
						{
							messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
							form.DialogResult = DialogResult.OK;
						}
						else if (onForm != null)
						{
							// Run from the message queue, so that the timer still ticks while it waits in a modal box.
							form.BeginInvoke(onForm, form);
						}
					}
				};
				timer.Start();
				action();
			}
			return messages;
		}

		/// <summary>The control of the form whose name or text is the key.</summary>
		protected static T Find<T>(Control parent, string key) where T : Control
		{
			IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(child => All(child).Prepend(child));
			return All(parent).OfType<T>().Single(c => c.Name == key || c.Text == key);
		}
	}
}
