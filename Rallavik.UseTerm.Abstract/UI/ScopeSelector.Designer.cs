namespace Rallavik.UseTerm.Abstract.UI
{
   partial class ScopeSelector
   {
      /// <summary>Required designer variable.</summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>Clean up any resources being used.</summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.comboBox1 = new System.Windows.Forms.ComboBox();
         this.button1 = new System.Windows.Forms.Button();
         this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
         this.tableLayoutPanel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // comboBox1
         // 
         this.comboBox1.Anchor = System.Windows.Forms.AnchorStyles.Left;
         this.comboBox1.FormattingEnabled = true;
         this.comboBox1.Location = new System.Drawing.Point(3, 4);
         this.comboBox1.Name = "comboBox1";
         this.comboBox1.Size = new System.Drawing.Size(672, 21);
         this.comboBox1.Sorted = true;
         this.comboBox1.TabIndex = 4;
         this.comboBox1.SelectedValueChanged += new System.EventHandler(this.comboBox1_SelectedValueChanged);
         this.comboBox1.TextChanged += new System.EventHandler(this.comboBox1_TextChanged);
         this.comboBox1.Validated += new System.EventHandler(this.comboBox1_Validated);
         // 
         // button1
         // 
         this.button1.Anchor = System.Windows.Forms.AnchorStyles.Right;
         this.button1.Location = new System.Drawing.Point(678, 3);
         this.button1.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
         this.button1.MaximumSize = new System.Drawing.Size(24, 23);
         this.button1.MinimumSize = new System.Drawing.Size(24, 23);
         this.button1.Name = "button1";
         this.button1.Size = new System.Drawing.Size(24, 23);
         this.button1.TabIndex = 5;
         this.button1.Text = "...";
         this.button1.UseVisualStyleBackColor = true;
         this.button1.Click += new System.EventHandler(this.button1_Click);
         // 
         // tableLayoutPanel1
         // 
         this.tableLayoutPanel1.ColumnCount = 2;
         this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
         this.tableLayoutPanel1.Controls.Add(this.button1, 1, 0);
         this.tableLayoutPanel1.Controls.Add(this.comboBox1, 0, 0);
         this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
         this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
         this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         this.tableLayoutPanel1.RowCount = 1;
         this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
         this.tableLayoutPanel1.Size = new System.Drawing.Size(705, 29);
         this.tableLayoutPanel1.TabIndex = 6;
         // 
         // ScopeSelector
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.tableLayoutPanel1);
         this.Margin = new System.Windows.Forms.Padding(0);
         this.Name = "ScopeSelector";
         this.Size = new System.Drawing.Size(705, 29);
         this.Load += new System.EventHandler(this.ScopeSelector_Load);
         this.tableLayoutPanel1.ResumeLayout(false);
         this.ResumeLayout(false);
      }

      #endregion

      private System.Windows.Forms.ComboBox comboBox1;
      private System.Windows.Forms.Button button1;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
   }
}
