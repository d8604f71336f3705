/*
 * Lists spider debug messages from the debug repository, newest first, in one window that is
 * reused while open. The constructor registers the instance and the listener, and closing removes
 * both. The list can be cleared by hand, or it is cleared automatically once it holds more than
 * 500 rows while the checkbox is ticked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VO.Views.CustomControls;

namespace Carbon.Debugging.Forms
{
  public class DebugSpiderInfosWindow : Form
  {
    private static DebugSpiderInfosWindow SingleInstance = null;
    private bool AutomaticDeleteEntries = false;

    private IContainer components = null;
    private NoFlickerListView SpiderInfosListView;
    private CheckBox AutomaticClearCheckbox;
    private Button DeleteEntries;
    private ColumnHeader Spider;
    private ColumnHeader Host;
    private ColumnHeader Info;
    private ColumnHeader Error;

    public DebugSpiderInfosWindow()
    {
      InitializeComponent();
      Icon = Configs.AppsImages.ApplicationForm;
      SingleInstance = this;
      Storage.Repositories.Debug.AddEventListener(DebugInfoEvent);
      // Turned on after subscribing to match the checkbox, which InitializeComponent leaves
      // checked before its change handler is attached.
      AutomaticDeleteEntries = true;
    }

    public static void ShowSingleWindow()
    {
      if (SingleInstance == null)
        new DebugSpiderInfosWindow().Show();
      else
        SingleInstance.Focus();
    }

    private void DebugInfoEvent(String spider, String host, String error, String info)
    {
      try
      {
        // Events from other threads are passed through Invoke so that only the UI thread changes
        // the list view.
        if (InvokeRequired)
          Invoke(new Storage.DebugRepository.DebugInfoEventDelegate(DebugInfoEvent), new object[] { spider, host, error, info });
        else
        {
          // The limit is written here as a literal; at 501 rows the next message clears the list
          // and then becomes its only row.
          if (AutomaticDeleteEntries && SpiderInfosListView.Items.Count > 500)
            SpiderInfosListView.Items.Clear();
          // Subitems follow the column order spider, host, error, info.
          var item = new ListViewItem(new[] { spider, host, error, info });
          SpiderInfosListView.Items.Insert(0, item);
          SpiderInfosListView.EnsureVisible(0);
        }
      }
      catch (ObjectDisposedException)
      {
      }
    }

    private void Closing(Object sender, FormClosingEventArgs e)
    {
      SingleInstance = null;
      Storage.Repositories.Debug.RemoveEventListener(DebugInfoEvent);
    }

    /// <summary>
    /// Called when the AutomaticClearCheckbox is changed
    /// </summary>
    private void AutomaticClearCheckboxChangedEvent(Object sender, EventArgs e)
    {
      AutomaticDeleteEntries = AutomaticClearCheckbox.Checked;
    }

    /// <summary>
    /// Called when the DeleteEntries button is clicked
    /// </summary>
    private void DeleteEntriesClickEvent(Object sender, EventArgs e)
    {
      SpiderInfosListView.Items.Clear();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Fehler keeps column index 2 and receives the error text, but its DisplayIndex of 3 puts Info
    /// visually before it.
    /// </summary>
    private void InitializeComponent()
    {
      SpiderInfosListView = new NoFlickerListView();
      Spider = new ColumnHeader();
      Host = new ColumnHeader();
      Error = new ColumnHeader();
      Info = new ColumnHeader();
      AutomaticClearCheckbox = new CheckBox();
      DeleteEntries = new Button();
      SuspendLayout();
      // 
      // SpiderInfosListView
      // 
      SpiderInfosListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      SpiderInfosListView.BorderStyle = BorderStyle.None;
      SpiderInfosListView.Columns.AddRange(new ColumnHeader[] { Spider, Host, Error, Info });
      SpiderInfosListView.Location = new Point(0, -1);
      SpiderInfosListView.Name = "SpiderInfosListView";
      SpiderInfosListView.Size = new Size(711, 518);
      SpiderInfosListView.TabIndex = 0;
      SpiderInfosListView.UseCompatibleStateImageBehavior = false;
      SpiderInfosListView.View = View.Details;
      // 
      // Spider
      // 
      Spider.Text = "Spider";
      // 
      // Host
      // 
      Host.Text = "Host";
      // 
      // Error
      // 
      Error.DisplayIndex = 3;
      Error.Text = "Fehler";
      // 
      // Info
      // 
      Info.DisplayIndex = 2;
      Info.Text = "Info";
      // 
      // AutomaticClearCheckbox
      // 
      AutomaticClearCheckbox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      AutomaticClearCheckbox.AutoSize = true;
      AutomaticClearCheckbox.Checked = true;
      AutomaticClearCheckbox.CheckState = CheckState.Checked;
      AutomaticClearCheckbox.Location = new Point(12, 527);
      AutomaticClearCheckbox.Name = "AutomaticClearCheckbox";
      AutomaticClearCheckbox.Size = new Size(223, 17);
      AutomaticClearCheckbox.TabIndex = 1;
      AutomaticClearCheckbox.Text = "Automatisches Löschen ab 500 Einträgen";
      AutomaticClearCheckbox.UseVisualStyleBackColor = true;
      AutomaticClearCheckbox.CheckedChanged += new EventHandler(AutomaticClearCheckboxChangedEvent);
      // 
      // DeleteEntries
      // 
      DeleteEntries.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      DeleteEntries.Location = new Point(595, 523);
      DeleteEntries.Name = "DeleteEntries";
      DeleteEntries.Size = new Size(104, 23);
      DeleteEntries.TabIndex = 2;
      DeleteEntries.Text = "Einträge Löschen";
      DeleteEntries.UseVisualStyleBackColor = true;
      DeleteEntries.Click += new EventHandler(DeleteEntriesClickEvent);
      // 
      // DebugSpiderInfosWindow
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(711, 558);
      Controls.Add(DeleteEntries);
      Controls.Add(AutomaticClearCheckbox);
      Controls.Add(SpiderInfosListView);
      DoubleBuffered = true;
      Name = "DebugSpiderInfosWindow";
      Text = "Spiderinfos";
      FormClosing += new FormClosingEventHandler(Closing);
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
