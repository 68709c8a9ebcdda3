namespace Rallavik.UseTerm.Abstract.UI.SearchScopesEditing
{
    partial class AggregatedScopeEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
          if (disposing && components != null) {
            components.Dispose();
          }
          base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
          this.splitContainer1 = new System.Windows.Forms.SplitContainer();
          this.editableScopeList = new Rallavik.UseTerm.Abstract.UI.SearchScopesEditing.EditableScopeList();
          ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
          this.splitContainer1.Panel1.SuspendLayout();
          this.splitContainer1.SuspendLayout();
          this.SuspendLayout();
          // 
          // splitContainer1
          // 
          this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
          this.splitContainer1.Location = new System.Drawing.Point(0, 0);
          this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
          this.splitContainer1.Name = "splitContainer1";
          // 
          // splitContainer1.Panel1
          // 
          this.splitContainer1.Panel1.Controls.Add(this.editableScopeList);
          this.splitContainer1.Size = new System.Drawing.Size(747, 425);
          this.splitContainer1.SplitterDistance = 292;
          this.splitContainer1.TabIndex = 0;
          // 
          // editableScopeList
          // 
          this.editableScopeList.AllowAddingPredefinedScopes = true;
          this.editableScopeList.Dock = System.Windows.Forms.DockStyle.Fill;
          this.editableScopeList.ExceptTypes = new Rallavik.UseTerm.Abstract.Documents.Search.ScopeType[0];
          this.editableScopeList.Location = new System.Drawing.Point(0, 0);
          this.editableScopeList.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
          this.editableScopeList.Name = "editableScopeList";
          this.editableScopeList.Size = new System.Drawing.Size(292, 425);
          this.editableScopeList.TabIndex = 0;
          // 
          // AggregatedScopeEditor
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.Controls.Add(this.splitContainer1);
          this.Name = "AggregatedScopeEditor";
          this.Size = new System.Drawing.Size(747, 425);
          this.Load += new System.EventHandler(this.AggregatedScopeEditor_Load);
          this.splitContainer1.Panel1.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
          this.splitContainer1.ResumeLayout(false);
          this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private EditableScopeList editableScopeList;


    }
}
