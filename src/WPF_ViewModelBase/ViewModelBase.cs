using System.Collections.Generic;
using System.ComponentModel;

namespace Carbon.WPF_ViewModelBase
{
	/// <summary>
	/// Base of the WPF view models: property values kept by name, PropertyChanged raised when a value changes.
	/// </summary>
	public abstract class ViewModelBase : INotifyPropertyChanged
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public event PropertyChangedEventHandler PropertyChanged;

		protected T GetProperty<T>(string name, T defaultValue)
		{
			object value;
			return values.TryGetValue(name, out value) ? (T) value : defaultValue;
		}

		protected void SetProperty<T>(string name, T value)
		{
			object old;
			if (values.TryGetValue(name, out old) && Equals(old, value))
			{
				return;
			}
			values[name] = value;
			OnPropertyChanged(name);
		}

		protected void OnPropertyChanged(string name)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}
	}
}
