/*
 * Builds the ribbon that Word shows for documents, as RibbonType selects, and keeps a field for
 * each tab, group and button.
 */
using Microsoft.Office.Tools.Ribbon;

namespace UseTermWordAddin.UI
{
    public partial class Ribbon1
    {
        internal RibbonTab tab1;

        /// <summary>
        /// One tab with three groups: new terms, links and term management. Labels and tips come
        /// from the resources through the two extender providers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.multilingualExtenderProvider1 = new OfficeMultilingualExtenderProvider(this.components);
            this.tipMultilingualExtenderProvider1 = new OfficeTipMultilingualExtenderProvider(this.components);
            this.tab1 = this.Factory.CreateRibbonTab();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.group2 = this.Factory.CreateRibbonGroup();
            this.group3 = this.Factory.CreateRibbonGroup();
            this.insertTerm = this.Factory.CreateRibbonButton();
            this.insertSubTerm = this.Factory.CreateRibbonButton();
            this.useTerm = this.Factory.CreateRibbonButton();
            this.selectPrevTerm = this.Factory.CreateRibbonButton();
            this.selectNextTerm = this.Factory.CreateRibbonButton();
            this.deleteTerms = this.Factory.CreateRibbonButton();
            this.resyncTermDescr = this.Factory.CreateRibbonButton();
            // 
            // tab1
            // 
            this.tab1.Name = "tab1";
            this.tab1.Groups.Add(this.group1);
            this.tab1.Groups.Add(this.group2);
            this.tab1.Groups.Add(this.group3);
            this.multilingualExtenderProvider1.SetResourceKey(this.tab1, "Terminology");
            // 
            // group1
            // 
            this.group1.Name = "group1";
            this.group1.Items.Add(this.insertTerm);
            this.group1.Items.Add(this.insertSubTerm);
            this.multilingualExtenderProvider1.SetResourceKey(this.group1, "NewTerms");
            // 
            // group2
            // 
            this.group2.Name = "group2";
            this.group2.Items.Add(this.useTerm);
            this.group2.Items.Add(this.selectPrevTerm);
            this.group2.Items.Add(this.selectNextTerm);
            this.multilingualExtenderProvider1.SetResourceKey(this.group2, "Links");
            // 
            // group3
            // 
            this.group3.Name = "group3";
            this.group3.Items.Add(this.deleteTerms);
            this.group3.Items.Add(this.resyncTermDescr);
            this.multilingualExtenderProvider1.SetResourceKey(this.group3, "TermsManagement");
            // 
            // buttons
            // 
            this.insertTerm.Name = "insertTerm";
            this.multilingualExtenderProvider1.SetResourceKey(this.insertTerm, "CreateTerm");
            this.tipMultilingualExtenderProvider1.SetResourceKey(this.insertTerm, "UI_CreateTerm_tip");
            this.insertSubTerm.Name = "insertSubTerm";
            this.multilingualExtenderProvider1.SetResourceKey(this.insertSubTerm, "CreateSubTerm");
            this.tipMultilingualExtenderProvider1.SetResourceKey(this.insertSubTerm, "UI_CreateSubTerm_tip");
            this.useTerm.Name = "useTerm";
            this.multilingualExtenderProvider1.SetResourceKey(this.useTerm, "SelectTerm");
            this.tipMultilingualExtenderProvider1.SetResourceKey(this.useTerm, "UI_SelectTerm_tip");
            this.selectPrevTerm.Name = "selectPrevTerm";
            this.multilingualExtenderProvider1.SetResourceKey(this.selectPrevTerm, "PrevTerm");
            this.tipMultilingualExtenderProvider1.SetResourceKey(this.selectPrevTerm, "UI_PrevTerm_tip");
            this.selectNextTerm.Name = "selectNextTerm";
            this.multilingualExtenderProvider1.SetResourceKey(this.selectNextTerm, "NextTerm");
            this.tipMultilingualExtenderProvider1.SetResourceKey(this.selectNextTerm, "UI_NextTerm_tip");
            this.deleteTerms.Name = "deleteTerms";
            this.multilingualExtenderProvider1.SetResourceKey(this.deleteTerms, "DeleteTerms");
            this.tipMultilingualExtenderProvider1.SetResourceKey(this.deleteTerms, "UI_DeleteTerms_tip");
            this.resyncTermDescr.Name = "resyncTermDescr";
            this.multilingualExtenderProvider1.SetResourceKey(this.resyncTermDescr, "ResyncTermDescr");
            this.tipMultilingualExtenderProvider1.SetResourceKey(this.resyncTermDescr, "UI_ResyncTermDescr_tip");
            // 
            // Ribbon1
            // 
            this.RibbonType = "Microsoft.Word.Document";
            this.Tabs.Add(this.tab1);
        }
    }
}
