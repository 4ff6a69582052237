// Stand-in for the cloud spreadsheet SDK (EXoLoaderController). A book is a folder of sheets, one
// tab-separated file a sheet (Name.tsv, first line the column names). The setting GAME_BOOK_DIR
// names the folder of the current book; default Resources/Book beside the build. FetchBook reads
// the book and reports on the next frame; ReadSheet fills objects from a fetched sheet by column.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class EXoLoaderController
{
	static string s_Folder;
	/// Book id, then sheet name, then its rows; row 0 holds the column names.
	static readonly Dictionary<string, Dictionary<string, List<string[]>>> s_Books = new Dictionary<string, Dictionary<string, List<string[]>>>();

	internal static string Folder
	{
		get
		{
			if (s_Folder == null) s_Folder = FolderFromSetting();
			return s_Folder;
		}
	}

	static string FolderFromSetting()
	{
		string folder = Environment.GetEnvironmentVariable("GAME_BOOK_DIR");
		if (string.IsNullOrEmpty(folder)) folder = Path.Combine(AppContext.BaseDirectory, "Resources", "Book");
		return Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
	}

	/// The current book's id: the name of its folder.
	public static string currentBookId { get { return Path.GetFileName(Folder); } }

	/// Takes up the setting again and forgets the books fetched so far.
	public static void Init()
	{
		s_Folder = FolderFromSetting();
		s_Books.Clear();
	}

	/// Reads the book on the next frame, then calls onDone with its id and whether every sheet
	/// could be read. Only the current book can be had.
	public static void FetchBook(string id, Action<string, bool> onDone)
	{
		string folder = Folder;
		bool current = id == Path.GetFileName(folder);
		PlayerLoop.Post(() =>
		{
			bool success = current && Load(id, folder);
			if (onDone != null) onDone(id, success);
		});
	}

	static bool Load(string id, string folder)
	{
		Dictionary<string, List<string[]>> sheets = new Dictionary<string, List<string[]>>();
		try
		{
			foreach (string file in Directory.GetFiles(folder, "*.tsv"))
				sheets[Path.GetFileNameWithoutExtension(file)] = ReadTable(file);
			if (sheets.Count == 0) throw new InvalidDataException("no sheets in " + folder);
		}
		catch (Exception e)
		{
			Debug.LogWarning("EXoLoaderController: book " + id + " not read: " + e.Message);
			return false;
		}
		s_Books[id] = sheets;
		Debug.Log("EXoLoaderController: book " + id + " read, " + sheets.Count + " sheets");
		return true;
	}

	/// Blank lines are skipped; a row may not have more cells than there are columns.
	static List<string[]> ReadTable(string file)
	{
		List<string[]> rows = new List<string[]>();
		foreach (string line in File.ReadAllLines(file))
		{
			if (line.Trim().Length == 0) continue;
			string[] cells = line.Split('\t');
			for (int i = 0; i < cells.Length; i++) cells[i] = cells[i].Trim();
			if (rows.Count > 0 && cells.Length > rows[0].Length)
				throw new InvalidDataException(Path.GetFileName(file) + ": row " + rows.Count + " has more cells than columns");
			rows.Add(cells);
		}
		if (rows.Count == 0) throw new InvalidDataException(Path.GetFileName(file) + " has no column names");
		return rows;
	}

	/// One T a row, its fields (public or not) set from the columns of the same name, converted
	/// with the invariant culture; columns without a field and empty cells are left out. Null when
	/// the book was not fetched or has no such sheet.
	public static T[] ReadSheet<T>(string bookId, string sheet)
	{
		Dictionary<string, List<string[]>> book;
		List<string[]> rows;
		if (bookId == null || sheet == null || !s_Books.TryGetValue(bookId, out book) || !book.TryGetValue(sheet, out rows))
			return null;
		string[] header = rows[0];
		FieldInfo[] fields = new FieldInfo[header.Length];
		for (int c = 0; c < header.Length; c++)
			fields[c] = typeof(T).GetField(header[c], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		T[] result = new T[rows.Count - 1];
		for (int r = 1; r < rows.Count; r++)
		{
			object item = Activator.CreateInstance(typeof(T), true);
			string[] cells = rows[r];
			for (int c = 0; c < cells.Length; c++)
			{
				if (fields[c] == null || cells[c].Length == 0) continue;
				try { fields[c].SetValue(item, Convert(cells[c], fields[c].FieldType)); }
				catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
				{
					throw new FormatException(sheet + " row " + r + ", column " + header[c] + ": '" + cells[c] + "' is no " + fields[c].FieldType.Name, e);
				}
			}
			result[r - 1] = (T)item;
		}
		return result;
	}

	static object Convert(string text, Type type)
	{
		if (type == typeof(string)) return text;
		if (type.IsEnum) return Enum.Parse(type, text);
		if (type == typeof(bool) && (text == "0" || text == "1")) return text == "1";
		return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}
}
