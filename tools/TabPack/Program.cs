// Packs data/tab/<table>.csv into Assets/StreamingAssets/tab/<table>.dat as CSVManager and BinaryStream read them:
// Int32 column count, Int32 row count, Int32 item count (rows x columns), then each row's fields and the Int32 end
// marker 0x55AA; little-endian, string = Int32 byte length + UTF-8 bytes, array = Int32 count + items (split by ';').
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// Main sends each CSV through Pack, which parses it with ReadCsv and encodes each cell with
/// WriteField by the column's declared type.
/// </summary>
public static class TabPack
{
	const int EndMarker = 0x55AA;

	public static int Main(string[] args)
	{
		// The first argument is the project root; without one, the current directory is used.
		string root = args.Length > 0 ? args[0] : Directory.GetCurrentDirectory();
		string src = Path.Combine(root, "data", "tab");
		string dst = Path.Combine(root, "Assets", "StreamingAssets", "tab");
		Directory.CreateDirectory(dst);
		int failed = 0;
		string[] files = Directory.GetFiles(src, "*.csv");
		// GetFiles returns files in no fixed order, so an ordinal sort makes the packing and error
		// order repeatable.
		Array.Sort(files, StringComparer.Ordinal);
		foreach (string file in files)
		{
			try
			{
				// A table that fails with FormatException is reported and skipped while the others
				// are still packed, and any failure makes the exit code 1; other exceptions are
				// not caught and end the run.
				byte[] bytes = Pack(File.ReadAllText(file, Encoding.UTF8));
				File.WriteAllBytes(Path.Combine(dst, Path.GetFileNameWithoutExtension(file) + ".dat"), bytes);
			}
			catch (FormatException e)
			{
				Console.Error.WriteLine(file + ": " + e.Message);
				failed++;
			}
		}
		Console.WriteLine("TabPack: " + (files.Length - failed) + " tables packed into " + dst);
		return failed == 0 ? 0 : 1;
	}

	/// <summary>
	/// Example: the header id:int,name:string with two data rows writes 2, 2 and 4, then for each
	/// row an int, a length-prefixed string and 0x55AA.
	/// </summary>
	public static byte[] Pack(string text)
	{
		List<List<string>> rows = ReadCsv(text);
		if (rows.Count == 0)
		{
			throw new FormatException("no header row");
		}
		List<string> header = rows[0];
		string[] types = new string[header.Count];
		for (int c = 0; c < header.Count; c++)
		{
			// The type is the text after the last colon, trimmed; a header with no colon gets an
			// empty type and is rejected.
			int colon = header[c].LastIndexOf(':');
			types[c] = colon < 0 ? "" : header[c].Substring(colon + 1).Trim();
			if (Array.IndexOf(new[] { "int", "float", "string", "int[]", "float[]", "string[]" }, types[c]) < 0)
			{
				throw new FormatException("column " + (c + 1) + " '" + header[c] + "': not name:type");
			}
		}
		MemoryStream ms = new MemoryStream();
		BinaryWriter w = new BinaryWriter(ms);
		// A file with only a header writes zero rows and zero items.
		int count = rows.Count - 1;
		w.Write(header.Count);
		w.Write(count);
		w.Write(count * header.Count);
		for (int r = 1; r < rows.Count; r++)
		{
			// Every data row must have exactly the header's field count; r counts data rows from
			// 1.
			if (rows[r].Count != header.Count)
			{
				throw new FormatException("row " + r + ": " + rows[r].Count + " fields, header has " + header.Count);
			}
			for (int c = 0; c < header.Count; c++)
			{
				try
				{
					WriteField(w, types[c], rows[r][c]);
				}
				catch (FormatException)
				{
					// Rethrown with the row, the column and the raw value, so Main's message
					// points at the bad cell.
					throw new FormatException("row " + r + ", column '" + header[c] + "': bad value '" + rows[r][c] + "'");
				}
			}
			w.Write(EndMarker);
		}
		w.Flush();
		return ms.ToArray();
	}

	static void WriteField(BinaryWriter w, string type, string value)
	{
		// An array is a count followed by items of the element type. An empty cell gives count 0,
		// and "1;;2" in an int[] column gives 3 items with the middle one 0, because blank ints
		// write 0.
		if (type.EndsWith("[]"))
		{
			string item = type.Substring(0, type.Length - 2);
			string[] parts = value.Length == 0 ? new string[0] : value.Split(';');
			w.Write(parts.Length);
			foreach (string part in parts)
			{
				WriteField(w, item, part);
			}
		}
		else if (type == "int")
		{
			// Blank cells write 0; parsing uses the invariant culture, so the machine's locale
			// doesn't change what a number means.
			w.Write(value.Trim().Length == 0 ? 0 : int.Parse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture));
		}
		else if (type == "float")
		{
			w.Write(value.Trim().Length == 0 ? 0f : float.Parse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture));
		}
		else
		{
			// Strings are written untrimmed, byte for byte from the cell text.
			byte[] bytes = Encoding.UTF8.GetBytes(value);
			w.Write(bytes.Length);
			w.Write(bytes);
		}
	}

	// RFC 4180 records: fields split by commas; a quoted field may hold commas, line breaks and "" for a quote.
	static List<List<string>> ReadCsv(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		// any records whether the current row has seen a quote, a comma or a character. A blank
		// line therefore adds no row, while a line holding only a comma gives two empty fields.
		bool quoted = false, any = false;
		for (int i = 0; i < text.Length; i++)
		{
			char ch = text[i];
			if (quoted)
			{
				// Inside quotes a doubled quote becomes one literal quote and the second is
				// skipped; a single quote ends the quoting, and text after it still joins the same
				// field.
				if (ch == '"' && i + 1 < text.Length && text[i + 1] == '"')
				{
					field.Append('"');
					i++;
				}
				else if (ch == '"')
				{
					quoted = false;
				}
				else
				{
					field.Append(ch);
				}
			}
			else if (ch == '"')
			{
				quoted = true;
				any = true;
			}
			else if (ch == ',')
			{
				row.Add(field.ToString());
				field.Clear();
				any = true;
			}
			else if (ch == '\n' || ch == '\r')
			{
				// CRLF is taken as one break; a lone CR or LF also ends the row.
				if (ch == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
				{
					i++;
				}
				EndRow(rows, ref row, field, ref any);
			}
			else
			{
				field.Append(ch);
				any = true;
			}
		}
		// A quote still open at the end means a field never closed, so the whole table is
		// rejected.
		if (quoted)
		{
			throw new FormatException("unclosed quote");
		}
		// Adds the last row when the text doesn't end in a line break; after a trailing break, any
		// is false and nothing is added.
		EndRow(rows, ref row, field, ref any);
		return rows;
	}

	/// <summary>
	/// Adds the pending field and row only if the row had content, then starts a new row; the ref
	/// parameters let it replace the caller's list and reset its flag.
	/// </summary>
	static void EndRow(List<List<string>> rows, ref List<string> row, StringBuilder field, ref bool any)
	{
		if (any)
		{
			row.Add(field.ToString());
			rows.Add(row);
		}
		row = new List<string>();
		field.Clear();
		any = false;
	}
}
