/*
 * Edits a shared list of strings held in SellerBlackListRepository.AnbietersperreList, along with
 * an on/off flag exposed through activeAnbietersperre. The owner sets the flag before the control
 * loads. The Load handler then copies the flag into the checkbox and fills the list view from the
 * repository list, and after that the checkbox handler keeps the flag current. Add, change and
 * delete write to the repository list and the list view together, so the view's item order mirrors
 * the list's order. The change and delete handlers rely on that by using one index for both.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Carbon.Configs;

namespace Carbon.Net_SelfRead
{
	public class OptionenAnbietersperreControl : UserControl
	{
		private bool _activeAnbietersperre;
		
		private IContainer components;

		private Label LabelAnbietersperre;
		private CheckBox check_ActiveAnbietersperre;
		private TextBox textBox_anbietertext;
		private Button button_hinzufuegen;
		private Button button_aendern;
		private Button button_loeschen;
		private ColumnHeader columnHeader_Anbietertexte;
		internal ListView listView_anbietertexte;
		private Label label_AnbietersperreInfo;
		
		public bool activeAnbietersperre{
			get{return _activeAnbietersperre;}
			set{_activeAnbietersperre = value;}
		}

		public OptionenAnbietersperreControl()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			// Applied after InitializeComponent because the label only exists from then on; it
			// replaces the designer's Silver background.
			LabelAnbietersperre.BackColor = AppsColorTheme.LabelBackgroundColor;
			LabelAnbietersperre.ForeColor = AppsColorTheme.LabelTextColor;
		}
		
		void OptionenAnbietersperreControl_Load(object sender, EventArgs e)
		{
			check_ActiveAnbietersperre.Checked = activeAnbietersperre;
			
			// Cleared first so the view holds only the repository's entries, in the repository's
			// order.
			listView_anbietertexte.Items.Clear();
			foreach(string anbietertext in SellerBlackListRepository.AnbietersperreList)
			{
				listView_anbietertexte.Items.Add(anbietertext);
			}
			
			// Stretches the single column to the view's client width, replacing the designer width
			// of 250.
			listView_anbietertexte.Columns[0].Width = listView_anbietertexte.DisplayRectangle.Width;
		}
		
		void check_ActiveAnbietersperre_CheckedChanged(object sender, EventArgs e)
		{
			activeAnbietersperre = check_ActiveAnbietersperre.Checked;
		}
		
		void button_hinzufuegen_Click(object sender, EventArgs e)
		{
			// Example: "  abc " becomes "abc". An empty result, or one already in the list, is
			// dropped, yet the text box is cleared either way.
			string anbietertext = textBox_anbietertext.Text.Trim();
			if((anbietertext != "") && (!SellerBlackListRepository.AnbietersperreList.Contains(anbietertext)))
			{
				SellerBlackListRepository.AnbietersperreList.Add(anbietertext);
				listView_anbietertexte.Items.Add(anbietertext);
			}
			
			textBox_anbietertext.Text = "";
		}
		
		void button_aendern_Click(object sender, EventArgs e)
		{
			if ( listView_anbietertexte.SelectedItems.Count == 1)
			{
				// The list view index doubles as the index into the repository list, which holds
				// only while both were filled and changed in step.
				int selectedIndex = listView_anbietertexte.Items.IndexOf(listView_anbietertexte.SelectedItems[0]);
				string anbietertext = textBox_anbietertext.Text.Trim();
				
				// Same checks as adding: empty text, or text already present, leaves the entry
				// unchanged, so resubmitting an entry's own text does nothing.
				if((anbietertext != "") && (!SellerBlackListRepository.AnbietersperreList.Contains(anbietertext)))
				{
					SellerBlackListRepository.AnbietersperreList[selectedIndex] = anbietertext;
					listView_anbietertexte.Items[selectedIndex].Text = anbietertext;
				}				
			}
		}
		
		void button_loeschen_Click(object sender, EventArgs e)
		{
			if ( listView_anbietertexte.SelectedItems.Count == 1)
			{
				int selectedIndex = listView_anbietertexte.Items.IndexOf(listView_anbietertexte.SelectedItems[0]);
				
				SellerBlackListRepository.AnbietersperreList.RemoveAt(selectedIndex);
				listView_anbietertexte.Items.RemoveAt(selectedIndex);
			}
			
			// Cleared even when nothing was selected.
			textBox_anbietertext.Text = "";
		}
		
		void listView_anbietertexte_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// With MultiSelect off, at most one item is selected. Deselection also raises this
			// event with zero selected, and the text box then keeps its text.
			if ( listView_anbietertexte.SelectedItems.Count == 1)
			{
				textBox_anbietertext.Text = listView_anbietertexte.SelectedItems[0].Text;
			}
		}
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Vom Komponenten-Designer generierter Code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionenAnbietersperreControl));
			this.LabelAnbietersperre = new System.Windows.Forms.Label();
			this.check_ActiveAnbietersperre = new System.Windows.Forms.CheckBox();
			this.listView_anbietertexte = new System.Windows.Forms.ListView();
			this.columnHeader_Anbietertexte = new System.Windows.Forms.ColumnHeader();
			this.textBox_anbietertext = new System.Windows.Forms.TextBox();
			this.button_hinzufuegen = new System.Windows.Forms.Button();
			this.button_aendern = new System.Windows.Forms.Button();
			this.button_loeschen = new System.Windows.Forms.Button();
			this.label_AnbietersperreInfo = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// LabelAnbietersperre
			// 
			this.LabelAnbietersperre.BackColor = System.Drawing.Color.Silver;
			this.LabelAnbietersperre.Dock = System.Windows.Forms.DockStyle.Top;
			this.LabelAnbietersperre.Location = new System.Drawing.Point(0, 0);
			this.LabelAnbietersperre.Name = "LabelAnbietersperre";
			this.LabelAnbietersperre.Size = new System.Drawing.Size(513, 20);
			this.LabelAnbietersperre.TabIndex = 13;
			this.LabelAnbietersperre.Text = "Globale Anbietersperre";
			this.LabelAnbietersperre.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// check_ActiveAnbietersperre
			// 
			this.check_ActiveAnbietersperre.AutoSize = true;
			this.check_ActiveAnbietersperre.Location = new System.Drawing.Point(3, 23);
			this.check_ActiveAnbietersperre.Name = "check_ActiveAnbietersperre";
			this.check_ActiveAnbietersperre.Size = new System.Drawing.Size(219, 17);
			this.check_ActiveAnbietersperre.TabIndex = 14;
			this.check_ActiveAnbietersperre.Text = "Globale Anbietersperre aktivieren";
			this.check_ActiveAnbietersperre.UseVisualStyleBackColor = true;
			this.check_ActiveAnbietersperre.CheckedChanged += new System.EventHandler(this.check_ActiveAnbietersperre_CheckedChanged);
			// 
			// listView_anbietertexte
			// 
			this.listView_anbietertexte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader_Anbietertexte});
			this.listView_anbietertexte.FullRowSelect = true;
			this.listView_anbietertexte.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView_anbietertexte.HideSelection = false;
			this.listView_anbietertexte.Location = new System.Drawing.Point(16, 193);
			this.listView_anbietertexte.MultiSelect = false;
			this.listView_anbietertexte.Name = "listView_anbietertexte";
			this.listView_anbietertexte.Size = new System.Drawing.Size(300, 242);
			this.listView_anbietertexte.TabIndex = 15;
			this.listView_anbietertexte.UseCompatibleStateImageBehavior = false;
			this.listView_anbietertexte.View = System.Windows.Forms.View.Details;
			this.listView_anbietertexte.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView_anbietertexte_ItemSelectionChanged);
			// 
			// columnHeader_Anbietertexte
			// 
			this.columnHeader_Anbietertexte.Text = "Zu filterternde Zeichenfolgen";
			this.columnHeader_Anbietertexte.Width = 250;
			// 
			// textBox_anbietertext
			// 
			this.textBox_anbietertext.Location = new System.Drawing.Point(16, 166);
			this.textBox_anbietertext.Name = "textBox_anbietertext";
			this.textBox_anbietertext.Size = new System.Drawing.Size(300, 21);
			this.textBox_anbietertext.TabIndex = 16;
			// 
			// button_hinzufuegen
			// 
			this.button_hinzufuegen.AutoSize = true;
			this.button_hinzufuegen.Location = new System.Drawing.Point(322, 166);
			this.button_hinzufuegen.Name = "button_hinzufuegen";
			this.button_hinzufuegen.Size = new System.Drawing.Size(95, 23);
			this.button_hinzufuegen.TabIndex = 17;
			this.button_hinzufuegen.Text = "Hinzufügen";
			this.button_hinzufuegen.UseVisualStyleBackColor = true;
			this.button_hinzufuegen.Click += new System.EventHandler(this.button_hinzufuegen_Click);
			// 
			// button_aendern
			// 
			this.button_aendern.Location = new System.Drawing.Point(322, 195);
			this.button_aendern.Name = "button_aendern";
			this.button_aendern.Size = new System.Drawing.Size(95, 23);
			this.button_aendern.TabIndex = 18;
			this.button_aendern.Text = "Ändern";
			this.button_aendern.UseVisualStyleBackColor = true;
			this.button_aendern.Click += new System.EventHandler(this.button_aendern_Click);
			// 
			// button_loeschen
			// 
			this.button_loeschen.Location = new System.Drawing.Point(322, 224);
			this.button_loeschen.Name = "button_loeschen";
			this.button_loeschen.Size = new System.Drawing.Size(95, 23);
			this.button_loeschen.TabIndex = 19;
			this.button_loeschen.Text = "Löschen";
			this.button_loeschen.UseVisualStyleBackColor = true;
			this.button_loeschen.Click += new System.EventHandler(this.button_loeschen_Click);
			// 
			// label_AnbietersperreInfo
			// 
			this.label_AnbietersperreInfo.Location = new System.Drawing.Point(13, 51);
			this.label_AnbietersperreInfo.Name = "label_AnbietersperreInfo";
			this.label_AnbietersperreInfo.Size = new System.Drawing.Size(486, 98);
			this.label_AnbietersperreInfo.TabIndex = 20;
			this.label_AnbietersperreInfo.Text = resources.GetString("label_AnbietersperreInfo.Text");
			// 
			// OptionenAnbietersperreControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label_AnbietersperreInfo);
			this.Controls.Add(this.button_loeschen);
			this.Controls.Add(this.button_aendern);
			this.Controls.Add(this.button_hinzufuegen);
			this.Controls.Add(this.textBox_anbietertext);
			this.Controls.Add(this.listView_anbietertexte);
			this.Controls.Add(this.check_ActiveAnbietersperre);
			this.Controls.Add(this.LabelAnbietersperre);
			this.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "OptionenAnbietersperreControl";
			this.Size = new System.Drawing.Size(513, 438);
			this.Load += new System.EventHandler(this.OptionenAnbietersperreControl_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
