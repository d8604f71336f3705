using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Carbon.WPF_FilterInput.ViewModels;

namespace Carbon.WPF_FilterInput.MasterCheckBox
{
	/// <summary>
	/// The tick handling of a feature list: the entry whose box changed is handed to
	/// FeatureWrapperHelper.CheckAndUncheck with the list of its combo box or items control.
	/// </summary>
	public class CheckUncheck
	{
		public void CheckAndUncheckReference(object sender, RoutedEventArgs e, ItemsControl itemsControl)
		{
			CheckBox checkBox = sender as CheckBox;
			FeatureWrapperView changed = checkBox != null ? checkBox.DataContext as FeatureWrapperView : null;
			List<FeatureWrapperView> list = itemsControl.ItemsSource as List<FeatureWrapperView>;
			if (changed != null && list != null)
			{
				changed.IsChecked = checkBox.IsChecked == true;
				FeatureWrapperHelper.CheckAndUncheck(list, changed);
			}
		}
	}
}
