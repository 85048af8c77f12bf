using System.IO;
using System.Windows.Forms;
using ZwSoft.ZwCAD.ApplicationServices;
using Application = ZwSoft.ZwCAD.ApplicationServices.Core.Application;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;
using ZWLibrary;

namespace Library
{
	/// <summary>
	/// Puts a saved chart into the drawing.
	/// </summary>
	public static class GraphInserter
	{
		/// <summary>
		/// Hides both forms, asks for the insertion point and inserts the PNG there as a raster image, one drawing unit a
		/// pixel; then shows the forms again. A cancelled point inserts nothing.
		/// </summary>
		public static void InsertImage(string png, Form chart, Form lights)
		{
			Document doc = Application.DocumentManager.MdiActiveDocument;
			chart.Hide();
			lights.Hide();
			try
			{
				PromptPointResult point = doc.Editor.GetPoint(new PromptPointOptions("\nWskaż punkt wstawienia wykresu"));
				if (point.Status != PromptStatus.OK)
				{
					return;
				}
				using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
				{
					ObjectId dictionaryId = RasterImageDef.GetImageDictionary(doc.Database);
					if (dictionaryId.IsNull)
					{
						dictionaryId = RasterImageDef.CreateImageDictionary(doc.Database);
					}
					DBDictionary dictionary = (DBDictionary)tr.GetObject(dictionaryId, OpenMode.ForWrite);
					RasterImageDef imageDef = new RasterImageDef { SourceFileName = png };
					imageDef.Load();
					ObjectId imageDefId = dictionary.SetAt(Path.GetFileNameWithoutExtension(png), imageDef);
					tr.AddNewlyCreatedDBObject(imageDef, true);

					RasterImage image = new RasterImage { ImageDefId = imageDefId };
					image.Orientation = new CoordinateSystem3d(point.Value, new Vector3d(imageDef.Size.X, 0, 0), new Vector3d(0, imageDef.Size.Y, 0));
					ZWDrawer.Add(image, tr);
					tr.Commit();
				}
			}
			finally
			{
				lights.Show();
				chart.Show();
			}
		}
	}
}
