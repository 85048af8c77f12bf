// Stand-in for the ZWCAD .NET API (documents and the editor): prompts go to standard output, answers come from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;

namespace ZwSoft.ZwCAD.ApplicationServices
{
	public static class Application
	{
		public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
	}

	public class DocumentCollection
	{
		public Document MdiActiveDocument { get; set; } = new Document();
	}

	public class Document
	{
		public Database Database { get; } = new Database();
		public Editor Editor { get; }

		public Document()
		{
			Editor = new Editor(Database);
		}
	}
}

namespace ZwSoft.ZwCAD.ApplicationServices.Core
{
	public static class Application
	{
		public static DocumentCollection DocumentManager => ApplicationServices.Application.DocumentManager;
	}
}

namespace ZwSoft.ZwCAD.EditorInput
{
	public enum PromptStatus { OK, Keyword, None, Cancel, Error }

	public class KeywordCollection : List<string>
	{
	}

	public abstract class PromptOptions
	{
		public string Message { get; set; }
		public KeywordCollection Keywords { get; } = new KeywordCollection();

		protected PromptOptions(string message)
		{
			Message = message;
		}
	}

	public class PromptPointOptions : PromptOptions
	{
		public bool UseBasePoint { get; set; }
		public Point3d BasePoint { get; set; }

		public PromptPointOptions(string message) : base(message) { }
	}

	public class PromptEntityOptions : PromptOptions
	{
		public PromptEntityOptions(string message) : base(message) { }
	}

	public class PromptKeywordOptions : PromptOptions
	{
		public bool AllowNone { get; set; }

		public PromptKeywordOptions(string message) : base(message) { }
	}

	public class PromptSelectionOptions
	{
		public string MessageForAdding { get; set; }
	}

	public class PromptResult
	{
		public PromptStatus Status { get; internal set; }
		public string StringResult { get; internal set; }
	}

	public class PromptPointResult : PromptResult
	{
		public Point3d Value { get; internal set; }
	}

	public class PromptEntityResult : PromptResult
	{
		public ObjectId ObjectId { get; internal set; }
	}

	public class SelectedObject
	{
		public ObjectId ObjectId { get; internal set; }
	}

	public class SelectionSet : List<SelectedObject>
	{
	}

	public class PromptSelectionResult
	{
		public PromptStatus Status { get; internal set; }
		public SelectionSet Value { get; internal set; }
	}

	/// <summary>
	/// The command line. An answer of x,y or x,y,z is a point; a word picks a keyword by a unique case-insensitive prefix;
	/// an empty line is None and the end of input is Cancel.
	/// </summary>
	public class Editor
	{
		/// <summary>How far from a picked point an entity may pass and still be picked.</summary>
		private const double PickBox = 1.0;

		private readonly Database database;

		internal Editor(Database database)
		{
			this.database = database;
		}

		/// <summary>
		/// In this stub, messages go to standard output, unlike ZWCAD, where the editor writes them
		/// to the command line.
		/// </summary>
		public void WriteMessage(string message) => Console.Write(message);

		public PromptPointResult GetPoint(PromptPointOptions options)
		{
			PromptPointResult result = new PromptPointResult();
			Ask(options, result, point =>
			{
				result.Value = point;
				return true;
			});
			return result;
		}

		public PromptEntityResult GetEntity(PromptEntityOptions options)
		{
			PromptEntityResult result = new PromptEntityResult();
			Ask(options, result, point =>
			{
				result.ObjectId = Pick(point);
				return !result.ObjectId.IsNull;
			});
			return result;
		}

		public PromptResult GetKeywords(PromptKeywordOptions options)
		{
			PromptResult result = new PromptResult();
			Ask(options, result, point => false);
			return result;
		}

		/// <summary>Picks one entity a line until an empty line; none picked is an Error.</summary>
		public PromptSelectionResult GetSelection(PromptSelectionOptions options)
		{
			SelectionSet selection = new SelectionSet();
			while (true)
			{
				Console.Write(options.MessageForAdding);
				// Here each object is chosen by typing a point on standard input, one line at a
				// time, unlike ZWCAD, where the user selects objects on screen, for example by
				// picking or with a window.
				string line = Console.In.ReadLine();
				if (line == null)
				{
					return new PromptSelectionResult { Status = PromptStatus.Cancel };
				}
				if (line.Trim().Length == 0)
				{
					return new PromptSelectionResult { Status = selection.Count > 0 ? PromptStatus.OK : PromptStatus.Error, Value = selection };
				}
				ObjectId id = TryPoint(line, out Point3d point) ? Pick(point) : default;
				if (id.IsNull)
				{
					WriteMessage("\nNothing selected.");
				}
				else if (!selection.Any(s => s.ObjectId == id))
				{
					selection.Add(new SelectedObject { ObjectId = id });
				}
			}
		}

		/// <summary>
		/// Shows the prompt and reads answers until one is accepted: a point that <paramref name="onPoint"/> takes, a keyword,
		/// an empty line or the end of input.
		/// </summary>
		private static void Ask(PromptOptions options, PromptResult result, Func<Point3d, bool> onPoint)
		{
			string prompt = options.Message.TrimEnd();
			if (options.Keywords.Count > 0)
			{
				prompt += " [" + string.Join("/", options.Keywords) + "]";
			}
			while (true)
			{
				Console.Write(prompt.EndsWith(":") ? prompt + " " : prompt + ": ");
				// Prompts are answered from standard input in this stub, unlike ZWCAD, where the
				// user answers on screen or at the command line. The end of input takes the place
				// of the user cancelling.
				string line = Console.In.ReadLine();
				if (line == null || line.Trim().Length == 0)
				{
					result.Status = line == null ? PromptStatus.Cancel : PromptStatus.None;
					return;
				}
				line = line.Trim();
				List<string> keywords = options.Keywords.Where(k => k.StartsWith(line, StringComparison.OrdinalIgnoreCase)).ToList();
				string keyword = keywords.FirstOrDefault(k => k.Length == line.Length) ?? (keywords.Count == 1 ? keywords[0] : null);
				if (TryPoint(line, out Point3d point))
				{
					if (onPoint(point))
					{
						result.Status = PromptStatus.OK;
						return;
					}
					Console.Write("\nNothing selected.");
				}
				else if (keyword != null)
				{
					result.Status = PromptStatus.Keyword;
					result.StringResult = keyword;
					return;
				}
				else
				{
					Console.Write("\nInvalid answer.");
				}
			}
		}

		private static bool TryPoint(string line, out Point3d point)
		{
			string[] parts = line.Split(',');
			double[] values = new double[3];
			point = default;
			if (parts.Length < 2 || parts.Length > 3)
			{
				return false;
			}
			for (int i = 0; i < parts.Length; i++)
			{
				if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
				{
					return false;
				}
			}
			point = new Point3d(values[0], values[1], values[2]);
			return true;
		}

		/// <summary>The model-space entity passing nearest to the point within the pick box, or a null id.</summary>
		private ObjectId Pick(Point3d point)
		{
			// Here the pick box is a fixed distance of one drawing unit, unlike ZWCAD, whose pick
			// box size is set in screen pixels.
			BlockTable blocks = (BlockTable)database.Open(database.BlockTableId);
			return ((BlockTableRecord)database.Open(blocks[BlockTableRecord.ModelSpace]))
				.Select(id => (Entity)database.Open(id))
				.Select(entity => (entity.Id, distance: entity.DistanceTo(point)))
				.Where(e => e.distance <= PickBox)
				.OrderBy(e => e.distance)
				.Select(e => e.Id)
				.FirstOrDefault();
		}
	}
}
