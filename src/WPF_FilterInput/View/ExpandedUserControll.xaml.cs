/*
 * Code-behind for a user control whose constructor only loads its XAML layout; it holds no logic
 * of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace Carbon.WPF_FilterInput.View
{
    /// <summary>
    /// Interaction logic for ExpandedUserControll.xaml
    /// </summary>
    public partial class ExpandedUserControll : UserControl
    {
        public ExpandedUserControll()
        {
            InitializeComponent();
        }
    }
}
