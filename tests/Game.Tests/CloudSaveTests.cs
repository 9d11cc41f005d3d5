using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CloudSaveTests
	{
		// ServicesDataMethod zips the save folder for upload; a download is unzipped and moved back
		// over the save folder as HttpTest.analysisRec and GMPanel's DownFileEvent do.
		[Fact]
		public void SaveFolderComesBackFromItsZip()
		{
			using (GameScene.Boot())
			{
				PlayerData.Me.SaveFile();
				string save = GameFilePath.GetfilePath("FileSave.txt");
				string slot = GameFilePath.GetfilePath("1/HeroFile.txt");
				File.WriteAllText(slot, "slot one");
				byte[] saved = File.ReadAllBytes(save);
				File.WriteAllText(Path.Combine(GameFilePath.GetUnZipPath(), "old.txt"), "an earlier download");

				PlayerData.Me.IsOpenServiceSystem = true;
				ServicesDataMethod.Me.ZipFileToUp();
				Stopwatch wait = Stopwatch.StartNew();
				while (!File.Exists(GameFilePath.GetZipPath()) && wait.ElapsedMilliseconds < 10000)
				{
					Host.Step();
				}
				using (ZipArchive zip = ZipFile.OpenRead(GameFilePath.GetZipPath()))
				{
					// The work folders (and the archive itself) stay out of the archive.
					Assert.DoesNotContain(zip.Entries, e => e.FullName.Contains("Zip/"));
				}

				File.Delete(save);
				File.WriteAllText(slot, "changed");
				FileCompression comp = new FileCompression();
				Assert.True(comp.UnZip(GameFilePath.GetZipPath(), GameFilePath.GetUnZipPath(), false));
				Assert.True(comp.MoveFolder(GameFilePath.GetMoveFloderPath(), GameFilePath.GetFileParPath()));

				Assert.Equal(saved, File.ReadAllBytes(save));
				Assert.Equal("slot one", File.ReadAllText(slot));
				Assert.Empty(Host.Errors);
			}
		}
	}
}
