/*
 * Shows vehicles reported by the found-vehicles repository, newest row first, with one key and one
 * time per row. Only one window is kept: the static instance is set in the constructor and cleared
 * on closing, and the repository listener is added and removed at those same two points.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VO.Views.CustomControls;

namespace Carbon.Debugging.Forms
{
  public class DebugFoundVehiclesWindow : Form
  {
    private static DebugFoundVehiclesWindow SingleInstance = null;
    /// <summary>
    /// Row count above which the list is wiped before the next insert; the checkbox caption repeats
    /// this number.
    /// </summary>
    private const Int32 MAX_DELETION_LIMIT = 500;
    private bool AutomaticDeletion = false;

    private IContainer components = null;
    private NoFlickerListView FoundVehicleListView;
    private ColumnHeader DatabaseID;
    private ColumnHeader Time;
    private CheckBox AutomaticDeleteCheckBox;
    private Button DeleteEntriesButton;

    public DebugFoundVehiclesWindow()
    {
      InitializeComponent();
      Icon = Configs.AppsImages.ApplicationForm;
      SingleInstance = this;
      Storage.Repositories.FoundVehicles.AddEventListener(NewFoundVehicleEvent);
      // Set after subscribing so it matches the checkbox, which starts checked; its change handler
      // is attached only after Checked is set, so the handler does not run during setup.
      AutomaticDeletion = true;
    }

    public static void ShowSingleWindow()
    {
      // Focuses the open window instead of creating a second one.
      if (SingleInstance == null)
        new DebugFoundVehiclesWindow().Show();
      else
        SingleInstance.Focus();
    }

    private void Closing(Object sender, FormClosingEventArgs e)
    {
      SingleInstance = null;
      Storage.Repositories.FoundVehicles.RemoveEventListener(NewFoundVehicleEvent);
    }

    /// <summary>
    /// Called when the Spider finds a new vehicle
    /// </summary>
    /// <param name="vehicle"></param>
    private void NewFoundVehicleEvent(System.Collections.Generic.KeyValuePair<String, DateTime> vehicle)
    {
      // An event that arrives while the window is being disposed throws ObjectDisposedException,
      // which is ignored.
      try
      {
        // Repository events may arrive on another thread, so the call is sent again through Invoke
        // and the list view is touched only on the UI thread.
        if (InvokeRequired)
          Invoke(new Storage.FoundVehiclesRepository.NewFoundVehicleDelegate(NewFoundVehicleEvent), vehicle);
        else
        {
          // Example: with 501 rows, the next vehicle clears the list and becomes its only row.
          if (AutomaticDeletion && FoundVehicleListView.Items.Count > MAX_DELETION_LIMIT)
            FoundVehicleListView.Items.Clear();
          var item = new ListViewItem(new[] { vehicle.Key, vehicle.Value.ToString() });
          FoundVehicleListView.Items.Insert(0, item);
          FoundVehicleListView.EnsureVisible(0);
        }
      }
      catch (ObjectDisposedException)
      {
      }
    }

    /// <summary>
    /// Called by the checkbox when it is changed
    /// </summary>
    private void AutomaticDeleteChangedEvent(Object sender, EventArgs e)
    {
      AutomaticDeletion = AutomaticDeleteCheckBox.Checked;
    }

    /// <summary>
    /// Called when the DeleteEntries button is clicked
    /// </summary>
    private void DeleteEntriesClickEvent(Object sender, EventArgs e)
    {
      FoundVehicleListView.Items.Clear();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      FoundVehicleListView = new NoFlickerListView();
      DatabaseID = new ColumnHeader();
      Time = new ColumnHeader();
      AutomaticDeleteCheckBox = new CheckBox();
      DeleteEntriesButton = new Button();
      SuspendLayout();
      // 
      // FoundVehicleListView
      // 
      FoundVehicleListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      FoundVehicleListView.BorderStyle = BorderStyle.None;
      FoundVehicleListView.Columns.AddRange(new ColumnHeader[] { DatabaseID, Time });
      FoundVehicleListView.Cursor = Cursors.Default;
      FoundVehicleListView.FullRowSelect = true;
      FoundVehicleListView.HideSelection = false;
      FoundVehicleListView.Location = new Point(1, 0);
      FoundVehicleListView.Margin = new Padding(0);
      FoundVehicleListView.Name = "FoundVehicleListView";
      FoundVehicleListView.Size = new Size(322, 497);
      FoundVehicleListView.TabIndex = 0;
      FoundVehicleListView.UseCompatibleStateImageBehavior = false;
      FoundVehicleListView.View = View.Details;
      // 
      // DatabaseID
      // 
      DatabaseID.Tag = "DataBinding=DatabaseID";
      DatabaseID.Text = "Database ID";
      DatabaseID.Width = 72;
      // 
      // Time
      // 
      Time.Tag = "DataBinding=Time";
      Time.Text = "Time";
      Time.Width = 82;
      // 
      // AutomaticDeleteCheckBox
      // 
      AutomaticDeleteCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      AutomaticDeleteCheckBox.AutoSize = true;
      AutomaticDeleteCheckBox.Checked = true;
      AutomaticDeleteCheckBox.CheckState = CheckState.Checked;
      AutomaticDeleteCheckBox.Location = new Point(12, 504);
      AutomaticDeleteCheckBox.Name = "AutomaticDeleteCheckBox";
      AutomaticDeleteCheckBox.Size = new Size(183, 17);
      AutomaticDeleteCheckBox.TabIndex = 1;
      AutomaticDeleteCheckBox.Text = "Autom. ab 500 Einträgen löschen";
      AutomaticDeleteCheckBox.UseVisualStyleBackColor = true;
      AutomaticDeleteCheckBox.CheckedChanged += new EventHandler(AutomaticDeleteChangedEvent);
      // 
      // DeleteEntriesButton
      // 
      DeleteEntriesButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      DeleteEntriesButton.Location = new Point(201, 500);
      DeleteEntriesButton.Name = "DeleteEntriesButton";
      DeleteEntriesButton.Size = new Size(110, 23);
      DeleteEntriesButton.TabIndex = 2;
      DeleteEntriesButton.Text = "Einträge Löschen";
      DeleteEntriesButton.UseVisualStyleBackColor = true;
      DeleteEntriesButton.Click += new EventHandler(DeleteEntriesClickEvent);
      // 
      // DebugFoundVehiclesWindow
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(323, 535);
      Controls.Add(DeleteEntriesButton);
      Controls.Add(AutomaticDeleteCheckBox);
      Controls.Add(FoundVehicleListView);
      DoubleBuffered = true;
      Name = "DebugFoundVehiclesWindow";
      Text = "Gefundene Fahrzeuginfos";
      FormClosing += new FormClosingEventHandler(Closing);
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
