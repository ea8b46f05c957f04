/*
 * Loads the levels families from the loader file's XML into an observable collection and writes
 * the whole collection back. The constructor reads each LevelsFamily child of the root and each
 * Levels child of a family, turning its space-separated code list into a mask of 2^BitDepth flags.
 * SaveLevelsToDisk does the reverse, rewriting the file from the collection in its current order.
 * Changes to families or masks in the collection reach the file only through a save:
 * RemoveLevelFamily runs one itself, while AddLevelFamily leaves it to the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Cal.CalIO
{
	/// <summary>
	/// The levels families of the loader file. The file is read when the manager is created;
	/// a missing or malformed file throws.
	/// </summary>
	public class ConfigurationManager
	{
		private LoaderInfo _LoaderInfo;
		private ObservableCollection<CalLevelsFamily> _SupportedLevelOptions = new ObservableCollection<CalLevelsFamily>();

		public ConfigurationManager(LoaderInfo loaderInfo)
		{
			_LoaderInfo = loaderInfo;
			// Only direct children of the root are read, and the root's own name is not checked.
			foreach( XElement familyElement in XDocument.Load(loaderInfo.FilePath).Root.Elements("LevelsFamily") )
			{
				CalLevelsFamily family = new CalLevelsFamily();
				family.Name = (string)familyElement.Attribute("Name");
				family.Edit = (bool)familyElement.Attribute("Edit");
				List<CalLevels> levels = new List<CalLevels>();
				foreach( XElement levelsElement in familyElement.Elements("Levels") )
				{
					CalLevels theLevels = new CalLevels();
					theLevels.BitDepth = (int)levelsElement.Attribute("BitDepth");
					theLevels.IsVideo = (bool)levelsElement.Attribute("IsVideo");
					// Mask length is 1 << BitDepth, so 8 bits gives 256 flags and 10 bits gives
					// 1024; a listed code past the end throws from the indexer.
					theLevels.PatternMask = new BitArray(1 << theLevels.BitDepth, false);
					// Splits on single spaces only and drops empty entries, so "0  128" gives two
					// codes; a repeated code just sets the same flag again.
					foreach( string code in levelsElement.Value.Split(' ', StringSplitOptions.RemoveEmptyEntries) )
					{
						theLevels.PatternMask[int.Parse(code, CultureInfo.InvariantCulture)] = true;
					}
					levels.Add(theLevels);
				}
				family.currentLevels = levels.ToArray();
				_SupportedLevelOptions.Add(family);
			}
		}

		public ObservableCollection<CalLevelsFamily> SupportedLevelOptions
		{
			get
			{
				return _SupportedLevelOptions;
			}
		}

		/// <summary>
		/// Adds the family in memory; the next save writes it.
		/// </summary>
		public void AddLevelFamily(CalLevelsFamily family)
		{
			_SupportedLevelOptions.Add(family);
		}

		public void RemoveLevelFamily(CalLevelsFamily family)
		{
			_SupportedLevelOptions.Remove(family);
			SaveLevelsToDisk();
		}

		public void SaveLevelsToDisk()
		{
			XElement root = new XElement("LevelsFamilies");
			foreach( CalLevelsFamily family in _SupportedLevelOptions )
			{
				XElement familyElement = new XElement("LevelsFamily", new XAttribute("Name", family.Name), new XAttribute("Edit", family.Edit));
				foreach( CalLevels theLevels in family.currentLevels )
				{
					// Set flags come out in ascending index order, so a mask with 0, 7 and 128 set
					// is written as "0 7 128". The mask length is not stored; on load it comes
					// again from BitDepth.
					IEnumerable<int> codes = Enumerable.Range(0, theLevels.PatternMask.Length).Where(i => theLevels.PatternMask[i]);
					familyElement.Add(new XElement("Levels", new XAttribute("BitDepth", theLevels.BitDepth),
						new XAttribute("IsVideo", theLevels.IsVideo), string.Join(" ", codes)));
				}
				root.Add(familyElement);
			}
			// Overwrites the loader file with the full collection.
			new XDocument(root).Save(_LoaderInfo.FilePath);
		}
	}
}
