// Stand-in for the cloud spreadsheet SDK (EXoLoaderController). A book is a folder of sheets, one
// tab-separated file a sheet (Name.tsv, first line the column names). The setting GAME_BOOK_DIR
// names the folder of the current book; default Resources/Book beside the build. FetchBook reads
// the book and reports on the next frame; ReadSheet fills objects from a fetched sheet by column.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class EXoLoaderController
{
	/// Book id, then sheet name, then its rows; row 0 holds the column names.
	static readonly Dictionary<string, Dictionary<string, List<string[]>>> s_Books = new Dictionary<string, Dictionary<string, List<string[]>>>();

	static string Folder
	{
		get
		{
			string folder = Environment.GetEnvironmentVariable("GAME_BOOK_DIR");
			return string.IsNullOrEmpty(folder) ? Path.Combine(AppContext.BaseDirectory, "Resources", "Book") : folder;
		}
	}

	/// The current book's id: the name of its folder.
	public static string currentBookId { get { return Path.GetFileName(Folder); } }

	/// Forgets the books fetched so far.
	public static void Init() { s_Books.Clear(); }

	/// Reads the book on the next frame, then calls onDone with its id and whether every sheet
	/// could be read. Only the current book can be had.
	public static void FetchBook(string id, Action<string, bool> onDone)
	{
		string folder = Folder;
		PlayerLoop.Post(() => onDone(id, id == Path.GetFileName(folder) && Load(id, folder)));
	}

	static bool Load(string id, string folder)
	{
		Dictionary<string, List<string[]>> sheets = new Dictionary<string, List<string[]>>();
		try
		{
			foreach (string file in Directory.GetFiles(folder, "*.tsv"))
				sheets[Path.GetFileNameWithoutExtension(file)] = File.ReadAllLines(file).Where(line => line.Trim().Length > 0).Select(line => line.Split('\t')).ToList();
			if (sheets.Count == 0) throw new FileNotFoundException("no sheets in " + folder);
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

	/// One T a row, its fields (public or not) set from the columns of the same name, converted
	/// with the invariant culture; columns without a field and empty cells are left out. Null when
	/// the book was not fetched or has no such sheet.
	public static T[] ReadSheet<T>(string bookId, string sheet)
	{
		Dictionary<string, List<string[]>> book;
		List<string[]> rows;
		if (!s_Books.TryGetValue(bookId, out book) || !book.TryGetValue(sheet, out rows))
			return null;
		FieldInfo[] fields = Array.ConvertAll(rows[0], name => typeof(T).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
		T[] result = new T[rows.Count - 1];
		for (int r = 1; r < rows.Count; r++)
		{
			object item = Activator.CreateInstance(typeof(T), true);
			string[] cells = rows[r];
			for (int c = 0; c < cells.Length; c++)
				if (fields[c] != null && cells[c].Length > 0)
					fields[c].SetValue(item, Convert.ChangeType(cells[c], fields[c].FieldType, CultureInfo.InvariantCulture));
			result[r - 1] = (T)item;
		}
		return result;
	}
}
