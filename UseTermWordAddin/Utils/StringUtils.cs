/*
 * Helpers that build length-limited text: AddStringWithDot joins fragments into dot-separated
 * sentences and Restrain shortens one string, both ending a cut with "...".
 */
using System;
using System.Text;


namespace UseTermWordAddin.Utils
{
    public static class StringUtils
    {
        /// <summary>
        /// limitReached is only ever set to true, never reset, so one flag can follow a series of
        /// calls on the same builder; null or whitespace fragments are skipped.
        /// </summary>
        public static void AddStringWithDot(this StringBuilder sb, string s, ref bool limitReached, int limitLengthTo = 512)
        {
            if (string.IsNullOrWhiteSpace(s))
                return;

            if (sb.Length > 0)
            {
                // A fragment is separated by ". ", or by just a space when the text already ends
                // with a dot.
                sb.Append((sb[sb.Length - 1] == '.') ? " " : ". ");
            }

            if (sb.Length > limitLengthTo)
            {
                limitReached = true;
                return;
            }

            if (sb.Length + s.Length > limitLengthTo)
            {
                // Cuts s so that the text plus "..." ends at the limit. Example: sb 500, s 20,
                // limit 512 keeps 20-(500+20-512+3)=9 characters, giving 500+9+3=512. With no
                // room left for "...", nothing is added.
                if (sb.Length + 3 <= limitLengthTo)
                {
                    s = s.Substring(0, Math.Max(0, s.Length - Math.Max(0, sb.Length + s.Length - limitLengthTo + 3)));
                    sb.Append(s);
                    sb.Append("...");
                }

                limitReached = true;
                return;
            }

            sb.Append(s);
        }


        public static string Restrain(string s, int limitLengthTo)
        {
            if (s == null)
                return s;

            if (s.Length > limitLengthTo)
            {
                // Keeps limitLengthTo - 3 characters plus "...", e.g. 10 characters with limit 8
                // keep 5 and give 8 in total.
                return s.Substring(0, s.Length - Math.Max(0, s.Length - limitLengthTo + 3)) + "...";
            }

            return s;
        }
    }
}
