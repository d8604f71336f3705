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
            // so the action must not fire before then.
            CategoriesViewModel.ScrollDownAction += Scrolldown;
            InitializeComponent();
        }
        private void Scrolldown()
        {
            CheckBoxAreaScrollViewer.ScrollToEnd();
        }
    }
}
