using Carbon.WPF_FilterInput.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Carbon.WPF_FilterInput.View
{
    /// <summary>
    /// Interaction logic for CategoriesUserControll.xaml
    /// </summary>
    public partial class CategoriesUserControll : UserControl
    {
        public CategoriesUserControll()
        {
            // Scrolldown uses the named ScrollViewer, which exists only after InitializeComponent,
            // so the action must not fire before then. The control listens only while it is
            // shown, so a closed editor's control is neither called nor kept alive.
            Loaded += (sender, e) => CategoriesViewModel.ScrollDownAction += Scrolldown;
            Unloaded += (sender, e) => CategoriesViewModel.ScrollDownAction -= Scrolldown;
            InitializeComponent();
        }
        private void Scrolldown()
        {
            CheckBoxAreaScrollViewer.ScrollToEnd();
        }
    }
}
