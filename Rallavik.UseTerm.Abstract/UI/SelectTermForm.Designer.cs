namespace Rallavik.UseTerm.Abstract.UI
{
    partial class SelectTermForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(new string[] {
            "",
            "<<Loading...>>"}, -1);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectTermForm));
            this.panel2 = new System.Windows.Forms.Panel();
            this.terms = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.TermColumn = new System.Windows.Forms.ColumnHeader();
            this.SubTermColumn = new System.Windows.Forms.ColumnHeader();
            this.DocNameColumn = new System.Windows.Forms.ColumnHeader();
            this.LocationColumn = new System.Windows.Forms.ColumnHeader();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.termContainer = new System.Windows.Forms.TableLayoutPanel();
            this.insertTerm = new System.Windows.Forms.Button();
            this.termTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.subTermContainer = new System.Windows.Forms.TableLayoutPanel();
            this.insertSubTerm = new System.Windows.Forms.Button();
            this.subtermTextBox = new System.Windows.Forms.TextBox();
            this.subTermLabel = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.reloadButton = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.detailsPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.parentTermLabel = new System.Windows.Forms.Label();
            this.parentTermTextbox = new System.Windows.Forms.TextBox();
            this.parentDescriptionLabel = new System.Windows.Forms.Label();
            this.parentDescriptionTextbox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.documentTextbox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.locationTextbox = new System.Windows.Forms.TextBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.searchScopeSelector1 = new ScopeSelector();
            this.multilingualExtenderProvider1 = new MultilingualExtenderProvider(this.components);
            this.panel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.termContainer.SuspendLayout();
            this.subTermContainer.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.detailsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.terms);
            this.panel2.Controls.Add(this.tableLayoutPanel3);
            this.panel2.Controls.Add(this.tableLayoutPanel2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(824, 464);
            this.panel2.TabIndex = 0;
            // 
            // terms
            // 
            this.terms.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.TermColumn,
            this.SubTermColumn,
            this.DocNameColumn,
            this.LocationColumn});
            this.terms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.terms.FullRowSelect = true;
            this.terms.HideSelection = false;
            this.terms.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1});
            this.terms.Location = new System.Drawing.Point(0, 36);
            this.terms.Margin = new System.Windows.Forms.Padding(3, 3, 4, 3);
            this.terms.MultiSelect = false;
            this.terms.Name = "terms";
            this.terms.Size = new System.Drawing.Size(824, 360);
            this.terms.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.terms.TabIndex = 2;
            this.terms.TabStop = false;
            this.terms.UseCompatibleStateImageBehavior = false;
            this.terms.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 0;
            // 
            // TermColumn
            // 
            this.TermColumn.Text = "Термин";
            this.TermColumn.Width = 194;
            // 
            // SubTermColumn
            // 
            this.SubTermColumn.Text = "Под. термин";
            this.SubTermColumn.Width = 205;
            // 
            // DocNameColumn
            // 
            this.DocNameColumn.Text = "Документ";
            this.DocNameColumn.Width = 209;
            // 
            // LocationColumn
            // 
            this.LocationColumn.Text = "Местоположение";
            this.LocationColumn.Width = 350;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.termContainer, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.subTermContainer, 0, 1);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 396);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.Padding = new System.Windows.Forms.Padding(2, 5, 0, 3);
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(824, 68);
            this.tableLayoutPanel3.TabIndex = 8;
            // 
            // termContainer
            // 
            this.termContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.termContainer.ColumnCount = 4;
            this.termContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.termContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.termContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 104F));
            this.termContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.termContainer.Controls.Add(this.insertTerm, 2, 0);
            this.termContainer.Controls.Add(this.termTextBox, 1, 0);
            this.termContainer.Controls.Add(this.label1, 0, 0);
            this.termContainer.Location = new System.Drawing.Point(2, 5);
            this.termContainer.Margin = new System.Windows.Forms.Padding(0);
            this.termContainer.Name = "termContainer";
            this.termContainer.RowCount = 1;
            this.termContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.termContainer.Size = new System.Drawing.Size(822, 30);
            this.termContainer.TabIndex = 10;
            // 
            // insertTerm
            // 
            this.insertTerm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.insertTerm.Image = ((System.Drawing.Image)(resources.GetObject("insertTerm.Image")));
            this.insertTerm.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.insertTerm.Location = new System.Drawing.Point(721, 3);
            this.insertTerm.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.insertTerm.MinimumSize = new System.Drawing.Size(0, 24);
            this.insertTerm.Name = "insertTerm";
            this.multilingualExtenderProvider1.SetResourceKey(this.insertTerm, "UI_Insert_button");
            this.insertTerm.Size = new System.Drawing.Size(101, 24);
            this.insertTerm.TabIndex = 15;
            this.insertTerm.TabStop = false;
            this.insertTerm.Text = "  Вставить";
            this.toolTip1.SetToolTip(this.insertTerm, "res:InsertTermButton_Tooltip");
            this.insertTerm.UseVisualStyleBackColor = true;
            // 
            // termTextBox
            // 
            this.termTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.termTextBox.HideSelection = false;
            this.termTextBox.Location = new System.Drawing.Point(125, 5);
            this.termTextBox.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.termTextBox.Name = "termTextBox";
            this.termTextBox.Size = new System.Drawing.Size(590, 20);
            this.termTextBox.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
            this.label1.Name = "label1";
            this.multilingualExtenderProvider1.SetResourceKey(this.label1, "UI_WriteTerm");
            this.label1.Size = new System.Drawing.Size(119, 27);
            this.label1.TabIndex = 9;
            this.label1.Text = "Пишите термин:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // subTermContainer
            // 
            this.subTermContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.subTermContainer.ColumnCount = 4;
            this.subTermContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.subTermContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.subTermContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 104F));
            this.subTermContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.subTermContainer.Controls.Add(this.insertSubTerm, 2, 0);
            this.subTermContainer.Controls.Add(this.subtermTextBox, 1, 0);
            this.subTermContainer.Controls.Add(this.subTermLabel, 0, 0);
            this.subTermContainer.Location = new System.Drawing.Point(2, 35);
            this.subTermContainer.Margin = new System.Windows.Forms.Padding(0);
            this.subTermContainer.Name = "subTermContainer";
            this.subTermContainer.RowCount = 1;
            this.subTermContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.subTermContainer.Size = new System.Drawing.Size(822, 30);
            this.subTermContainer.TabIndex = 11;
            this.subTermContainer.Visible = false;
            // 
            // insertSubTerm
            // 
            this.insertSubTerm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.insertSubTerm.Image = ((System.Drawing.Image)(resources.GetObject("insertSubTerm.Image")));
            this.insertSubTerm.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.insertSubTerm.Location = new System.Drawing.Point(721, 3);
            this.insertSubTerm.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.insertSubTerm.MinimumSize = new System.Drawing.Size(0, 24);
            this.insertSubTerm.Name = "insertSubTerm";
            this.multilingualExtenderProvider1.SetResourceKey(this.insertSubTerm, "UI_Insert_button");
            this.insertSubTerm.Size = new System.Drawing.Size(101, 24);
            this.insertSubTerm.TabIndex = 15;
            this.insertSubTerm.TabStop = false;
            this.insertSubTerm.Text = "  Вставить";
            this.insertSubTerm.UseVisualStyleBackColor = true;
            // 
            // subtermTextBox
            // 
            this.subtermTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.subtermTextBox.Location = new System.Drawing.Point(125, 5);
            this.subtermTextBox.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.subtermTextBox.Name = "subtermTextBox";
            this.subtermTextBox.Size = new System.Drawing.Size(590, 20);
            this.subtermTextBox.TabIndex = 12;
            // 
            // subTermLabel
            // 
            this.subTermLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.subTermLabel.Location = new System.Drawing.Point(0, 0);
            this.subTermLabel.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
            this.subTermLabel.Name = "subTermLabel";
            this.multilingualExtenderProvider1.SetResourceKey(this.subTermLabel, "UI_WriteSubTerm");
            this.subTermLabel.Size = new System.Drawing.Size(119, 27);
            this.subTermLabel.TabIndex = 11;
            this.subTermLabel.Text = "Пишите под-термин:";
            this.subTermLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.searchScopeSelector1, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.reloadButton, 2, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0, 6, 3, 6);
            this.tableLayoutPanel2.MaximumSize = new System.Drawing.Size(600, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(600, 36);
            this.tableLayoutPanel2.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 6);
            this.label2.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.label2.Name = "label2";
            this.label2.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.multilingualExtenderProvider1.SetResourceKey(this.label2, "UI_SearchIn");
            this.label2.Size = new System.Drawing.Size(55, 24);
            this.label2.TabIndex = 6;
            this.label2.Text = "Search in:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // reloadButton
            // 
            this.reloadButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.reloadButton.Image = ((System.Drawing.Image)(resources.GetObject("reloadButton.Image")));
            this.reloadButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.reloadButton.Location = new System.Drawing.Point(482, 6);
            this.reloadButton.MinimumSize = new System.Drawing.Size(0, 24);
            this.reloadButton.Name = "reloadButton";
            this.multilingualExtenderProvider1.SetResourceKey(this.reloadButton, "UI_Reload_button");
            this.reloadButton.Size = new System.Drawing.Size(115, 24);
            this.reloadButton.TabIndex = 4;
            this.reloadButton.TabStop = false;
            this.reloadButton.Text = "    &Перечитать (F5)";
            this.reloadButton.UseVisualStyleBackColor = true;
            this.reloadButton.Click += new System.EventHandler(this.reloadButton_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 464);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(824, 22);
            this.statusStrip1.TabIndex = 6;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(533, 17);
            this.toolStripStatusLabel1.Text = "Select (sub)term and press Enter to insert it to document. Press CTRL+Enter to insert it in lower case.";
            // 
            // toolTip1
            // 
            this.toolTip1.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTip1_Popup);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(5, 5);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.panel2);
            this.splitContainer2.Panel1.Controls.Add(this.statusStrip1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer2.Panel2.Padding = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.splitContainer2.Size = new System.Drawing.Size(1069, 486);
            this.splitContainer2.SplitterDistance = 824;
            this.splitContainer2.TabIndex = 7;
            this.splitContainer2.TabStop = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(238, 483);
            this.tabControl1.TabIndex = 7;
            this.tabControl1.TabStop = false;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.detailsPanel);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.multilingualExtenderProvider1.SetResourceKey(this.tabPage1, "UI_Details");
            this.tabPage1.Size = new System.Drawing.Size(230, 457);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Детали";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // detailsPanel
            // 
            this.detailsPanel.AutoSize = true;
            this.detailsPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.detailsPanel.BackColor = System.Drawing.SystemColors.Window;
            this.detailsPanel.ColumnCount = 1;
            this.detailsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.detailsPanel.Controls.Add(this.label3, 0, 0);
            this.detailsPanel.Controls.Add(this.descriptionTextBox, 0, 1);
            this.detailsPanel.Controls.Add(this.parentTermLabel, 0, 2);
            this.detailsPanel.Controls.Add(this.parentTermTextbox, 0, 3);
            this.detailsPanel.Controls.Add(this.parentDescriptionLabel, 0, 4);
            this.detailsPanel.Controls.Add(this.parentDescriptionTextbox, 0, 5);
            this.detailsPanel.Controls.Add(this.label5, 0, 6);
            this.detailsPanel.Controls.Add(this.documentTextbox, 0, 7);
            this.detailsPanel.Controls.Add(this.label6, 0, 8);
            this.detailsPanel.Controls.Add(this.locationTextbox, 0, 9);
            this.detailsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailsPanel.Location = new System.Drawing.Point(0, 0);
            this.detailsPanel.Name = "detailsPanel";
            this.detailsPanel.RowCount = 10;
            this.detailsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.detailsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.detailsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.detailsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.detailsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.detailsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.detailsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.detailsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.detailsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.detailsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.detailsPanel.Size = new System.Drawing.Size(230, 457);
            this.detailsPanel.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label3.ForeColor = System.Drawing.Color.DimGray;
            this.label3.Location = new System.Drawing.Point(3, 0);
            this.label3.MinimumSize = new System.Drawing.Size(0, 20);
            this.label3.Name = "label3";
            this.multilingualExtenderProvider1.SetResourceKey(this.label3, "UI_Description");
            this.label3.Size = new System.Drawing.Size(62, 20);
            this.label3.TabIndex = 0;
            this.label3.Text = "Описание";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.descriptionTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.descriptionTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptionTextBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.descriptionTextBox.Location = new System.Drawing.Point(10, 23);
            this.descriptionTextBox.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.descriptionTextBox.Multiline = true;
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.ReadOnly = true;
            this.descriptionTextBox.Size = new System.Drawing.Size(217, 144);
            this.descriptionTextBox.TabIndex = 0;
            this.descriptionTextBox.TabStop = false;
            this.descriptionTextBox.Text = resources.GetString("descriptionTextBox.Text");
            // 
            // parentTermLabel
            // 
            this.parentTermLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.parentTermLabel.AutoSize = true;
            this.parentTermLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.parentTermLabel.ForeColor = System.Drawing.Color.DimGray;
            this.parentTermLabel.Location = new System.Drawing.Point(3, 170);
            this.parentTermLabel.MinimumSize = new System.Drawing.Size(0, 20);
            this.parentTermLabel.Name = "parentTermLabel";
            this.multilingualExtenderProvider1.SetResourceKey(this.parentTermLabel, "UI_ParentTerm");
            this.parentTermLabel.Size = new System.Drawing.Size(75, 20);
            this.parentTermLabel.TabIndex = 7;
            this.parentTermLabel.Text = "Род. термин";
            this.parentTermLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // parentTermTextbox
            // 
            this.parentTermTextbox.BackColor = System.Drawing.SystemColors.Window;
            this.parentTermTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.parentTermTextbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.parentTermTextbox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.parentTermTextbox.Location = new System.Drawing.Point(10, 193);
            this.parentTermTextbox.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.parentTermTextbox.Name = "parentTermTextbox";
            this.parentTermTextbox.ReadOnly = true;
            this.parentTermTextbox.Size = new System.Drawing.Size(217, 13);
            this.parentTermTextbox.TabIndex = 8;
            this.parentTermTextbox.TabStop = false;
            this.parentTermTextbox.Text = "Сущность";
            // 
            // parentDescriptionLabel
            // 
            this.parentDescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.parentDescriptionLabel.AutoSize = true;
            this.parentDescriptionLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.parentDescriptionLabel.ForeColor = System.Drawing.Color.DimGray;
            this.parentDescriptionLabel.Location = new System.Drawing.Point(3, 209);
            this.parentDescriptionLabel.MinimumSize = new System.Drawing.Size(0, 20);
            this.parentDescriptionLabel.Name = "parentDescriptionLabel";
            this.multilingualExtenderProvider1.SetResourceKey(this.parentDescriptionLabel, "UI_ParentTermDescription");
            this.parentDescriptionLabel.Size = new System.Drawing.Size(139, 20);
            this.parentDescriptionLabel.TabIndex = 5;
            this.parentDescriptionLabel.Text = "Описание род. термина";
            this.parentDescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // parentDescriptionTextbox
            // 
            this.parentDescriptionTextbox.BackColor = System.Drawing.SystemColors.Window;
            this.parentDescriptionTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.parentDescriptionTextbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.parentDescriptionTextbox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.parentDescriptionTextbox.Location = new System.Drawing.Point(10, 232);
            this.parentDescriptionTextbox.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.parentDescriptionTextbox.Multiline = true;
            this.parentDescriptionTextbox.Name = "parentDescriptionTextbox";
            this.parentDescriptionTextbox.ReadOnly = true;
            this.parentDescriptionTextbox.Size = new System.Drawing.Size(217, 144);
            this.parentDescriptionTextbox.TabIndex = 6;
            this.parentDescriptionTextbox.TabStop = false;
            this.parentDescriptionTextbox.Text = resources.GetString("parentDescriptionTextbox.Text");
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label5.ForeColor = System.Drawing.Color.DimGray;
            this.label5.Location = new System.Drawing.Point(3, 379);
            this.label5.MinimumSize = new System.Drawing.Size(0, 20);
            this.label5.Name = "label5";
            this.multilingualExtenderProvider1.SetResourceKey(this.label5, "UI_Document");
            this.label5.Size = new System.Drawing.Size(61, 20);
            this.label5.TabIndex = 1;
            this.label5.Text = "Документ";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // documentTextbox
            // 
            this.documentTextbox.BackColor = System.Drawing.SystemColors.Window;
            this.documentTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.documentTextbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentTextbox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.documentTextbox.Location = new System.Drawing.Point(10, 402);
            this.documentTextbox.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.documentTextbox.Name = "documentTextbox";
            this.documentTextbox.ReadOnly = true;
            this.documentTextbox.Size = new System.Drawing.Size(217, 13);
            this.documentTextbox.TabIndex = 2;
            this.documentTextbox.TabStop = false;
            this.documentTextbox.Text = "The mass document.docx";
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label6.ForeColor = System.Drawing.Color.DimGray;
            this.label6.Location = new System.Drawing.Point(3, 418);
            this.label6.MinimumSize = new System.Drawing.Size(0, 20);
            this.label6.Name = "label6";
            this.multilingualExtenderProvider1.SetResourceKey(this.label6, "UI_Location");
            this.label6.Size = new System.Drawing.Size(107, 20);
            this.label6.TabIndex = 3;
            this.label6.Text = "Местоположение";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // locationTextbox
            // 
            this.locationTextbox.BackColor = System.Drawing.SystemColors.Window;
            this.locationTextbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.locationTextbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.locationTextbox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(48)))), ((int)(((byte)(48)))));
            this.locationTextbox.Location = new System.Drawing.Point(10, 441);
            this.locationTextbox.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.locationTextbox.Name = "locationTextbox";
            this.locationTextbox.ReadOnly = true;
            this.locationTextbox.Size = new System.Drawing.Size(217, 13);
            this.locationTextbox.TabIndex = 4;
            this.locationTextbox.TabStop = false;
            this.locationTextbox.Text = "c:\\docs\\samples\\Sample document location";
            // 
            // searchScopeSelector1
            // 
            this.searchScopeSelector1.AutoSize = true;
            this.searchScopeSelector1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchScopeSelector1.Location = new System.Drawing.Point(58, 3);
            this.searchScopeSelector1.Margin = new System.Windows.Forms.Padding(0);
            this.searchScopeSelector1.MinimumSize = new System.Drawing.Size(0, 23);
            this.searchScopeSelector1.Name = "searchScopeSelector1";
            this.searchScopeSelector1.Padding = new System.Windows.Forms.Padding(0, 0, 20, 0);
            this.searchScopeSelector1.SelectedScope = null;
            this.searchScopeSelector1.Size = new System.Drawing.Size(421, 30);
            this.searchScopeSelector1.TabIndex = 3;
            this.searchScopeSelector1.TabStop = false;
            this.searchScopeSelector1.SelectedScopeChange += new System.EventHandler(this.searchScopeSelector1_SelectedScopeChange);
            // 
            // multilingualExtenderProvider1
            // 
            this.multilingualExtenderProvider1.ResourceManager = null;
            // 
            // SelectTermForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1079, 496);
            this.Controls.Add(this.splitContainer2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "SelectTermForm";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.multilingualExtenderProvider1.SetResourceKey(this, "UI_SelectTermForm_Text");
            this.Text = "Выберите термин для вставки";
            this.Activated += new System.EventHandler(this.Form_Activated);
            this.Load += new System.EventHandler(this.Form_Load);
            this.Shown += new System.EventHandler(this.SelectTermForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Form_KeyPress);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.termContainer.ResumeLayout(false);
            this.termContainer.PerformLayout();
            this.subTermContainer.ResumeLayout(false);
            this.subTermContainer.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.detailsPanel.ResumeLayout(false);
            this.detailsPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ListView terms;
        private System.Windows.Forms.ColumnHeader TermColumn;
        private System.Windows.Forms.ColumnHeader DocNameColumn;
        private System.Windows.Forms.ColumnHeader LocationColumn;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label label2;
        private ScopeSelector searchScopeSelector1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TableLayoutPanel detailsPanel;
        private System.Windows.Forms.ColumnHeader SubTermColumn;
        private System.Windows.Forms.Button reloadButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TextBox locationTextbox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox documentTextbox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox descriptionTextBox;
        private System.Windows.Forms.Label parentDescriptionLabel;
        private System.Windows.Forms.TextBox parentDescriptionTextbox;
        private System.Windows.Forms.Label parentTermLabel;
        private System.Windows.Forms.TextBox parentTermTextbox;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Timer timer1;
        private MultilingualExtenderProvider multilingualExtenderProvider1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel termContainer;
        private System.Windows.Forms.Button insertTerm;
        private System.Windows.Forms.TextBox termTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel subTermContainer;
        private System.Windows.Forms.Button insertSubTerm;
        private System.Windows.Forms.TextBox subtermTextBox;
        private System.Windows.Forms.Label subTermLabel;
    }
}
