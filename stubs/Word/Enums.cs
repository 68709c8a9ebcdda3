// Stand-in for Word's object model (Microsoft.Office.Interop.Word): the enumerations and event
// delegates that the add-in uses.
namespace Microsoft.Office.Interop.Word
{
    public enum WdUnits
    {
        wdWord = 2,
        wdSentence = 3,
        wdParagraph = 4
    }

    public enum WdStyleType
    {
        wdStyleTypeParagraph = 1,
        wdStyleTypeCharacter = 2
    }

    public enum WdWordDialog
    {
        wdDialogFileSaveAs = 84
    }

    public delegate void ApplicationEvents4_WindowSelectionChangeEventHandler(Selection Sel);

    public delegate void ApplicationEvents4_DocumentChangeEventHandler();

    public delegate void ApplicationEvents4_QuitEventHandler();
}
