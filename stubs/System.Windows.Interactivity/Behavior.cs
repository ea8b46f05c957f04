// Stand-in for the unavailable System.Windows.Interactivity assembly: only what the editor uses.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/interactivity", "System.Windows.Interactivity")]

namespace System.Windows.Interactivity
{
	/// <summary>
	/// A behaviour that Interaction.Behaviors can attach to any element.
	/// </summary>
	public abstract class Behavior: DependencyObject
	{
		internal abstract void Attach(DependencyObject element);
	}

	/// <summary>
	/// A behaviour for elements of type T: AssociatedObject is the element, and OnAttached runs
	/// once it is set.
	/// </summary>
	public abstract class Behavior<T>: Behavior where T : DependencyObject
	{
		private T _AssociatedObject;

		protected T AssociatedObject
		{
			get
			{
				return _AssociatedObject;
			}
		}

		internal override void Attach(DependencyObject element)
		{
			_AssociatedObject = (T)element;
			OnAttached();
		}

		protected virtual void OnAttached()
		{
		}
	}
}
