/*
 * Builds the tree once, in the constructor, so it is not refreshed later. Each duplicated id gets
 * a root node with its copy count. Under it, each copy gets a node labelled with its timestamp to
 * the millisecond, and that copy's JSON is kept in the node's Tag.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Carbon.Debugging.Analyzes;
using Carbon.Storage;

namespace Carbon.Debugging.Windows
{
	/// <summary>
	/// Debug window: the mobile.de ad ids that came in more than once this session, with the time of
	/// each copy.
	/// </summary>
	public class MobileAdIdRepositoryWindow : Form
	{
		public MobileAdIdRepositoryWindow()
		{
			Text = "Mobile AdId Duplikate";
			Size = new Size(600, 420);
			StartPosition = FormStartPosition.CenterParent;
			TreeView tree = new TreeView { Dock = DockStyle.Fill };
			Dictionary<long, List<TimeStampedJsonAd>> duplicates = DebugMobileDuplicateAdIdRepository.Instance.GetAllDuplicates();
			// A null result shows an empty tree.
			foreach (KeyValuePair<long, List<TimeStampedJsonAd>> item in duplicates ?? new Dictionary<long, List<TimeStampedJsonAd>>())
			{
				TreeNode node = tree.Nodes.Add(item.Key + " (" + item.Value.Count + "x)");
				foreach (TimeStampedJsonAd ad in item.Value)
				{
					node.Nodes.Add(ad.TimeStamp.ToString("dd.MM.yyyy HH:mm:ss.fff")).Tag = ad.Json;
				}
			}
			Controls.Add(tree);
		}

		public static void ShowModalWindow()
		{
			// The using block disposes the form after the dialog closes, because ShowDialog does
			// not dispose it.
			using (MobileAdIdRepositoryWindow window = new MobileAdIdRepositoryWindow())
			{
				window.ShowDialog();
			}
		}
	}
}
