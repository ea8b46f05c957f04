/*
 * Tests the configuration manager against a temporary loader file that is written fresh for each
 * test and deleted after it, since xUnit builds a new class instance per test and disposes it.
 * Each load goes through the platform bootstrapper the same way a real start does, so the file is
 * parsed once per Load call. Loading again after a save or a removal checks what actually reached
 * the disk.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

using CIO = Cal.CalIO;
using CWC = CalWinCOM;

namespace LevelsEditor.Tests
{
	public class ConfigurationTests: IDisposable
	{
		private string _LoaderPath = Path.GetTempFileName();

		public ConfigurationTests()
		{
			// Two families: a read-only 8-bit video one with codes 16 and 235, and an editable one
			// with an 8-bit PC variant and a 10-bit variant that sets only the top code 1023.
			File.WriteAllText(_LoaderPath, "<LevelsFamilies>" +
				"<LevelsFamily Name=\"Standard\" Edit=\"false\"><Levels BitDepth=\"8\" IsVideo=\"true\">16 235</Levels></LevelsFamily>" +
				"<LevelsFamily Name=\"Custom\" Edit=\"true\"><Levels BitDepth=\"8\" IsVideo=\"false\">0 128</Levels>" +
				"<Levels BitDepth=\"10\" IsVideo=\"false\">1023</Levels></LevelsFamily></LevelsFamilies>");
		}

		public void Dispose()
		{
			File.Delete(_LoaderPath);
		}

		// As the view model builds it.
		private CIO.ConfigurationManager Load()
		{
			CWC.WinCOM_Bootstrapper platform = new CWC.WinCOM_Bootstrapper(new CIO.LoaderInfo(_LoaderPath), "tester", DateTime.Now);
			return new CIO.Bootstrapper(platform, new SynchronizationContext()).ConfigManager;
		}

		/// <summary>
		/// Lists the indices of set flags in ascending order, so masks can be compared with plain
		/// arrays.
		/// </summary>
		private static int[] SetCodes(BitArray mask)
		{
			return Enumerable.Range(0, mask.Length).Where(i => mask[i]).ToArray();
		}

		[Fact]
		public void StartLoadsTheFamiliesOfTheLoaderFile()
		{
			CIO.ConfigurationManager manager = Load();

			Assert.Equal(new[] { "Standard", "Custom" }, manager.SupportedLevelOptions.Select(f => f.Name));
			Assert.False(manager.SupportedLevelOptions[0].Edit);
			Assert.True(manager.SupportedLevelOptions[1].Edit);
			CIO.CalLevels video = manager.SupportedLevelOptions[0].currentLevels[0];
			Assert.True(video.IsVideo);
			// The length 256 comes from BitDepth 8, not from the listed codes.
			Assert.Equal(256, video.PatternMask.Length);
			Assert.Equal(new[] { 16, 235 }, SetCodes(video.PatternMask));
			CIO.CalLevels tenBit = manager.SupportedLevelOptions[1].currentLevels[1];
			Assert.Equal(10, tenBit.BitDepth);
			Assert.False(tenBit.IsVideo);
			Assert.Equal(new[] { 1023 }, SetCodes(tenBit.PatternMask));
		}

		[Fact]
		public void SavedChangesAndAddedFamiliesLoadAgain()
		{
			CIO.ConfigurationManager manager = Load();
			CIO.CalLevelsFamily custom = manager.SupportedLevelOptions[1];
			custom.Name = "Renamed";
			// Changes the loaded mask in place; the save below writes it along with the rename, so
			// the reload expects 0, 7 and 128.
			custom.currentLevels[0].PatternMask[7] = true;
			CIO.CalLevelsFamily added = new CIO.CalLevelsFamily() { Name = "Untitled", Edit = true };
			added.currentLevels = new CIO.CalLevels[] { new CIO.CalLevels() { BitDepth = 8, IsVideo = true, PatternMask = new BitArray(256, false) } };
			// AddLevelFamily does not save, so only the explicit save makes the added family reach
			// the file.
			manager.AddLevelFamily(added);
			manager.SaveLevelsToDisk();

			CIO.ConfigurationManager reloaded = Load();
			Assert.Equal(new[] { "Standard", "Renamed", "Untitled" }, reloaded.SupportedLevelOptions.Select(f => f.Name));
			Assert.Equal(new[] { 0, 7, 128 }, SetCodes(reloaded.SupportedLevelOptions[1].currentLevels[0].PatternMask));
			Assert.Equal(new[] { 1023 }, SetCodes(reloaded.SupportedLevelOptions[1].currentLevels[1].PatternMask));
			Assert.True(reloaded.SupportedLevelOptions[2].Edit);
			// An all-false mask is written as an empty Levels element and loads back with no codes
			// set.
			Assert.Empty(SetCodes(reloaded.SupportedLevelOptions[2].currentLevels[0].PatternMask));
		}

		[Fact]
		public void RemovalLastsAfterLoadingAgain()
		{
			CIO.ConfigurationManager manager = Load();
			// RemoveLevelFamily saves at once, so a fresh load with no explicit save shows the
			// removal.
			manager.RemoveLevelFamily(manager.SupportedLevelOptions[0]);

			Assert.Equal(new[] { "Custom" }, Load().SupportedLevelOptions.Select(f => f.Name));
		}

		[Fact]
		public void MissingOrMalformedLoaderFileThrows()
		{
			// The first case has no file at all; the second has truncated XML that fails to parse.
			File.Delete(_LoaderPath);
			Assert.ThrowsAny<Exception>(() => Load());
			File.WriteAllText(_LoaderPath, "<LevelsFamilies><LevelsFamily Name=");
			Assert.ThrowsAny<Exception>(() => Load());
		}
	}
}
