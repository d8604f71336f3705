/*
 * Edits whether the current filter prices its filtered vehicles, through a dialog with one tick
 * box. The window creates its view model and makes it the binding source. The view model reads the
 * flag from the static current filter when it is built and writes each change straight back.
 * Because of that there is no apply step.
 */
using Carbon.WPF_FilterInput.ViewModels;
using Carbon.WPF_ViewModelBase;
using System.Windows;
using System.Windows.Controls;

namespace Carbon.WPF_FilterInput
{
    /// <summary>
    /// Interaction logic for FilterPricingWindow.xaml
    /// </summary>
    public partial class FilterPricingWindow : Window
    {
        public FilterPricingWindowViewModel ViewModel;
        public FilterPricingWindow()
        {
            ViewModel = new FilterPricingWindowViewModel();
            // The data context is set before the XAML loads, so bindings find the view model as
            // soon as they are created.
            DataContext = ViewModel;
            InitializeComponent();
        }

        /// <summary> The box writes through to the filter as it is ticked, so OK only closes the window. </summary>
        private void OkClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window opened with ShowDialog closes it and returns true
            // to the caller.
            DialogResult = true;
        }
    }
    public class FilterPricingWindowViewModel : ViewModelBase
    {
        public FilterPricingWindowViewModel()
        {
            if (FilterManagerViewModel.currentFilter != null)
            {
                IsAutoPricingActive = FilterManagerViewModel.currentFilter.DoPricingForFilteredVehicles;
            }
            else
            {
                // With no current filter the box starts unticked, and later ticks only change the
                // view model.
                IsAutoPricingActive = false;
            }
        }
        /// <summary>
        /// The constructor's assignment also runs this setter, so it writes the filter's own value
        /// back to it unchanged.
        /// </summary>
        public bool IsAutoPricingActive { get => GetProperty<bool>("IsAutoPricingActive", false); set { SetProperty("IsAutoPricingActive", value);
                    if (FilterManagerViewModel.currentFilter != null)
                        FilterManagerViewModel.currentFilter.DoPricingForFilteredVehicles = value;
                } }
    }
}
