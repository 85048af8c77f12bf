using System.Collections.Generic;
using System.Windows.Forms;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.Geometry;

namespace ZWTraffic.LightsWindow.FixedTime
{
	internal static class TracePicker
	{
		/// <summary>
		/// The given list is filled in place and returned; traces added before a failure are kept.
		/// </summary>
		internal static List<Entity> New(List<Entity> chosenTraces = null)
		{
			Document cadDoc = ZwSoft.ZwCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
			if (chosenTraces == null)
				chosenTraces = new List<Entity>();

			// Picking repeats until the prompt returns anything but OK, so choosing the Dalej
			// keyword or cancelling ends it.
			while (true)
			{
				PromptEntityOptions PTO = new PromptEntityOptions("\nWskaż trasę lub ");
				PTO.Keywords.Add("Dalej");
				PromptEntityResult PER = cadDoc.Editor.GetEntity(PTO);

				if (PER.Status != PromptStatus.OK)
					break;

				try
				{
					Entity entity;
					using (Transaction AcTr = cadDoc.Database.TransactionManager.StartTransaction())
					{

						entity = AcTr.GetObject(PER.ObjectId, OpenMode.ForWrite) as Entity;

						Point3dCollection intersection = new Point3dCollection();

						// Points from every chosen trace collect in one list, so a crossing with
						// any of them refuses the new trace. Their own transactions have ended, so
						// each is opened again in this one.
						foreach (Entity trace_temp in chosenTraces)
							entity.IntersectWith(AcTr.GetObject(trace_temp.Id, OpenMode.ForRead) as Entity, Intersect.ExtendNone, intersection, System.IntPtr.Zero, System.IntPtr.Zero);

						// Only a route tagged by this plug-in can be turned into a trace of the group.
						if (XDataManager.getXData(entity) == null)
							MessageBox.Show("\nWskazany obiekt nie jest trasą. Nie dodano go do grupy.");
						else if (intersection.Count > 0)
							MessageBox.Show("\nWskazana trasa koliduje z inną w tej samej grupie. Nie dodano trasy do grupy.");
						else
							chosenTraces.Add(entity);
					}
				}
				catch
				{
					MessageBox.Show("\nWystąpił błąd przy wybieraniu trasy");
					break;
				}
			}

			return chosenTraces;
		}
	}
}
