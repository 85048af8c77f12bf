// Stand-in for the ZWCAD .NET API (the drawing database): an in-memory drawing with only the members that the plug-in calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZwSoft.ZwCAD.Geometry;

namespace ZwSoft.ZwCAD.DatabaseServices
{
	public enum OpenMode { ForRead, ForWrite }

	public enum Intersect { OnBothOperands, ExtendNone }

	public enum HatchPatternType { PreDefined }

	public enum HatchLoopTypes { Outermost }

	public struct ObjectId
	{
		private readonly long handle;

		internal ObjectId(long handle)
		{
			this.handle = handle;
		}

		public bool IsNull => handle == 0;

		public static bool operator ==(ObjectId a, ObjectId b) => a.handle == b.handle;
		public static bool operator !=(ObjectId a, ObjectId b) => a.handle != b.handle;
		public override bool Equals(object obj) => obj is ObjectId id && id.handle == handle;
		public override int GetHashCode() => handle.GetHashCode();
	}

	public class ObjectIdCollection : List<ObjectId>
	{
	}

	public struct TypedValue
	{
		public short TypeCode { get; }
		public object Value { get; }

		public TypedValue(int typeCode, object value)
		{
			TypeCode = (short)typeCode;
			Value = value;
		}
	}

	public class ResultBuffer : List<TypedValue>
	{
	}

	/// <summary>
	/// The drawing: every object it holds, by id, and its tables.
	/// </summary>
	public class Database
	{
		private readonly Dictionary<ObjectId, DBObject> objects = new Dictionary<ObjectId, DBObject>();
		internal ObjectId ImageDictionaryId;

		public Database()
		{
			RegAppTableId = Add(new RegAppTable());
			LayerTableId = Add(new LayerTable());
			BlockTableId = Add(new BlockTable());
			((BlockTable)objects[BlockTableId]).Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
		}

		public ObjectId RegAppTableId { get; }
		public ObjectId LayerTableId { get; }
		public ObjectId BlockTableId { get; }
		public TransactionManager TransactionManager => new TransactionManager(this);

		internal ObjectId Add(DBObject obj)
		{
			if (obj.Id.IsNull)
			{
				obj.Id = new ObjectId(objects.Count + 1);
				obj.Database = this;
				objects.Add(obj.Id, obj);
			}
			return obj.Id;
		}

		internal DBObject Open(ObjectId id)
		{
			if (!objects.TryGetValue(id, out DBObject obj))
			{
				throw new InvalidOperationException("eUnknownHandle: no object with this id in the drawing");
			}
			return obj;
		}
	}

	public class TransactionManager
	{
		private readonly Database database;

		internal TransactionManager(Database database)
		{
			this.database = database;
		}

		public Transaction StartTransaction() => new Transaction(database);
	}

	/// <summary>
	/// Opens objects of the drawing by id; the objects are the drawing's own, so changes stand at once. The objects it
	/// opened or added are closed again when it is disposed.
	/// </summary>
	public class Transaction : IDisposable
	{
		private readonly Database database;
		private readonly List<DBObject> opened = new List<DBObject>();

		internal Transaction(Database database)
		{
			this.database = database;
		}

		public DBObject GetObject(ObjectId id, OpenMode mode) => Opened(database.Open(id));

		public void AddNewlyCreatedDBObject(DBObject obj, bool add)
		{
			if (add)
			{
				database.Add(obj);
				Opened(obj);
			}
		}

		private DBObject Opened(DBObject obj)
		{
			obj.OpenCount++;
			opened.Add(obj);
			return obj;
		}

		public void Commit()
		{
		}

		public void Dispose()
		{
			opened.ForEach(obj => obj.OpenCount--);
			opened.Clear();
		}
	}

	public abstract class DBObject
	{
		private ResultBuffer xData;

		public ObjectId Id { get; internal set; }
		public ObjectId ObjectId => Id;
		public Database Database { get; internal set; }

		/// <summary>How many transactions that are not yet disposed have the object open.</summary>
		internal int OpenCount { get; set; }

		/// <summary>An object of the drawing is read and written only while a transaction has it open; its Id always.</summary>
		internal void CheckOpen()
		{
			if (!Id.IsNull && OpenCount == 0)
			{
				throw new InvalidOperationException("eNotOpenForRead: the transaction that opened the object has ended");
			}
		}

		public ResultBuffer XData
		{
			get
			{
				CheckOpen();
				return xData;
			}
			set
			{
				CheckOpen();
				xData = value;
			}
		}

		public void UpgradeOpen()
		{
		}
	}

	public abstract class SymbolTableRecord : DBObject
	{
		public string Name { get; set; }
	}

	public abstract class SymbolTable : DBObject
	{
		private readonly Dictionary<string, ObjectId> records = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);

		public bool Has(string name) => records.ContainsKey(name);

		public ObjectId Add(SymbolTableRecord record)
		{
			records.Add(record.Name, Database.Add(record));
			return record.Id;
		}

