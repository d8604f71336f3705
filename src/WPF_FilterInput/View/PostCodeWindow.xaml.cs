/*
 * Window that creates a PostCodeViewModel and sets it as DataContext before InitializeComponent.
 * The property with its private setter exposes that instance to the caller.
 */
using Carbon.WPF_FilterInput.ViewModels;
using System.Windows;

namespace Carbon.WPF_FilterInput.View
{
    /// <summary>
    /// Interaction logic for PostCodeWindow.xaml
    /// </summary>
    public partial class PostCodeWindow : Window
    {
        public PostCodeViewModel PostCodeViewModel { get; private set; }
        public PostCodeWindow()
        {
            PostCodeViewModel = new PostCodeViewModel();
            DataContext = PostCodeViewModel;
            InitializeComponent();
        }
    }
}
