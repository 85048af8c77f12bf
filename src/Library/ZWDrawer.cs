using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace ZWLibrary
{
	/// <summary>
	/// Puts new entities into the active drawing.
	/// </summary>
	public static class ZWDrawer
	{
		/// <summary>
		/// Adds the entity to model space of the active drawing inside the transaction, so it has an Id afterwards.
		/// </summary>
		public static ObjectId Add(Entity entity, Transaction tr)
		{
			Database database = Application.DocumentManager.MdiActiveDocument.Database;
			BlockTable blockTable = (BlockTable)tr.GetObject(database.BlockTableId, OpenMode.ForRead);
			BlockTableRecord modelSpace = (BlockTableRecord)tr.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
			ObjectId id = modelSpace.AppendEntity(entity);
			tr.AddNewlyCreatedDBObject(entity, true);
			return id;
		}
	}

	public static class PointExtensions
	{
		/// <summary>The point without its z coordinate.</summary>
		public static Point2d As2D(this Point3d point) => new Point2d(point.X, point.Y);

		/// <summary>The point at z = 0.</summary>
		public static Point3d As3D(this Point2d point) => new Point3d(point.X, point.Y, 0);
	}
}
