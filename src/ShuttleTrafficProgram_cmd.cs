/*
 * Runs a CAD command that lets the user pick two traced entities, reads the point data stored on
 * each one, computes its stream lengths and opens the signal design dialog with both traces. The
 * command's Init status is checked first, and anything other than OK stops the run after a license
 * warning. Picking happens in a loop that stops early on a cancelled pick or a failed read. The
 * dialog opens only when exactly two traces were gathered.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Runtime;
using ZwSoft.ZwCAD.Geometry;
using Library;

namespace ZWTraffic.LightsWindow
{
	/// <summary>
	/// Command definition class for the shuttle traffic light command.
	/// </summary>
	public class ShuttleTrafficProgram_cmd : ZWTraffic_Lights_cmd
	{
		public const string _cmdName = "ShuttleTrafficProgram";

		/// <summary>
		/// Main entry point for the command execution.
		/// </summary>
		[CommandMethod(_cmdName)]
		static public void ShuttleTrafficProgram()
		{
			ShuttleTrafficProgram_cmd cmd = new ShuttleTrafficProgram_cmd();
			cmd.Run();
		}

		public override string cmdname()
		{
			return _cmdName;
		}

		private ShuttleTrafficProgram_cmd()
			: base(new VTexts())
		{
		}

		private void Run()
		{
			if (this.Init() != ZwSoft.ZwCAD.Runtime.ErrorStatus.OK)
			{
				MessageBox.Show(this.texts.get("IDS_LicenseExpired"), "ZWCAD", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			Document doc = ZwSoft.ZwCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
			Trace trace;
			List<Trace> traces = new List<Trace>();

			int i = 0;

			// The counter advances only after a trace has been read and its streams calculated, so
			// each prompt number matches a successful pick.
			while (i < 2)
			{
				trace = new Trace();
				PromptEntityOptions opt = new PromptEntityOptions("\n" + this.texts.get("IDS_Lights_PickTraceNr") + (i + 1) + ": ");
				PromptEntityResult selectionResult = doc.Editor.GetEntity(opt);

				if (selectionResult.Status != PromptStatus.OK)
				{
					break;
				}

				// An exception from reading the data or calculating streams shows an error and
				// ends picking.
				try
				{
					Entity entity;

					using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
					{
						// The entity is read only while the transaction has it open.
						entity = tr.GetObject(selectionResult.ObjectId, OpenMode.ForRead) as Entity;
						trace.XD = XDataManager.getXData(entity);
					}
					
					trace.CalculateStreams();
					traces.Add(trace);
					i++;
				}
				catch
				{
					MessageBox.Show("\n" + texts.get("IDS_Lights_Trace_Error"));
					break;
				}
			}

			// With fewer than two traces, the command ends without a message.
			if (traces.Count == 2)
			{
				Lights lightsForm = new Lights(traces, this.texts);

				try
				{
					lightsForm.ShowDialog();
				}
				catch
				{
					MessageBox.Show("\n" + texts.get("IDS_Lights_Form_Error"));	
				}
			}
		}
	}
}
