/*
 * Keeps process-wide static references to the add-in instance and the Word application factory,
 * each of which can be assigned only once, and builds the ribbon collection lazily from that
 * factory. Factory must be assigned before Ribbons is first read, because the ribbon collection is
 * built from Factory.GetRibbonFactory().
 */
namespace UseTermWordAddin {
    using System;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Word;
    using Microsoft.Office.Tools.Word;
    using Word = Microsoft.Office.Interop.Word;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Globals {
        
        private static ThisAddIn _ThisAddIn2007;
        
        private static Microsoft.Office.Tools.Word.ApplicationFactory _factory;
        
        private Globals() {
        }
        
        internal static ThisAddIn ThisAddIn {
            get {
                return Globals._ThisAddIn2007;
            }
            // The first non-null value sticks, and any later assignment throws
            // NotSupportedException, even if it is the same instance. Assigning null while the
            // field is unset leaves it unset.
            set {
                if ((Globals._ThisAddIn2007 == null)) {
                    Globals._ThisAddIn2007 = value;
                }
                else {
                    throw new System.NotSupportedException();
                }
            }
        }

        internal static Microsoft.Office.Tools.Word.ApplicationFactory Factory {
            get {
                return Globals._factory;
            }
            set {
                if ((Globals._factory == null)) {
                    Globals._factory = value;
                }
                else {
                    throw new System.NotSupportedException();
                }
            }
        }
        
        internal static ThisRibbonCollection Ribbons {
            get {
                // The collection is created on first access and cached. If Factory is still null
                // at this point, the call throws NullReferenceException.
                if ((_ThisRibbonCollection == null)) {
                    _ThisRibbonCollection = new ThisRibbonCollection(Factory.GetRibbonFactory());
                }
                return _ThisRibbonCollection;
            }
        }
    }
}
