using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace LevelsEditor
{
    /// <summary>
    /// Filters each typed fragment before the TextBox inserts it.
    /// </summary>
    public class TextBoxInputBehavior : Behavior<TextBox>
    {
		public static readonly DependencyProperty PatternProperty = DependencyProperty.Register("Pattern",
		    typeof(String), typeof(TextBoxInputBehavior), new PropertyMetadata(null));

		public static readonly DependencyProperty AcceptsListSeparatorProperty = DependencyProperty.Register("AcceptsListSeparator",
		    typeof(Boolean), typeof(TextBoxInputBehavior), new PropertyMetadata(true));

		public static readonly DependencyProperty AcceptsDecimalSeparatorProperty = DependencyProperty.Register("AcceptsDecimalSeparator",
		    typeof(Boolean), typeof(TextBoxInputBehavior), new PropertyMetadata(true));

        public String Pattern
        {
            get { return (String)GetValue(PatternProperty); }
            set { SetValue(PatternProperty, value); }
        }

        public Boolean AcceptsListSeparator
        {
            get { return (Boolean)GetValue(AcceptsListSeparatorProperty); }
            set { SetValue(AcceptsListSeparatorProperty, value); }
		}

        public Boolean AcceptsDecimalSeparator
        {
            get { return (Boolean)GetValue(AcceptsDecimalSeparatorProperty); }
            set { SetValue(AcceptsDecimalSeparatorProperty, value); }
		}


        protected override void OnAttached()
        {
			// preview because we are trying to switch things before they happen
			AssociatedObject.PreviewTextInput += AssociatedObject_PreviewTextInput;

			// The editor window's style always supplies Pattern, so this default applies only
			// where none is set.
			if (String.IsNullOrEmpty(Pattern))
			{
				// determine pattern using decimal separator setting
				// this pattern catches one digit or more.  If the decimal separator is entered, it must be followed by at least 1 digit
				Pattern = @"^(0|[1-9]\d*)" + @"(\" + CalUI.StringsToBits.DefaultDecimalSeparator + @"\d+)?$";
			}
		}

		/// <summary>
		/// e.Text holds only the newly typed text, not the box's whole content. With "^[\d .,]+$",
		/// "5" or "," passes and "a" is rejected.
		/// </summary>
		private void AssociatedObject_PreviewTextInput(Object sender, TextCompositionEventArgs e)
        {
			// Separators are accepted before the pattern check, so they pass even when Pattern
			// excludes them.
			if (this.AcceptsListSeparator && CalUI.StringsToBits.IsListSeparator(e.Text))
			{
				// this is a list separator, and they are allowed
				return;
			}

			if (this.AcceptsDecimalSeparator && CalUI.StringsToBits.IsDecimalSeparator(e.Text))
			{
				// this is a decimal separator, and they are allowed
				return;
			}

			if (!Regex.IsMatch(e.Text, Pattern))
			{
				// Marking the event handled stops the text from reaching the TextBox.
				e.Handled = true;
			}
        }
    }
}
