// Stand-in for the unavailable System.Windows.Interactivity assembly: only what the editor uses.
namespace System.Windows.Interactivity
{
	/// <summary>
	/// The attached property Behaviors: a style's Setter gives it one behaviour, which is
	/// attached to each element the style sets it on.
	/// </summary>
	public static class Interaction
	{
		public static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached("Behaviors",
			typeof(Behavior), typeof(Interaction), new PropertyMetadata(null, OnBehaviorsChanged));

		public static Behavior GetBehaviors(DependencyObject element)
		{
			return (Behavior)element.GetValue(BehaviorsProperty);
		}

		public static void SetBehaviors(DependencyObject element, Behavior value)
		{
			element.SetValue(BehaviorsProperty, value);
		}

		private static void OnBehaviorsChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
		{
			if( e.NewValue != null )
			{
				((Behavior)e.NewValue).Attach(element);
			}
		}
	}
}
