/*
 * Fills the base class's per-character table with Latin text for each Russian Cyrillic letter and
 * registers it under the direction key ru-en. The factory finds this class by reflection and
 * creates it with its parameterless constructor. That constructor, and the direction it sets, are
 * what make the table available.
 */
namespace Rallavik.UseTerm.Common.Utils.Data.Transliteration
{
    public class RuEnTransliteration : Transliteration
    {
        public RuEnTransliteration()
            : base()
        {
            // The factory keys instances by this value, so a second class that also sets ru-en
            // would make the factory's Dictionary.Add throw.
            direction = "ru-en";

            #region Russian To Latin
            // Each call goes to Hashtable.Add, so listing the same letter twice throws
            // ArgumentException inside this constructor.
            AddToken('а', "a");
            AddToken('б', "b");
            AddToken('в', "v");
            AddToken('г', "g");
            AddToken('д', "d");
            AddToken('е', "e");
            AddToken('ё', "yo");
            AddToken('ж', "zh");
            AddToken('з', "z");
            AddToken('и', "i");
            AddToken('й', "y");
            AddToken('к', "k");
            AddToken('л', "l");
            AddToken('м', "m");
            AddToken('н', "n");
            AddToken('о', "o");
            AddToken('п', "p");
            AddToken('р', "r");
            AddToken('с', "s");
            AddToken('т', "t");
            AddToken('у', "u");
            AddToken('ф', "f");
            AddToken('х', "h");
            AddToken('ц', "c");
            AddToken('ч', "ch");
            AddToken('ш', "sh");
            AddToken('щ', "shsh");
            // The hard and soft signs map to empty strings and disappear from the output; for
            // example, объём becomes o+b+""+yo+m = obyom.
            AddToken('ъ', "");
            AddToken('ы', "y");
            AddToken('ь', "");
            AddToken('э', "e");
            AddToken('ю', "yu");
            AddToken('я', "ya");
            #endregion

            #region Russian To Latin (Upper Case)
            // Upper-case letters need their own entries because lookup matches the exact char; in
            // multi-letter results only the first letter is capitalized, so Щ gives Shsh.
            AddToken('А', "A");
            AddToken('Б', "B");
            AddToken('В', "V");
            AddToken('Г', "G");
            AddToken('Д', "D");
            AddToken('Е', "E");
            AddToken('Ё', "Yo");
            AddToken('Ж', "Zh");
            AddToken('З', "Z");
            AddToken('И', "I");
            AddToken('Й', "Y");
            AddToken('К', "K");
            AddToken('Л', "L");
            AddToken('М', "M");
            AddToken('Н', "N");
            AddToken('О', "O");
            AddToken('П', "P");
            AddToken('Р', "R");
            AddToken('С', "S");
            AddToken('Т', "T");
            AddToken('У', "U");
            AddToken('Ф', "F");
            AddToken('Х', "H");
            AddToken('Ц', "C");
            AddToken('Ч', "Ch");
            AddToken('Ш', "Sh");
            AddToken('Щ', "Shsh");
            AddToken('Ъ', "");
            AddToken('Ы', "Y");
            AddToken('Ь', "");
            AddToken('Э', "E");
            AddToken('Ю', "Yu");
            AddToken('Я', "Ya");
            #endregion
        }
    }
}
