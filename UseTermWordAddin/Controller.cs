/*
 * Connects the Word application, its selection and the keyboard to the add-in's term commands.
 * Properties read Word state defensively, turning exceptions into null or false, and small wrapper
 * methods expose them as bool checks. Selection-change handlers invalidate one matching condition,
 * while each insert action invalidates the whole conditions list after changing the document. Two
 * handlers on the global InterceptKeys.KeyPressed event map key chords onto commands, but only
 * after SubscribeToKeyboardEvents, and Dispose detaches them. Term insertion and navigation go
 * through termSerializer; term references go through termRefSerializer and the SelectTermForm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallavik.UseTerm.Abstract;
using Rallavik.UseTerm.Abstract.Commands;
using Rallavik.UseTerm.Abstract.UI;
using Rallavik.UseTerm.Framework.DesignByContract;
using CommonServiceLocator;
using UseTermWordAddin.Properties;
using Word = Microsoft.Office.Interop.Word;

namespace UseTermWordAddin
{
    public partial class Controller
    {
        private readonly Word.Application application;
        private readonly TermSerializer termSerializer;
        private readonly TermRefSerializer termRefSerializer;
        private readonly IServiceLocator serviceLocator;

        /// <summary>
        /// One condition per state check; each selection-change handler below calls Invalidate on
        /// exactly one of these.
        /// </summary>
        private FunctionalCondition isActiveDocumentEditableCondition;
        private FunctionalCondition isThereActiveDocumentCondition;
        private FunctionalCondition activeSelectionIsSuitableForInsertingTermCondition;
        private FunctionalCondition activeSelectionHasTermCondition;
        private FunctionalCondition isThereParentTermAboveCondition;

        #region Commands

        /// <summary>
        /// Only this class or a derived class can assign these; the key handlers run
        /// InsertTermCommand, InsertSubTermCommand and InsertTermReferenceCommand through RunIfCan.
        /// </summary>
        public Command SelectPrevTermCommand { get; protected set; }
        public Command InsertSubTermCommand { get; protected set; }
        public Command InsertTermReferenceCommand { get; protected set; }
        public Command InsertTermCommand { get; protected set; }
        public Command SelectNextTermCommand { get; protected set; }
        public Command DeleteTermsCommand { get; protected set; }
        public Command ResyncTermDescrCommand { get; protected set; }

        #endregion

        /// <summary>
        /// Any exception Word raises while reading ActiveDocument becomes null, so callers test for
        /// null instead of catching; IsThereActiveDocument and IsActiveDocumentEditable rely on
        /// this.
        /// </summary>
        public Word.Document ActiveDocument
        {
            get
            {
                try
                {
                    return application.ActiveDocument;
                }
                catch(Exception)
                {
                    return null;
                }
            }
        }

        public bool IsThereActiveDocument
        {
            get { return ActiveDocument != null; }
        }

        /// <summary>
        /// False both when no document is open and when the open one is read-only; the null test
        /// comes first so ReadOnly is never read on null.
        /// </summary>
        public bool IsActiveDocumentEditable
        {
            get
            {
                var doc = ActiveDocument;
                return doc != null && !doc.ReadOnly;
            }
        }

        /// <summary>
        /// True when at least one bookmark in the current selection is classified by
        /// termSerializer.IsParentTerm.
        /// </summary>
        public bool ActiveSelectionHasParentTerm
        {
            get
            {
                return application.Selection.MayGet(s => s.Bookmarks.Cast<Word.Bookmark>().Any(termSerializer.IsParentTerm));
            }
        }

        public bool ActiveSelectionHasTerm
        {
            get
            {
                return 
                    application.Selection.MayGet(s => s.Bookmarks.Cast<Word.Bookmark>().Any(termSerializer.IsTerm));
            }
        }

        /// <summary>
        /// Requires the serializer to accept the selected text and the selection to hold no term
        /// bookmark, so text already inside a term is rejected; any exception from either check
        /// yields false.
        /// </summary>
        public bool IsSelectionTextSuitableForInsertingTerm
        {
            get
            {
                try
                {
                    return termSerializer.IsSelectionTextSuitableForInsertingTerm(application.Selection) &&
                        !ActiveSelectionHasTerm;
                }catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// The found bookmark is discarded; only whether TryGetParentTermBookmarkAbove succeeds
        /// matters. A null Selection gives false before Range is read.
        /// </summary>
        public bool IsThereParentTermAbove
        {
            get
            {
                Word.Bookmark bm;
                return application.Selection != null &&
                        termSerializer.TryGetParentTermBookmarkAbove(application.Selection.Range,
                                                                       out bm);
            }
        }

        /// <summary>
        /// Resolved from the service locator on every access, so the form's lifetime follows the
        /// locator's registration.
        /// </summary>
        public SelectTermForm SelectTermForm
        {
            get { return serviceLocator.GetInstance<SelectTermForm>(); }
        }

        /// <summary>
        /// The insert actions invalidate these conditions together and Dispose disables them
        /// together.
        /// </summary>
        IList<Condition> conditions = new List<Condition>();

        public Controller(IServiceLocator serviceLocator, Word.Application application, TermSerializer termSerializer, TermRefSerializer termRefSerializer)
        {
            // All four dependencies are checked before any is stored, and Init runs only after
            // every field is assigned.
            Preconditions.NotNull(application, "application");
            Preconditions.NotNull(termSerializer, "termSerializer");
            Preconditions.NotNull(serviceLocator, "serviceLocator");
            Preconditions.NotNull(termRefSerializer, "termRefSerializer");
            this.application = application;
            this.termSerializer = termSerializer;
            this.termRefSerializer = termRefSerializer;
            this.serviceLocator = serviceLocator;
            Init();

            
        }

        /// <summary>
        /// Removes both key handlers and disables every collected condition. Each removal takes off
        /// one subscription, so SubscribeToKeyboardEvents should be called at most once per
        /// controller.
        /// </summary>
        public void Dispose()
        {
            InterceptKeys.KeyPressed -= InsertTermReference_KeyCombinationPressed;
            InterceptKeys.KeyPressed -= InsertTerm_KeyCombinationPressed;
            conditions.Disable();
        }

        /// <summary>
        /// Keyboard shortcuts stay inactive until this is called; both handlers sit on the same
        /// global event and each skips events already marked handled.
        /// </summary>
        public void SubscribeToKeyboardEvents()
        {
            
            InterceptKeys.KeyPressed += InsertTermReference_KeyCombinationPressed;
            InterceptKeys.KeyPressed += InsertTerm_KeyCombinationPressed;
        }

        private void InsertTerm_KeyCombinationPressed(object sender, InterceptKeys.KeyPressedEventArgs e)
        {
            // Only Ctrl chords without Alt are considered, and an event the other handler already
            // handled is skipped.
            if (!e.Handled && (KeyFunctions.IsKeyDown(System.Windows.Forms.Keys.ControlKey)) &&
                 (!KeyFunctions.IsKeyDown(System.Windows.Forms.Keys.Alt)))
            {
                // Shift is tested first because Ctrl+Shift+D would also satisfy the plain D
                // branch; Ctrl+Shift+D inserts a sub-term, Ctrl+D a term.
                if (e.Key == System.Windows.Forms.Keys.D && (KeyFunctions.IsKeyDown(System.Windows.Forms.Keys.ShiftKey)))
                {
                    // Handled takes the command's result, so when the command cannot run or a
                    // dialog is open the key press is not consumed.
                    e.Handled = ExecuteIfDocWindowIsActive(()=> InsertSubTermCommand.RunIfCan());
                }
                else if (e.Key == System.Windows.Forms.Keys.D)
                {
                    e.Handled = ExecuteIfDocWindowIsActive(()=> InsertTermCommand.RunIfCan());
                }
            }
        }

        private void InsertTermReference_KeyCombinationPressed(object sender, InterceptKeys.KeyPressedEventArgs e)
        {
            // Ctrl+Space starts term reference insertion; Shift and Alt are not checked here.
            if ( !e.Handled && (KeyFunctions.IsKeyDown(System.Windows.Forms.Keys.ControlKey)) && e.Key == System.Windows.Forms.Keys.Space)
            {
                e.Handled = ExecuteIfDocWindowIsActive(() => InsertTermReferenceCommand.RunIfCan());
            }
        }

        /// <summary>
        /// Short-circuit order matters: while any dialog is active, func is never invoked and false
        /// is returned, leaving the key unhandled.
        /// </summary>
        private bool ExecuteIfDocWindowIsActive(Func<bool> func)
        {
            return (!InterceptKeys.AnyDialogActive() && func());
        }

        /// <summary>
        /// Parameterless bool wrappers over the state properties, one per condition.
        /// </summary>
        private bool IsActiveDocumentEditable_Condition()
        {
            return IsActiveDocumentEditable;
        }
        private bool IsThereActiveDocument_Condition()
        {
            return IsThereActiveDocument;
        }

        private bool activeSelectionIsSuitableForInsertingTerm_Condition()
        {
            return IsSelectionTextSuitableForInsertingTerm;
        }

        /// <summary>
        /// Each selection-change handler ignores its selection argument and invalidates only its
        /// own condition.
        /// </summary>
        private void ActiveSelectionChange_SuitableForInsertingTerm(Word.Selection sel)
        {
            activeSelectionIsSuitableForInsertingTermCondition.Invalidate(); 
        }

        private bool thereIsParentTermAbove_Condition()
        {
            return IsThereParentTermAbove;
        }

        private void ActiveSelectionChange_ParentTermAbove(Word.Selection sel)
        {
            isThereParentTermAboveCondition.Invalidate();
        }

        private bool activeSelectionHasTerm_Condition()
        {
            return ActiveSelectionHasTerm;
        }

        private void ActiveSelectionChange_HasTerm(Word.Selection sel)
        {
            activeSelectionHasTermCondition.Invalidate();
        }

        /// <summary>
        /// The serializer turns the selection into a term bookmark; selecting its range puts the
        /// cursor on the new term, and all conditions are invalidated because the selection now
        /// holds a term and is no longer suitable for inserting one.
        /// </summary>
        private void InsertTerm_Action()
        {
            var bm = termSerializer.MakeSelectionATerm(application.Selection);
            bm.Range.Select();
            conditions.Invalidate();
        }

        private void InsertSubTerm_Action()
        {
            var bm = termSerializer.MakeSelectionASubTerm(application.Selection);
            bm.Range.Select();
            conditions.Invalidate();
        }

        private void InsertTermReference_Action()
        {
            // An unsaved document has an empty Path, and a term reference needs a saved document,
            // so the user is shown an error and nothing is inserted.
            if (string.IsNullOrEmpty(ActiveDocument.Path))
            {
                UseTermWordAddin.Utils.ErrorHandling.ShowErrorDialog(MLResources.Error_MustSaveDocForSelectingTerm);
                return;
            }
            // The text range at the cursor supplies the trimmed search text; when it is null the
            // search text is empty and the reference goes at the previous selection's range
            // instead.
            var r = WordRoutines.GetCurrentTextRange(application);
            var oldSelection = application.Selection.MayGet(s => s.Range);
            var txt = r != null ? r.Text.Trim() : string.Empty;
            r = r ?? oldSelection;
            // The active document window's handle is wrapped and passed to ShowAndTrySelect as its
            // window argument.
            var wnd = new ManagedWindow(new IntPtr(UseTermWordAddin.UI.UIRoutines.GetActiveDocWindowHwnd(application)));
            // When a term is chosen, focus returns to the document window before the hyperlink is
            // inserted at r, then conditions are invalidated and r is selected again; on cancel
            // only focus is restored. Both callbacks use oldSelection's document window.
            SelectTermForm.ShowAndTrySelect(txt, (term, text) =>
            {
                oldSelection.Document.ActiveWindow.SetFocus();
                termRefSerializer.InsertHyperlinkToTerm(r, term, text, true);
                conditions.Invalidate();
                r.Select();
            }, 
            () => oldSelection.Document.ActiveWindow.SetFocus(), wnd);
            
        }

        /// <summary>
        /// Moves the selection to the nearest term bookmark above the current range; with no
        /// Selection or no bookmark found, the selection stays as it was.
        /// </summary>
        private void SelectPrevTermCommand_Do()
        {
            Word.Bookmark bm;
            if (application.Selection != null && termSerializer.TryGetTermBookmarkAbove(application.Selection.Range, out bm))
            {
                bm.Range.Select();
            }
        }

        /// <summary>
        /// Same as SelectPrevTermCommand_Do but searches below the current range.
        /// </summary>
        private void SelectNextTermCommand_Do()
        {
            Word.Bookmark bm;
            if (application.Selection != null && termSerializer.TryGetTermBookmarkBelow(application.Selection.Range, out bm))
            {
                bm.Range.Select();
            }
        }

    }
}
