/*
 * Window that stores the sound string it was opened with and hands the same string to a new
 * SoundPickerViewModel. That view model is bound as DataContext before InitializeComponent runs.
 */
using System.Windows;
using System.Windows.Controls;
using Carbon.WPF_FilterInput.ViewModels;

namespace Carbon.WPF_FilterInput.View
{
    /// <summary>
    /// Interaction logic for SoundPicker.xaml
    /// </summary>
    public partial class SoundPicker : Window
    {
        public SoundPickerViewModel ViewModel { get; private set; }

        public string Sound { get; private set; }

        public SoundPicker(string sound)
        {
            Sound = sound;
            ViewModel = new SoundPickerViewModel(sound);
            DataContext = ViewModel;            
            InitializeComponent();
        }
    }
}
