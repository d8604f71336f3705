/*
 * Window that builds a ModellSelectionViewModel from a make, the models already selected and
 * optional vehicle classes, then binds it as DataContext. The public field lets the code that
 * opens the window reach the view model.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using MergedLookupLibrary;
using MergedLookupLibrary.DataModels;
using MobileLookupData.Enums;
using Carbon.WPF_FilterInput.ViewModels;

namespace Carbon.WPF_FilterInput.View
{
    /// <summary>
    /// Interaction logic for ModellSelection.xaml
    /// </summary>
    public partial class ModellSelection : Window
    {
        public ModellSelectionViewModel ModellSelectionViewModel;

        /// <summary>
        /// selectedVehicleClasses defaults to null and is passed to the view model unchanged.
        /// </summary>
        public ModellSelection(Make make, List<ModelWrapper> selectedModels,  List<VehicleClasses> selectedVehicleClasses = null)
        {
            InitializeComponent();
            ModellSelectionViewModel = new ModellSelectionViewModel(make, selectedModels, selectedVehicleClasses);
            DataContext = ModellSelectionViewModel;
        }
    }
}
