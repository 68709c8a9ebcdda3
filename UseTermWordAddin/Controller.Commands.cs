/*
 * Builds the add-in's commands and two of their actions. Each command pairs an action with the
 * conditions that enable it. The conditions share one collection, which Word's selection and
 * document events keep current and which deletion also invalidates after it changes the document.
 * Resyncing opens each linked document through the opener manager and copies the matching term's
 * description onto the hyperlink.
 */
using System;
using System.Linq;
using Rallavik.UseTerm.Abstract;
using Rallavik.UseTerm.Abstract.Commands;
using Rallavik.UseTerm.Abstract.Documents;
using Rallavik.UseTerm.Abstract.Documents.Storages;
using Word = Microsoft.Office.Interop.Word;

namespace UseTermWordAddin
{
    public partial class Controller
    {
        /// <summary>
        /// Builds the conditions and the commands on them, and follows Word's selection and active
        /// document so that the commands' states stay current.
        /// </summary>
        private void Init()
        {
            isThereActiveDocumentCondition = conditions.AddNew(IsThereActiveDocument_Condition);
            isActiveDocumentEditableCondition = conditions.AddNew(IsActiveDocumentEditable_Condition);
            activeSelectionIsSuitableForInsertingTermCondition = conditions.AddNew(activeSelectionIsSuitableForInsertingTerm_Condition);
            activeSelectionHasTermCondition = conditions.AddNew(activeSelectionHasTerm_Condition);
            isThereParentTermAboveCondition = conditions.AddNew(thereIsParentTermAbove_Condition);

            // Each command gets only the conditions listed for it: InsertSubTerm also needs a
            // parent term above, while the previous and next term commands need an open document
            // but not an editable one.
            InsertTermCommand = new ActionCommand(InsertTerm_Action, isActiveDocumentEditableCondition,
                activeSelectionIsSuitableForInsertingTermCondition);
            InsertSubTermCommand = new ActionCommand(InsertSubTerm_Action, isActiveDocumentEditableCondition,
                activeSelectionIsSuitableForInsertingTermCondition, isThereParentTermAboveCondition);
            InsertTermReferenceCommand = new ActionCommand(InsertTermReference_Action, isActiveDocumentEditableCondition);
            SelectPrevTermCommand = new ActionCommand(SelectPrevTermCommand_Do, isThereActiveDocumentCondition);
            SelectNextTermCommand = new ActionCommand(SelectNextTermCommand_Do, isThereActiveDocumentCondition);
            DeleteTermsCommand = new ActionCommand(DeleteTerms_Action, isActiveDocumentEditableCondition, activeSelectionHasTermCondition);
            ResyncTermDescrCommand = new ActionCommand(ResyncTermDescr_Action, isActiveDocumentEditableCondition);

            // Each of these handlers refreshes one selection-dependent condition, while a document
            // switch invalidates the whole collection at once.
            application.WindowSelectionChange += ActiveSelectionChange_SuitableForInsertingTerm;
            application.WindowSelectionChange += ActiveSelectionChange_ParentTermAbove;
            application.WindowSelectionChange += ActiveSelectionChange_HasTerm;
            application.DocumentChange += () => conditions.Invalidate();
        }

        /// <summary>
        /// The terms in the selection stop being terms: their style and bookmarks go, the text
        /// stays.
        /// </summary>
        private void DeleteTerms_Action()
        {
            // ToArray takes the term bookmarks before any of them is deleted, so the deletion does
            // not change the collection that is still being read.
            var bookmarks = application.Selection.Bookmarks.Cast<Word.Bookmark>().Where(termSerializer.IsTerm).ToArray();
            termSerializer.DeleteTermBookmarks(bookmarks, () => conditions.Invalidate());
        }

        /// <summary>
        /// Reads each term referenced in the selection again from its document and gives the
        /// reference the term's current description.
        /// </summary>
        private void ResyncTermDescr_Action()
        {
            var openerManager = serviceLocator.GetInstance<OpenerManager>();
            foreach (Word.Hyperlink link in application.Selection.Range.Hyperlinks)
            {
                Location location;
                // Links without a sub-address, and links whose address does not convert to a
                // Location, are skipped; an address that is not a valid URI makes the Uri
                // constructor throw instead.
                if (string.IsNullOrEmpty(link.SubAddress) || !new Uri(link.Address).TryCastToLocation(out location))
                    continue;
                using (var reader = openerManager.GetOpenerForLocation(location).ReadTerms(location))
                {
                    // The sub-address is matched against the term's Id; a new reader is opened and
                    // disposed for each link, so a document that several links point to is read
                    // once per link.
                    var term = reader.Read().FirstOrDefault(t => t.Id == link.SubAddress);
                    if (term != null)
                        termRefSerializer.SetDescription(link, term);
                }
            }
        }
    }
}
