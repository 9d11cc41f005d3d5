/*
 * Checks that CSVManager loads the packed tables from the current working directory. It also
 * checks that a hand-written day table is accepted only when its header counts and end marker fit
 * its single row. LoadAllFrom sets the directory inside a GameScene before LoadAll runs, so the
 * tab folder is found under the given root. RowInDayTable copies every packed table into a fresh
 * temporary root, overwrites day.dat, and deletes that root whatever the outcome.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace Game.Tests
{
	// The tables load as on the Android stand-in: WWW reads <cwd>/Assets/StreamingAssets/tab/<name>.dat.
	public class TablesTests
	{
		static bool LoadAllFrom(string root)
		{
			using (new GameScene())
			{
				Directory.SetCurrentDirectory(root);
				return CSVManager.Me.LoadAll("tab");
			}
		}

		/// <summary>
		/// Same string layout that TabPack writes: an Int32 byte length, then the UTF-8 bytes.
		/// </summary>
		static void WriteString(BinaryWriter w, string s)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(s);
			w.Write(bytes.Length);
			w.Write(bytes);
		}

		[Fact]
		public void PackedTablesLoad()
		{
			Assert.True(LoadAllFrom(GameScene.Root));
		}

		// The packed tables with one row in day.dat: header (columns, rows, items), id, day_name, day_desc, end marker.
		[Theory]
		[InlineData(1, 0x55AA, true)]
		[InlineData(1, 0x55AB, false)]
		[InlineData(2, 0x55AA, false)]
		public void RowInDayTable(int headerRows, int endMarker, bool loads)
		{
			string root = Path.Combine(Path.GetTempPath(), "tables-" + Guid.NewGuid().ToString("N"));
			string tab = Path.Combine(root, "Assets", "StreamingAssets", "tab");
			Directory.CreateDirectory(tab);
			try
			{
				foreach (string file in Directory.GetFiles(Path.Combine(GameScene.Root, "Assets", "StreamingAssets", "tab"), "*.dat"))
				{
					File.Copy(file, Path.Combine(tab, Path.GetFileName(file)));
				}
				using (BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(tab, "day.dat"))))
				{
					// The header gives 3 columns, headerRows rows and items equal to columns times
					// rows. One row gives 3 items and matches the single row written; 2 claims a
					// second row that the file never holds, so that case must fail to load.
					w.Write(3);
					w.Write(headerRows);
					w.Write(3 * headerRows);
					w.Write(7);
					WriteString(w, "Dawn, day one");
					WriteString(w, "First light");
					// Only 0x55AA is accepted as the row's end marker; 0x55AB makes the load fail.
					w.Write(endMarker);
				}
				// Cleared first so that a row 7 from an earlier load cannot pass the checks, and
				// cleared again at the end so later tests don't see this table.
				CSV.day.ms_table.Clear();
				Assert.Equal(loads, LoadAllFrom(root));
				if (loads)
				{
					Assert.Equal("Dawn, day one", CSV.day.Get(7).day_name);
					Assert.Equal("First light", CSV.day.Get(7).day_desc);
				}
			}
			finally
			{
				CSV.day.ms_table.Clear();
				Directory.Delete(root, true);
			}
		}
	}
}
