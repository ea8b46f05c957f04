/*
 * Backs the levels editing window through WPF data binding. It keeps a selected levels family from
 * the configuration manager, an editable name, a text list of levels, the chosen view notation and
 * the save scope. Choosing a family fills the name and the text from the family's first levels
 * entry. Choosing another notation rewrites the existing text through StringsToBits, so that text
 * is the one piece of state shared by loading, switching and saving. Saving turns the text back
 * into percentages, rebuilds 8- and 10-bit PC and video masks, stores them on the family and has
 * the configuration manager write to disk.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.ComponentModel;
using System.Windows;

using CWC = CalWinCOM;
using CAP = CalAppPlatform;
using CIO = Cal.CalIO;

namespace CalUI
{
	public class LevelsMainEditorVM: INotifyPropertyChanged
	{
		private ViewEditStuct[] _ViewOptions;
		private LevelsSaveStuct[] _LevelsSaveOptions;
		private CIO.Bootstrapper theLoader;
		private CIO.CalLevelsFamily _CurrentLevelFamily;
		/// <summary>
		/// These two fields are public, so writing them directly skips the option checks and
		/// notifications of their properties.
		/// </summary>
		public ViewEditStuct _CurrentViewEditOption;
		public LevelsSaveStuct _CurrentLevelsSaveOption;
		private bool _IsDescribedAsPercentage = true;
		private string _EditLevelsName = "";
		private string _LevelsAsString;

		public event PropertyChangedEventHandler PropertyChanged;

		public LevelsMainEditorVM(string loaderXML_Path)
		{
			// The WinCOM bootstrapper gets the loader file path, the current Windows user name and
			// the current time. The CalIO bootstrapper wraps it with a dispatcher synchronization
			// context, and every later configuration call goes through its ConfigManager.
			CWC.WinCOM_Bootstrapper theWinComBootstrapper = new CWC.WinCOM_Bootstrapper(new CIO.LoaderInfo(loaderXML_Path), 
				System.Environment.UserName, DateTime.Now);

			theLoader = new CIO.Bootstrapper(theWinComBootstrapper, new System.Windows.Threading.DispatcherSynchronizationContext());

			_ViewOptions = new ViewEditStuct[]{ 
				new ViewEditStuct(){Name = "Percentage", Type = ViewEditType.Percentage },
				new ViewEditStuct(){Name = "8 Bit Video", Type = ViewEditType.EightBit_Video },
				new ViewEditStuct(){Name = "8 Bit PC", Type = ViewEditType.EightBit_PC }
			};
			// The notation is set before any family is chosen, because loading a family formats
			// its text by CurrentViewEditOption.Type.
			CurrentViewEditOption = _ViewOptions[0];

			_LevelsSaveOptions = new LevelsSaveStuct[]{ 
				new LevelsSaveStuct(){Name = "Video and PC Levels", Type = LevelsSaveType.VideoPlusPC },
				new LevelsSaveStuct(){Name = "Video Levels", Type = LevelsSaveType.Video },
				new LevelsSaveStuct(){Name = "PC Levels", Type = LevelsSaveType.PC }
			};
			CurrentLevelsSaveOption = _LevelsSaveOptions[0];

			// With no supported families, nothing is selected and the name and level text keep
			// their initial values until a family is added.
			if( theLoader.ConfigManager.SupportedLevelOptions.Count > 0 )
			{
				CurrentLevelFamily = theLoader.ConfigManager.SupportedLevelOptions[0];
			}
		}

		public CIO.ConfigurationManager ConfigManager
		{
			get
			{
				return theLoader.ConfigManager;
			}
		}

		public bool IsDescribedAsPercentage
		{
			get
			{
				return _IsDescribedAsPercentage;
			}
			set
			{
				if( _IsDescribedAsPercentage != value )
				{
					_IsDescribedAsPercentage = value;
					OnPropertyChanged("IsDescribedAsPercentage");
				}
			}
		}

		public CIO.CalLevelsFamily CurrentLevelFamily
		{
			get
			{
				return _CurrentLevelFamily;
			}
			set
			{
				// A null value keeps the current family but still raises the notification, so
				// bound controls read the kept value back.
				if( value != null )
				{
					if( value != _CurrentLevelFamily )
					{
						_CurrentLevelFamily = value;
						// The name and text are refreshed before the notification, so listeners of
						// CurrentLevelFamily already see the new family's content.
						SetToCurrentLevelFamily();
						OnPropertyChanged("CurrentLevelFamily");
					}
				}
				else
				{
					OnPropertyChanged("CurrentLevelFamily");
				}
			}
		}
		
		public ViewEditStuct[] ViewEditOptions
		{
			get
			{
				return _ViewOptions;
			}
		}

		public ViewEditStuct CurrentViewEditOption
		{
			get
			{
				return _CurrentViewEditOption;
			}
			set
			{
				// Contains uses default equality, so only a value equal to one of the three
				// built-in options is accepted; anything else just announces the current option
				// again.
				if( ViewEditOptions.Contains(value) )
				{
					if (_CurrentViewEditOption.Name != value.Name )
					{
						// This runs before the field is replaced, so the old notation is still
						// known. For example, going from Percentage to 8 Bit PC passes the
						// percentage text to Get8BitPC_String with Percentage as its source type.
						SwitchContent(_CurrentViewEditOption.Type, value.Type);
						_CurrentViewEditOption = value;
						OnPropertyChanged("CurrentViewEditOption");
					}
				}
				else
				{
					OnPropertyChanged("CurrentViewEditOption");
				}
			}
		}

		public LevelsSaveStuct[] LevelsSaveOptions
		{
			get
			{
				return _LevelsSaveOptions;
			}
		}
		
		public LevelsSaveStuct CurrentLevelsSaveOption
		{
			get
			{
				return _CurrentLevelsSaveOption;
			} 
			set
			{
				if( LevelsSaveOptions.Contains(value) )
				{
					if( _CurrentLevelsSaveOption.Name != value.Name )
					{
						_CurrentLevelsSaveOption = value;
					}
					// Unlike the other setters, an accepted option raises the notification even
					// when it has the same name as the current one.
					OnPropertyChanged("CurrentLevelsSaveOption");
				}
				else
				{
					OnPropertyChanged("CurrentLevelsSaveOption");
				}
			}
		}

		public string EditLevelsName
		{
			get
			{
				return _EditLevelsName;
			}
			set
			{
				// A null value is ignored with no notification.
				if( value != null )
				{
					if( value != _EditLevelsName )
					{
						_EditLevelsName = value;
						OnPropertyChanged("EditLevelsName");
					}
				}
			}
		}

		public string LevelsAsString
		{
			get
			{
				return _LevelsAsString;
			}
			set
			{
				if( _LevelsAsString != value )
				{
					_LevelsAsString = value;
					OnPropertyChanged("LevelsAsString");
				}
			}
		}

		private void SetToCurrentLevelFamily()
		{
			// Read-only families get a suffix on their name. SaveLevelsFamily returns early for
			// them, so the suffixed name is never written back.
			if( CurrentLevelFamily.Edit )
			{
				EditLevelsName = CurrentLevelFamily.Name;
			}
			else
			{
				EditLevelsName = CurrentLevelFamily.Name + " (Read Only)";
			}

			SetLevelsStringFromCurrentFamily();
		}

		private void SetLevelsStringFromCurrentFamily()
		{
			// Only the first levels entry is shown. After a save that includes PC, that entry is
			// the 8-bit PC mask; after a video-only save, it is the 8-bit video mask.
			string tempPercentages = GetPercentages(CurrentLevelFamily.currentLevels[0]);
			// The text is always built as percentages first, so the 8-bit cases pass Percentage as
			// the source notation.
			switch (this.CurrentViewEditOption.Type)
			{
				case ViewEditType.Percentage:
					LevelsAsString = tempPercentages;
					break;
				case ViewEditType.EightBit_PC:
					LevelsAsString = StringsToBits.Get8BitPC_String(tempPercentages, ViewEditType.Percentage);
					break;
				case ViewEditType.EightBit_Video:
					LevelsAsString = StringsToBits.Get8BitVideoString(tempPercentages, ViewEditType.Percentage);
					break;
			}
		}

		private void SwitchContent(ViewEditType oldType, ViewEditType newType)
		{
			// The current text is converted from oldType rather than reloaded from the family, so
			// unsaved edits carry over into the new notation.
			switch (newType)
			{
				case ViewEditType.Percentage:
					LevelsAsString = StringsToBits.GetPercentageString(LevelsAsString, oldType);
					break;
				case ViewEditType.EightBit_PC:
					LevelsAsString = StringsToBits.Get8BitPC_String(LevelsAsString, oldType);
					break;
				case ViewEditType.EightBit_Video:
					LevelsAsString = StringsToBits.Get8BitVideoString(LevelsAsString, oldType);
					break;
			}
		}

		private string GetPercentages(CIO.CalLevels theLevels)
		{
			string returnString = "";

			BitArray thePatternMask = theLevels.PatternMask;
			// Each set bit index becomes one rounded percentage, using whether the bit depth is 8
			// and the video flag. Two set bits give the first percentage, then the default list
			// separator and a space, then the second. An all-clear mask gives an empty string.
			for (int i = 0; i < thePatternMask.Length; i++)
			{
				if(thePatternMask[i])
				{
					if( returnString == "" )
					{
						returnString = CIO.Utility.GetPercentRoundedFromBit(i, (theLevels.BitDepth == 8), theLevels.IsVideo).ToString();
					}
					else
					{
						returnString = returnString + StringsToBits.DefaultListSeparator + " " + CIO.Utility.GetPercentRoundedFromBit(i, (theLevels.BitDepth == 8), theLevels.IsVideo).ToString();
					}
				}
			}
			return returnString;
		}

		public void AddNewLevelsFamily()
		{
			// A new family is editable, is named Untitled, and has one 8-bit video entry with all
			// 256 bits clear, so its level text loads as an empty string. It is registered with
			// the configuration manager and then selected.
			CIO.CalLevelsFamily tempFamily = new CIO.CalLevelsFamily();
			tempFamily.Name = "Untitled";
			tempFamily.Edit = true;
			tempFamily.currentLevels = new CIO.CalLevels[] { 
				new CIO.CalLevels(){BitDepth = 8, IsVideo = true, PatternMask = new BitArray(256, false)}};
			ConfigManager.AddLevelFamily(tempFamily);
			CurrentLevelFamily = tempFamily;
		}

		public void SaveLevelsFamily()
		{
			if( (CurrentLevelFamily == null) || (CurrentLevelFamily.Edit == false) )
				return;
			// The name is copied before parsing, so if parsing fails and the method returns, the
			// family in memory still carries the edited name.
			CurrentLevelFamily.Name = this.EditLevelsName;

			double[] newLevels = new double[]{};
			try
			{
				// The text is converted from the current notation into percentages and then split
				// into numbers. Any exception in either step ends the save with no message and no
				// disk write.
				newLevels = StringsToBits.StringToDoubleArray(StringsToBits.GetPercentageString(LevelsAsString, CurrentViewEditOption.Type));
			}
			catch
			{
				return;
			}

			// The 8-bit masks have 256 bits and the 10-bit masks 1024, indexed by
			// GetBitFromPercent; each value marks one bit in every mask whose range it fits.
			BitArray tempPCEight = new BitArray(256, false);
			BitArray tempVideoEight = new BitArray(256, false);
			BitArray tempPCTen = new BitArray(1024, false);
			BitArray tempVideoTen = new BitArray(1024, false);

			// The save option only decides which variants may be built; an out-of-range value
			// below can still drop one.
			bool includePC = (this.CurrentLevelsSaveOption.Type == LevelsSaveType.PC) || (this.CurrentLevelsSaveOption.Type == LevelsSaveType.VideoPlusPC);
			bool includeVideo = (this.CurrentLevelsSaveOption.Type == LevelsSaveType.Video) || (this.CurrentLevelsSaveOption.Type == LevelsSaveType.VideoPlusPC);

			for( int i=0; i<newLevels.Length; i++ )
			{
				// Video accepts 0 to 110 and PC accepts 0 to 100, so a value of 105 marks both
				// video masks but drops PC. The first out-of-range value for a variant clears its
				// flag and shows one message; later ones show nothing more because the flag is
				// already false.
				if( (newLevels[i] < 0.0) || (newLevels[i] > 110.0) )
				{
					if(includeVideo==true)
					{
						includeVideo = false;
						if( newLevels[i] < 0.0 )
							MessageBox.Show("Could not create video levels. Values below 0% present");
						if( newLevels[i] > 110.0 )
						    MessageBox.Show("Could not create video levels. Values above 109% present");
					}
				}
				else
				{
					tempVideoEight[CIO.Utility.GetBitFromPercent(newLevels[i], true, true)] = true;
					tempVideoTen[CIO.Utility.GetBitFromPercent(newLevels[i], false, true)] = true;
				}

				if( (newLevels[i] < 0.0) || (newLevels[i] > 100.0) )
				{
					if(includePC==true)
					{
						includePC = false;
						if( newLevels[i] < 0.0 )
							MessageBox.Show("Could not create PC levels. Values below 0% present");
						if( newLevels[i] > 100.0 )
						    MessageBox.Show("Could not create PC levels. Values above 100% present");
					}
				}
				else
				{
					tempPCEight[CIO.Utility.GetBitFromPercent(newLevels[i], true, false)] = true;
					tempPCTen[CIO.Utility.GetBitFromPercent(newLevels[i], false, false)] = true;
				}
			}

			// Entries are stored in the order PC 8-bit, PC 10-bit, video 8-bit, video 10-bit.
			List<CIO.CalLevels> tempLevelsArray = new List<CIO.CalLevels>();
			if( includePC == true )
			{
				tempLevelsArray.Add(new CIO.CalLevels(){BitDepth = 8, IsVideo = false, PatternMask = tempPCEight});
				tempLevelsArray.Add(new CIO.CalLevels(){BitDepth = 10, IsVideo = false, PatternMask = tempPCTen});
			}

			if( includeVideo == true )
			{
				tempLevelsArray.Add(new CIO.CalLevels(){BitDepth = 8, IsVideo = true, PatternMask = tempVideoEight});
				tempLevelsArray.Add(new CIO.CalLevels(){BitDepth = 10, IsVideo = true, PatternMask = tempVideoTen});
			}
			// When both variants were dropped, the family keeps its levels and nothing is written
			// to disk.
			if (includePC || includeVideo)
			{
				// The whole array is replaced, so any variant left out of this save is removed
				// from the family.
				CurrentLevelFamily.currentLevels = tempLevelsArray.ToArray();
				ConfigManager.SaveLevelsToDisk();
				MessageBox.Show("Levels Saved");
			}
		}

		public void RemoveCurrentLevel()
		{
			ConfigManager.RemoveLevelFamily(CurrentLevelFamily);
			// Selection moves to the first remaining family; with none left, no family is current.
			_CurrentLevelFamily = null;
			// The field was cleared just above, so any non-null result passes the setter's
			// inequality check and its name and text are reloaded.
			CurrentLevelFamily = ConfigManager.SupportedLevelOptions.FirstOrDefault();
		}

		public virtual void OnPropertyChanged(string propertyName)
		{
			// The handler is copied to a local, so a subscriber detaching between the check and
			// the call cannot leave a null to invoke.
			PropertyChangedEventHandler handler = PropertyChanged;
			if( handler != null )
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

	}
}
