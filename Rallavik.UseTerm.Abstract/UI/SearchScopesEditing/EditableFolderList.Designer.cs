using System;
using System.Drawing;
using System.Windows.Forms;
using Rallavik.UseTerm.Abstract.UI.ValueBindings;
using Rallavik.UseTerm.Abstract.Properties;
using Rallavik.UseTerm.Common.Controls.HtmlLogPane;
namespace Rallavik.UseTerm.Abstract.UI.SearchScopesEditing
{
	partial class EditableFolderList
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.deleteButton = new System.Windows.Forms.ToolStripButton();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.imageButtonColumn1 = new ImageButtonColumn();
			this.multilingualExtenderProvider1 = new MultilingualExtenderProvider(this.components);
			this.pathColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.selectFolderColumn = new ImageButtonColumn();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.dataGridView1);
			this.groupBox3.Controls.Add(this.toolStrip1);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(0, 0);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Padding = new System.Windows.Forms.Padding(6);
			this.multilingualExtenderProvider1.SetResourceKey(this.groupBox3, "UI_SearchFolder");
			this.groupBox3.Size = new System.Drawing.Size(539, 458);
			this.groupBox3.TabIndex = 3;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Папки поиска";
			// 
			// dataGridView1
			// 
			this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.pathColumn,
			this.selectFolderColumn});
			this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView1.Location = new System.Drawing.Point(6, 44);
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.Size = new System.Drawing.Size(527, 408);
			this.dataGridView1.TabIndex = 0;
			this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.deleteButton});
			this.toolStrip1.Location = new System.Drawing.Point(6, 19);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Padding = new System.Windows.Forms.Padding(1);
			this.toolStrip1.Size = new System.Drawing.Size(527, 25);
			this.toolStrip1.TabIndex = 5;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// deleteButton
			// 
			this.deleteButton.Image = Resources.Remove;
			this.deleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(71, 20);
			this.deleteButton.Text = "Удалить";
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// imageButtonColumn1
			// 
			this.imageButtonColumn1.Bitmap = null;
			this.imageButtonColumn1.Name = "imageButtonColumn1";
			this.imageButtonColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.imageButtonColumn1.Width = 21;
			// 
			// multilingualExtenderProvider1
			// 
			this.multilingualExtenderProvider1.ResourceManager = null;
			// 
			// pathColumn
			// 
			this.pathColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.pathColumn.HeaderText = "Path";
			this.pathColumn.Name = "pathColumn";
			// 
			// selectFolderColumn
			// 
			this.selectFolderColumn.Bitmap = null;
			this.selectFolderColumn.HeaderText = "";
			this.selectFolderColumn.Name = "selectFolderColumn";
			this.selectFolderColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.selectFolderColumn.Width = 21;
			// 
			// EditableFolderList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox3);
			this.Name = "EditableFolderList";
			this.Size = new System.Drawing.Size(539, 458);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton deleteButton;
		private MultilingualExtenderProvider multilingualExtenderProvider1;
		private ImageButtonColumn imageButtonColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn pathColumn;
		private ImageButtonColumn selectFolderColumn;
	}
}
