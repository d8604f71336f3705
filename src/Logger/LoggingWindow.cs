/*
 * Builds a read-only log viewer in code: a drop-down of file names from the logs folder above a
 * monospaced text box. Choosing an entry reads that whole file into the box. On opening, the last
 * name in sorted order is selected, or a notice is shown when there are no files.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Carbon.App;

namespace Carbon.Logger
{
	/// <summary>
	/// Shows the program's log files (AppPaths.LogsPath): pick a file, read its text.
	/// </summary>
	public class LoggingWindow : Form
	{
		private readonly ComboBox fileComboBox;
		private readonly TextBox logTextBox;

		public LoggingWindow()
		{
			Text = "Protokoll";
			Size = new Size(800, 560);
			StartPosition = FormStartPosition.CenterParent;
			logTextBox = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Font = new Font(System.Drawing.FontFamily.GenericMonospace, 9f) };
			fileComboBox = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
			// The handler is attached before the items are filled, so setting SelectedIndex below
			// already loads that file.
			fileComboBox.SelectedIndexChanged += delegate { ShowFile(fileComboBox.SelectedItem as string); };
			Controls.Add(logTextBox);
			Controls.Add(fileComboBox);
			if (Directory.Exists(AppPaths.LogsPath))
			{
				string[] files = Directory.GetFiles(AppPaths.LogsPath);
				Array.Sort(files);
				foreach (string file in files)
				{
					fileComboBox.Items.Add(Path.GetFileName(file));
				}
			}
			if (fileComboBox.Items.Count > 0)
			{
				// After sorting, the last entry comes next to other files of the same log name,
				// e.g. the later of two dated files of one log. Selecting it shows it at once
				// through the handler.
				fileComboBox.SelectedIndex = fileComboBox.Items.Count - 1;
			}
			else
			{
				logTextBox.Text = "Keine Protokolldateien vorhanden.";
			}
		}

		private void ShowFile(string fileName)
		{
			try
			{
				// The loggers may hold the file open, so it is read with shared access.
				using (FileStream stream = new FileStream(Path.Combine(AppPaths.LogsPath, fileName), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				using (StreamReader reader = new StreamReader(stream))
				{
					logTextBox.Text = reader.ReadToEnd();
				}
			}
			catch (Exception ex)
			{
				logTextBox.Text = ex.Message;
			}
		}
	}
}
