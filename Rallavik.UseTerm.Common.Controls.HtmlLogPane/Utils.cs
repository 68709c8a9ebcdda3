/*
 * Helpers for the log pane's embedded pages and for the clipboard. LoadPage reads a page from the
 * assembly's resources and runs ProcessInstructions, which replaces context-variable tags with the
 * assembly path and resource tags with HtmlRes strings. EnsureLoaded waits briefly for a browser
 * to finish loading before its script is called. CopyToClipboard puts text on the clipboard from a
 * separate STA thread.
 */
namespace Rallavik.UseTerm.Common.Controls.HtmlLogPane
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;

    internal static class Utils
    {
        #region Static Fields

        /// <summary>
        /// Finds context-variable tags such as &lt;%=assembly_file_path%&gt;; contextvarNameRegex
        /// then captures the name from each match.
        /// </summary>
        private static Regex contextVarRegex = new Regex(@"<%=\w+%>", RegexOptions.Compiled | RegexOptions.Singleline);

        private static Regex contextvarNameRegex = new Regex(
            @"<%=\s*(\w+)\s*%>", RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// Finds resource tags of the form &lt;%$res: File,Name %&gt;; resourceNameRegex splits
        /// each match into file and name.
        /// </summary>
        private static Regex resourceRegex = new Regex(
            @"<%\$res:\s*\S+,\S+\s*%>", RegexOptions.Compiled | RegexOptions.Singleline);

        private static Regex resourceNameRegex = new Regex(
            @"<%\$res:\s*(?<res_file_name>\S+),(?<res_name>\S+)\s*%>", 
            RegexOptions.Compiled | RegexOptions.Singleline);

        #endregion

        #region Methods

        public static void EnsureLoaded(WebBrowser webBrowser)
        {
            if (webBrowser.ReadyState != WebBrowserReadyState.Complete)
            {
                // Tries four times, sleeping 100, 200, 300 and 400 ms after each failed check,
                // about one second in all, then returns even if loading is not complete.
                for (int i = 1; i < 5; i++)
                {
                    Application.DoEvents();
                    if (webBrowser.ReadyState == WebBrowserReadyState.Complete)
                    {
                        return;
                    }

                    Thread.Sleep(100 * i); // Sleep longer than each before
                }
            }
        }

        public static string ProcessResources(Match match)
        {
            Match matchName = resourceNameRegex.Match(match.Value);
            if (matchName.Success)
            {
                // the first match should be the resource name.
                Group resFileName = matchName.Groups["res_file_name"];
                Group resName = matchName.Groups["res_name"];

                if (resFileName.Success && resName.Success)
                {
                    // Only the HtmlRes file is looked up; any other file, like an unknown name
                    // below, shows the name as visible text such as &lt;Title&gt;.
                    if (resFileName.Value != "HtmlRes")
                    {
                        return "&lt;" + resName.Value + "&gt;";
                    }

                    string lRes = HtmlRes.ResourceManager.GetString(resName.Value);
                    if (lRes != null)
                    {
                        return lRes;
                    }

                    return "&lt;" + resName.Value + "&gt;";
                }
            }

            return null;
        }

        public static string ProcessContextVariables(Match match)
        {
            Match matchName = contextvarNameRegex.Match(match.Value);
            if (matchName.Success)
            {
                // the first match should be the variable name.
                Group pVarName = matchName.Groups[1];

                if (pVarName.Success)
                {
                    string pVarValue = pVarName.Value.Trim();
                    // Only these two names are known; the second doubles every backslash, so
                    // C:\a\b.dll becomes C:\\a\\b.dll.
                    switch (pVarValue)
                    {
                        case "assembly_file_path":
                            return Assembly.GetExecutingAssembly().Location;
                        case "assembly_file_path_dblslash":
                            return Assembly.GetExecutingAssembly().Location.Replace(@"\", @"\\");
                    }
                }
            }

            // An unknown variable is left as it is.
            return match.Value;
        }

        /// <summary>
        /// Context variables are replaced first, so text brought in from resources is not scanned
        /// for them.
        /// </summary>
        public static void ProcessInstructions(ref string html)
        {
            html = contextVarRegex.Replace(html, ProcessContextVariables);
            html = resourceRegex.Replace(html, ProcessResources);
        }

        /// <summary>
        /// Reads a page embedded in this assembly and processes its instructions.
        /// </summary>
        public static string LoadPage(string resourceName)
        {
            // GetManifestResourceStream returns null for a name not in the assembly, and the
            // StreamReader constructor then throws ArgumentNullException.
            Stream strm = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
            string lHtml;
            using (var reader = new StreamReader(strm))
            {
                lHtml = reader.ReadToEnd();
            }

            ProcessInstructions(ref lHtml);
            return lHtml;
        }

        public static void CopyToClipboard(string text, TextDataFormat textFormat)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }

            // Clipboard calls need a single-threaded apartment, so a new STA thread does the copy
            // and Join blocks the caller until it finishes.
            var t = new Thread(CopyToClipboardInternal);
            t.SetApartmentState(ApartmentState.STA);
            t.Start(new object[] { text, textFormat });
            t.Join();
        }

        /// <summary>
        /// The apartment comes from SetApartmentState in CopyToClipboard, which is set before the
        /// thread starts.
        /// </summary>
        [STAThread]
        internal static void CopyToClipboardInternal(object prms)
        {
            // prms must be object[] { string, TextDataFormat }, as built by CopyToClipboard.
            string txt = (string)((object[])prms)[0];
            TextDataFormat textFormat = (TextDataFormat)((object[])prms)[1];
            Clipboard.Clear();
            // SetText refuses empty text; an empty copy leaves the clipboard cleared.
            if (txt.Length > 0)
            {
                Clipboard.SetText(txt, textFormat);
            }
        }

        #endregion
    }
}
