// Stands in for the maker's VO library (namespace VO.Views.CustomControls): a ListView that paints
// double-buffered, so frequent updates do not flicker.
using System.Windows.Forms;

namespace VO.Views.CustomControls
{
    public class NoFlickerListView : ListView
    {
        public NoFlickerListView()
        {
            DoubleBuffered = true;
        }
    }
}
