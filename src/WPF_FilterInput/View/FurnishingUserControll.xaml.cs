/*
 * Code-behind for a filter user control. Each checkbox handler passes its event, together with the
 * combo box or items control it governs, to a new CheckUncheck helper. Two shared handlers
 * maintain combo boxes whose ItemsSource is a List<FeatureWrapperView>. When a drop-down opens
 * they strip entries flagged isVirtual and rebind the list. When it closes they strip a leading
 * null and the virtual entries, insert the value from
 * FeatureWrapperHelper.CreateSelectedDisplayValue at index 0 when it is non-null, and select index
 * 0. The list is edited in place, so whoever assigned ItemsSource sees the same changes.
 */
using Carbon.WPF_FilterInput.MasterCheckBox;
using Carbon.WPF_FilterInput.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Carbon.WPF_FilterInput.View
{
    /// <summary>
    /// Interaction logic for FurnishingUserControll.xaml
    /// </summary>
    public partial class FurnishingUserControll : UserControl
    {
        public FurnishingUserControll()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Each switch handler creates its own CheckUncheck, so nothing carries over between
        /// events; only the target control differs from one handler to the next.
        /// </summary>
        private void AirbagsIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck checkUncheck = new CheckUncheck();
            checkUncheck.CheckAndUncheckReference(sender, e, AirbagsComboBox);
                  
        }

        private void BreakdownServicIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck checkUncheck = new CheckUncheck();
            checkUncheck.CheckAndUncheckReference(sender, e, BreakdownServicComboBox);
        }

        private void InteriorTypeIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck checkUncheck = new CheckUncheck();
            checkUncheck.CheckAndUncheckReference(sender, e, InteriorTypeComboBox);
        }

        private void DrivingCabsIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck checkUncheck = new CheckUncheck();
            checkUncheck.CheckAndUncheckReference(sender, e, DrivingCabsComboBox);
        }

        private void WheelFormulaIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck checkUncheck = new CheckUncheck();
            checkUncheck.CheckAndUncheckReference(sender, e, WheelFormulaComboBox);
        }

        private void HydraulicInstallationsIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck checkUncheck = new CheckUncheck();
            checkUncheck.CheckAndUncheckReference(sender, e, HydraulicInstallationsComboBox);
        }

        private void SpeedControlsIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck checkUncheck = new CheckUncheck();
            checkUncheck.CheckAndUncheckReference(sender, e, SpeedControlsComboBox);
        }

        private void SlidingdoorTypesIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck checkUncheck = new CheckUncheck();
            checkUncheck.CheckAndUncheckReference(sender, e, SlidingdoorTypesComboBox);
        }

        private void DaytimeRunningLampsIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck checkUncheck = new CheckUncheck();
            checkUncheck.CheckAndUncheckReference(sender, e, DaytimeRunningLampsComboBox);
        }

        private void HeadlightTypesIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck checkUncheck = new CheckUncheck();
            checkUncheck.CheckAndUncheckReference(sender, e, HeadlightTypesComboBox);
        }

        private void BendinglightTypesIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck checkUncheck = new CheckUncheck();
            checkUncheck.CheckAndUncheckReference(sender, e, BendinglightTypesComboBox);
        }

        private void BatteriesIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck checkUncheck = new CheckUncheck();
            checkUncheck.CheckAndUncheckReference(sender, e, BatteriesComboBox);
        }

        private void TrailerCouplingTypesIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck checkUncheck = new CheckUncheck();
            checkUncheck.CheckAndUncheckReference(sender, e, TrailerCouplingTypesComboBox);
        }

        private void ExteriorColorIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck checkUncheck = new CheckUncheck();
            checkUncheck.CheckAndUncheckReference(sender, e, ExteriorColorComboBox);
        }

        /// <summary>
        /// Radio, ParkingAssist and Features pass an ItemsControl rather than a ComboBox; ComboBox
        /// derives from ItemsControl, so the helper's third parameter must accept the base type.
        /// </summary>
        private void RadioIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck checkUncheck = new CheckUncheck();
            checkUncheck.CheckAndUncheckReference(sender, e, RadioItemsControl);
        }

        private void ParkingAssistIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck checkUncheck = new CheckUncheck();
            checkUncheck.CheckAndUncheckReference(sender, e, ParkingAssistItemsControl);
        }

        private void FeaturesIsCheckedSwitch(object sender, RoutedEventArgs e)
        {
            CheckUncheck checkUncheck = new CheckUncheck();
            checkUncheck.CheckAndUncheckReference(sender, e, FeaturesItemsControl);
        }

        /// <summary>
        /// A sender that is not a ComboBox is ignored. If ItemsSource is not a
        /// List&lt;FeatureWrapperView&gt;, the list is left alone but the selection is still
        /// cleared.
        /// </summary>
        private void DropDownOpened(object sender, EventArgs e)
        {
            ComboBox theComboBox = sender as ComboBox;
            if (theComboBox != null)
            {
                var theList = theComboBox.ItemsSource as List<FeatureWrapperView>;
                if (theList != null)
                {
                    // FindAll returns a separate list, so removing from theList inside this loop
                    // does not break the enumeration; enumerating theList itself while removing
                    // would throw.
                    foreach (var item in theList.FindAll(x => x.isVirtual.Equals(true)))
                    {
                        theList.Remove(item);

                    }
                    // List<T> raises no change notifications, and assigning the same reference
                    // again does not count as a property change. Setting null first forces the
                    // combo box to rebuild its items from the edited list.
                    theComboBox.ItemsSource = null;
                    theComboBox.ItemsSource = theList;
                }
                // Clears the entry selected on close, so the open list shows no selection.
                theComboBox.SelectedItem = null;
            }

        }

        /// <summary>
        /// Mirrors DropDownOpened on the closing side and rebuilds the entry shown in the closed
        /// box.
        /// </summary>
        private void DropDownClosed(object sender, EventArgs e)
        {
            ComboBox theComboBox = sender as ComboBox;
            if (theComboBox != null)
            {
                var theList = theComboBox.ItemsSource as List<FeatureWrapperView>;
                if (theList != null)
                {
                    // The Count check keeps an empty list from throwing on index 0; only a null at
                    // the head is removed, and nulls elsewhere stay.
                    if (theList.Count > 0 && theList[0] == null)
                        theList.RemoveAt(0);

                    // Virtual entries, including one inserted by an earlier close, are removed so
                    // they do not pile up across repeated opens and closes.
                    foreach (var item in theList.FindAll(x => x.isVirtual.Equals(true)))
                    {
                        theList.Remove(item);
                    }

                    // The helper is called twice: once to test for null and once for the inserted
                    // value. For example, if [A, B] yields a value V, the list becomes [V, A, B];
                    // if it yields null, the list stays [A, B].
                    if (FeatureWrapperHelper.CreateSelectedDisplayValue(theList) != null)
                        theList.Insert(0, FeatureWrapperHelper.CreateSelectedDisplayValue(theList));
                }
                // Selects whatever now sits first: the inserted value if there is one, otherwise
                // the first real entry.
                theComboBox.SelectedIndex = 0;
            }
        }
    }
}
