/*
 * Creates the view model from Loader.ccfx in the current working directory, binds it as the
 * DataContext, and passes the add, save and remove button clicks to the view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace CalUI
{
	/// <summary>
	/// Interaction logic for MainEditor.xaml
	/// </summary>
	public partial class MainEditor : Window
	{
		LevelsMainEditorVM mainVM;

		public MainEditor()
		{
			this.InitializeComponent();

			string loaderXML_Path = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "Loader.ccfx");
			mainVM = new LevelsMainEditorVM(loaderXML_Path);
			this.DataContext = mainVM;

			GetPercentStrings();
		}

		/// <summary>
		/// Builds comma-separated lists of GetBitFromPercent results for each whole percentage from
		/// 1 to 109 for 8- and 10-bit video, and from 1 to 100 for PC. Each list starts with a
		/// fixed first entry.
		/// </summary>
		private void GetPercentStrings()
		{
			string eightBit_PC = "0";
			string eightBit_Video = "16";
			string tenBit_PC = "0";
			string tenBit_Video = "64";
			for( int i=1; i<110; i++ )
			{
				if( i <= 100 )
				{
					eightBit_PC = eightBit_PC + ", " + Cal.CalIO.Utility.GetBitFromPercent(i, true, false);
					tenBit_PC = tenBit_PC + ", " + Cal.CalIO.Utility.GetBitFromPercent(i, false, false);
				}
				eightBit_Video = eightBit_Video + ", " + Cal.CalIO.Utility.GetBitFromPercent(i, true, true);
				tenBit_Video = tenBit_Video + ", " + Cal.CalIO.Utility.GetBitFromPercent(i, false, true);
			}
		}

		private void AddLevelsClick(object sender, RoutedEventArgs e)
		{
			mainVM.AddNewLevelsFamily();
		}

		private void SaveCurrentLevel(object sender, RoutedEventArgs e)
		{
			mainVM.SaveLevelsFamily();
		}

		private void RemoveCurrentLevel(object sender, RoutedEventArgs e)
		{
			mainVM.RemoveCurrentLevel();
		}

	}
}
