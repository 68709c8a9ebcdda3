/*
 * Rewrites a string one character at a time through a table that subclasses fill, and copies
 * unmapped characters through unchanged. Direction names the table so the factory can find it.
 */
using System.Collections;
using System.Linq;
using System.Text;

namespace Rallavik.UseTerm.Common.Utils.Data.Transliteration
{
    public class Transliteration
    {
        protected string direction;
        public string Direction
        {
            get
            {
                return direction;
            }
        }

        private readonly Hashtable hashTable = new Hashtable();

        protected void AddToken(char token, string transliteration)
        {
            hashTable.Add(token, transliteration);
        }

        public string Transliterate(string inputValue)
        {
            StringBuilder result = new StringBuilder();
            foreach (char ch in inputValue)
            {
                // A mapped character can become several characters (ж becomes zh) or none at all;
                // nothing here handles letter sequences.
                if (hashTable.ContainsKey(ch))
                    result.Append(hashTable[ch]);
                else
                    result.Append(ch);
            }

            return result.ToString();
        }
    }
}