		public ObjectId this[string name] => records[name];
	}

	public class RegAppTable : SymbolTable { }
	public class RegAppTableRecord : SymbolTableRecord { }
	public class LayerTable : SymbolTable { }

	public class LayerTableRecord : SymbolTableRecord
	{
		public bool IsLocked { get; set; }
	}

	public class BlockTable : SymbolTable { }

	/// <summary>A block; enumerating it gives the ids of its entities, in the order they were added.</summary>
	public class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
	{
		public const string ModelSpace = "*Model_Space";

		private readonly List<ObjectId> entities = new List<ObjectId>();

		public ObjectId AppendEntity(Entity entity)
		{
			entities.Add(Database.Add(entity));
			return entity.Id;
		}

		public IEnumerator<ObjectId> GetEnumerator() => entities.GetEnumerator();

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class DBDictionary : DBObject
	{
		private readonly Dictionary<string, ObjectId> entries = new Dictionary<string, ObjectId>();

		public ObjectId SetAt(string key, DBObject value)
		{
			entries[key] = Database.Add(value);
			return value.Id;
		}
	}

	public abstract class Entity : DBObject
	{
		public Colors.Color Color { get; set; }
		public ObjectId LayerId { get; set; }

		/// <summary>Distance from a point to the entity, for picking; entities that can't be picked are infinitely far.</summary>
		internal virtual double DistanceTo(Point3d point) => double.PositiveInfinity;

		/// <summary>
		/// Adds the points where the straight segments of two polylines cross, on both segments; other entities give none.
		/// Both entities must be open.
		/// </summary>
		public void IntersectWith(Entity entity, Intersect intersectType, Point3dCollection points, IntPtr thisGraphicSystemMarker, IntPtr otherGraphicSystemMarker)
		{
			CheckOpen();
			entity.CheckOpen();
			if (!(this is Polyline a) || !(entity is Polyline b))
			{
				return;
			}
			foreach ((Point3d p1, Point3d p2) in a.Segments())
			{
				foreach ((Point3d q1, Point3d q2) in b.Segments())
				{
					Vector3d d1 = p2 - p1, d2 = q2 - q1, pq = q1 - p1;
					double cross = d1.X * d2.Y - d1.Y * d2.X;
					if (Math.Abs(cross) < 1e-12)
					{
						continue;
					}
					double t = (pq.X * d2.Y - pq.Y * d2.X) / cross;
					double u = (pq.X * d1.Y - pq.Y * d1.X) / cross;
					if (t >= -1e-9 && t <= 1 + 1e-9 && u >= -1e-9 && u <= 1 + 1e-9)
					{
						points.Add(p1 + d1 * t);
					}
				}
			}
		}
	}

	public class Polyline : Entity
	{
		private readonly List<(Point2d point, double bulge, double startWidth, double endWidth)> vertices = new List<(Point2d, double, double, double)>();

		public int NumberOfVertices => vertices.Count;

		public void AddVertexAt(int index, Point2d point, double bulge, double startWidth, double endWidth) => vertices.Insert(index, (point, bulge, startWidth, endWidth));

		public Point3d GetPoint3dAt(int index) => new Point3d(vertices[index].point.X, vertices[index].point.Y, 0);

		public double ConstantWidth
		{
			get => vertices.Select(v => v.startWidth).Concat(vertices.Select(v => v.endWidth)).Distinct().Single();
			set
			{
				for (int i = 0; i < vertices.Count; i++)
				{
					vertices[i] = (vertices[i].point, vertices[i].bulge, value, value);
				}
			}
		}

		internal IEnumerable<(Point3d, Point3d)> Segments()
		{
			for (int i = 0; i + 1 < vertices.Count; i++)
			{
				yield return (GetPoint3dAt(i), GetPoint3dAt(i + 1));
			}
		}

		/// <summary>
		/// The direction of the segment that the point lies on; at a vertex, of the segment that starts there, and at the end, of the last one.
		/// </summary>
		public Vector3d GetFirstDerivative(Point3d point)
		{
			List<(Point3d, Point3d)> segments = Segments().ToList();
			for (int i = 0; i < segments.Count; i++)
			{
				(Point3d start, Point3d end) = segments[i];
				if (DistanceToSegment(point, start, end) < 1e-9 && (point != end || i == segments.Count - 1))
				{
					return end - start;
				}
			}
			throw new ArgumentException("eInvalidInput: the point is not on the polyline");
		}

		internal override double DistanceTo(Point3d point) => Segments().Select(s => DistanceToSegment(point, s.Item1, s.Item2)).DefaultIfEmpty(double.PositiveInfinity).Min();

		private static double DistanceToSegment(Point3d point, Point3d start, Point3d end)
		{
			Vector3d d = end - start, p = point - start;
			double lengthSquared = d.X * d.X + d.Y * d.Y;
			double t = lengthSquared == 0 ? 0 : Math.Max(0, Math.Min(1, (p.X * d.X + p.Y * d.Y) / lengthSquared));
			return point.DistanceTo(start + d * t);
		}
	}

	public class Circle : Entity
	{
		public Point3d Center { get; set; }
		public double Radius { get; set; }

		internal override double DistanceTo(Point3d point) => Math.Abs(point.DistanceTo(Center) - Radius);
	}

	public class Hatch : Entity
	{
		public string PatternName { get; private set; }
		public bool Associative { get; set; }
		public List<ObjectIdCollection> Loops { get; } = new List<ObjectIdCollection>();

		public void SetHatchPattern(HatchPatternType patternType, string patternName) => PatternName = patternName;

		public void AppendLoop(HatchLoopTypes loopType, ObjectIdCollection ids) => Loops.Add(ids);

		public void EvaluateHatch(bool underEstimateNumLines)
		{
		}
	}

	/// <summary>An image file that raster images in the drawing show.</summary>
	public class RasterImageDef : DBObject
	{
		public string SourceFileName { get; set; }
		public Vector2d Size { get; private set; }

		public static ObjectId GetImageDictionary(Database database) => database.ImageDictionaryId;

		public static ObjectId CreateImageDictionary(Database database) => database.ImageDictionaryId = database.Add(new DBDictionary());

		/// <summary>Reads the image file; its size is in pixels.</summary>
		public void Load()
		{
			using (Image image = Image.FromFile(SourceFileName))
			{
				Size = new Vector2d(image.Width, image.Height);
			}
		}
	}

	public class RasterImage : Entity
	{
		public ObjectId ImageDefId { get; set; }
		public CoordinateSystem3d Orientation { get; set; }
	}
}
