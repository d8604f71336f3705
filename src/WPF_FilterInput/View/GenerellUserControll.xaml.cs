/*
 * Code-behind for a filter user control with three jobs. Each checkbox handler passes its own
 * combo box to a CheckUncheck helper. The exclusion checkbox handler passes the clicked model to
 * FilterManagerViewModel.SetExclusion. Two drop-down handlers rework a combo box's
 * List<FeatureWrapperView> item source in place. On opening, entries flagged isVirtual are
 * stripped and the selection is cleared. On closing, a leading null and the virtual entries are
 * stripped, an entry built by FeatureWrapperHelper from the rest is put at the front, and index 0
 * is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Carbon.WPF_FilterInput.ViewModels;
using MergedLookupLibrary;
using MergedLookupLibrary.DataModels;
using Carbon.WPF_FilterInput.MasterCheckBox;
using LookupLoader;

namespace Carbon.WPF_FilterInput.View
{
    public partial class GenerellUserControll : UserControl
    {
        public GenerellUserControll()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The seven IsCheckedSwitch handlers differ only in the combo box they pass, and each one
        /// builds a fresh CheckUncheck for every event.
        /// </summary>
        private void ClimaIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck check = new CheckUncheck();
            check.CheckAndUncheckReference(sender, e, ClimaComboBox);
        }

        private void FuelIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck check = new CheckUncheck();
            check.CheckAndUncheckReference(sender, e, FuelComboBox);
        }

        private void VehicleIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck check = new CheckUncheck();
            check.CheckAndUncheckReference(sender, e, VehicleComboBox);
        }

        private void GearIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck check = new CheckUncheck();
            check.CheckAndUncheckReference(sender, e, GearComboBox);
        }

        private void DoorcountIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck check = new CheckUncheck();
            check.CheckAndUncheckReference(sender, e, DoorcountComboBox);
        }

        private void EmissionClassIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck check = new CheckUncheck();
            check.CheckAndUncheckReference(sender, e, EmissionClassComboBox);
        }

        private void EmissionStickerIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck check = new CheckUncheck();
            check.CheckAndUncheckReference(sender, e, EmissionStickerComboBox);
        }

        /// <summary>
        /// A model ticked or cleared in the exclusion list goes to the view model, which keeps
        /// modellausschluss in step.
        /// </summary>
        private void ExclusionClick(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            // The checkbox's DataContext must be a KeyValuePair<HierarchicalLookupData, bool>, or
            // this cast throws; below, an indeterminate (null) IsChecked counts as false.
            var model = (KeyValuePair<HierarchicalLookupData, bool>)checkBox.DataContext;
            ((FilterManagerViewModel)DataContext).SetExclusion(model.Key, checkBox.IsChecked == true);
        }

        private void DropDownOpened(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            if (comboBox != null)
            {
                // Any other ItemsSource type, or none, skips the list work, but the selection is
                // still cleared.
                var list = comboBox.ItemsSource as List<FeatureWrapperView>;

                if (list != null)
                {
                    // FindAll returns a separate list, so removing from the original inside this
                    // loop does not disturb the enumeration.
                    foreach (FeatureWrapperView featureWrapperView in list.FindAll(x => x.isVirtual.Equals(true)))
                    {
                        list.Remove(featureWrapperView);
                    }

                    // List<T> sends no change notifications, so the source is detached and
                    // reattached to make the ComboBox rebuild its items from the edited list.
                    comboBox.ItemsSource = null;
                    comboBox.ItemsSource = list;
                }

                comboBox.SelectedItem = null;
            }
        }

        private void DropDownClosed(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;

            if (comboBox != null)
            {
                var list = comboBox.ItemsSource as List<FeatureWrapperView>;

                if (list != null)
                {
                    // A null in the first slot is dropped before the virtual entries, so a new
                    // front entry is not stacked on top of it.
                    if (list.Count > 0 && list[0] == null)
                    {
                        list.RemoveAt(0);
                    }

                    foreach (FeatureWrapperView featureWrapperView in list.FindAll(x => x.isVirtual.Equals(true)))
                    {
                        list.Remove(featureWrapperView);
                    }

                    // The helper is called twice, once for the test and once for the insert. The
                    // entry goes in only when the result is not null.
                    if (FeatureWrapperHelper.CreateSelectedDisplayValue(list) != null)
                    {
                        list.Insert(0, FeatureWrapperHelper.CreateSelectedDisplayValue(list));
                    }                    
                }

                // With an inserted entry this selects it. Otherwise it selects the first remaining
                // item, or nothing if the list is empty.
                comboBox.SelectedIndex = 0;                
            }
        }
    }
}
