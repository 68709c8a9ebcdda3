/*
 * Supplies ASP.NET global and local resource providers that read .resx files from
 * App_GlobalResources or from a page's App_LocalResources folder. Each provider fills a static
 * cache shared by all providers under one lock, storing one reader per culture taken from the file
 * names. It also adds a diagnostic-culture entry that reads the culture-neutral file again.
 * GetObject steps from the requested culture to its parent and then to the invariant culture to
 * choose a reader. XmlResourceHelper turns a page's virtual path into the base path of its local
 * .resx files.
 */
using System;
using System.Web;
using System.IO;
using System.Web.Compilation;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Resources;
using System.Globalization;
using System.Threading;
using Rallavik.UseTerm.Common.Utils.Data;
using Environment=Rallavik.UseTerm.Common.Utils.Data.Environment;

namespace Rallavik.UseTerm.Common.Localization
{
    /// <summary>
    /// Resource provider factory for the diagnostic language.
    /// </summary>
    public class DiagnosticResourceProviderFactory : ResourceProviderFactory
   {
        #region implement abstract

        /// <summary>
        /// The class key becomes the cache key, and the provider is marked global.
        /// </summary>
        public override IResourceProvider CreateGlobalResourceProvider(string classKey)
        {
            return new DiagnosticResourceProvider(null, classKey);
        }

        public override IResourceProvider CreateLocalResourceProvider(string virtualPath)
        {
            return new DiagnosticResourceProvider(virtualPath, null);
        }

        #endregion
    }


    class DiagnosticResourceProvider : IResourceProvider
    {
        /// <summary>
        /// Holds the page path for local providers or the class key for global ones. It is both the
        /// cache key and the file-name prefix searched for.
        /// </summary>
        private string virtualPath = null;
        private bool isGlobal = false;

        /// <summary>
        /// The cache is keyed first by class key or virtual path, then by culture. It is static, so
        /// readers are shared across providers, and every access locks on this dictionary.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<CultureInfo, IResourceReader>> resourceCache = new Dictionary<string, Dictionary<CultureInfo, IResourceReader>>();

		/// <summary>
		/// A non-empty class name makes a global provider, and the virtual path is then ignored.
		/// Resources are loaded eagerly here.
		/// </summary>
		public DiagnosticResourceProvider(string virtualPath, string className)
		{
			if (string.IsNullOrEmpty(className))
			{
				this.virtualPath = virtualPath;
				this.isGlobal = false;
			}
			else
			{
				this.virtualPath = className;
				this.isGlobal = true;
			}

			this.GetResources();
		}

		/// <summary>
		/// Moves one step up to the parent unless that parent is invariant. For example, fr-CA
		/// gives fr, while fr and the invariant culture stay unchanged.
		/// </summary>
		private CultureInfo GetNativeCulture(CultureInfo culture)
		{
			if (culture == null)
			{
				culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
			}

			if (culture.Parent != CultureInfo.InvariantCulture)
			{
				culture = culture.Parent;
			}
			return culture;
		}

        private void GetResources()
        {
            // The cache is shared: a key already loaded by another provider is kept as it is.
            lock (resourceCache)
            {
                if (resourceCache.ContainsKey(this.virtualPath))
                {
                    return;
                }

                // Without a request context no cache entry is made, so GetObject calls
                // GetResources again later.
                if (HttpContext.Current == null)
                {
                    return;
                }

                string path;
                if (this.isGlobal)
                {
                    // The trailing separator makes Path.GetDirectoryName at the scan return this
                    // folder itself.
                    path = Path.Combine(HttpRuntime.AppDomainAppPath, String.Format("App_GlobalResources{0}",Path.DirectorySeparatorChar));
                }
                else
                {
                    // This is a file path inside App_LocalResources, so only its directory is used
                    // for the scan.
                    path = XmlResourceHelper.GetLocalResxBasePath(this.virtualPath);
                }

                // For example, "Default.aspx" gives "Default.aspx.*resx", and a class key "Strings"
                // gives "Strings.*resx", which leaves out another key's "StringsExtra.resx".
                string pattern = Path.GetFileName(this.virtualPath) + ".*resx";

                // The entry is created before scanning, so a folder with no matching files still
                // leaves a cached empty dictionary.
                resourceCache[this.virtualPath] = new Dictionary<CultureInfo, IResourceReader>();

                foreach (string filePath in Directory.GetFiles(Path.GetDirectoryName(path), pattern))
                {
                    // The culture comes from the dot-separated parts of the file name.
                    // "Default.aspx.fr.resx" has four parts, giving fr. "Strings.de.resx" has
                    // three parts and, for a global key, gives de. "Default.aspx.resx" stays
                    // invariant. Add throws if two files map to one culture.
                    string[] nameParts = Path.GetFileName(filePath).Split(".".ToCharArray());
                    CultureInfo cultureInfo = CultureInfo.InvariantCulture;
                    if (nameParts.Length == 4)
                    {
                        cultureInfo = new CultureInfo(nameParts[2]);
                    }
                    else if (nameParts.Length == 3)
                    {
                        if (this.isGlobal)
                        {
                            cultureInfo = new CultureInfo(nameParts[1]);
                        }
                    }

                    resourceCache[this.virtualPath].Add(cultureInfo, new DiagnosticResourceReader(filePath, false));
                }
                IResourceReader resourceReader = resourceCache[this.virtualPath][CultureInfo.InvariantCulture];
                if (resourceReader != null)
                {
                    // The culture-neutral file is read a second time with the flag set to true,
                    // under a new DiagnosticCultureInfo key.
                    resourceCache[this.virtualPath].Add(new DiagnosticCultureInfo(), new DiagnosticResourceReader(((DiagnosticResourceReader)resourceReader).FileName, true));
                }
            }
        }

        #region IResourceProvider Members

        /// <summary>
        /// A null culture means the current UI culture.
        /// </summary>
        object IResourceProvider.GetObject(string resourceKey, CultureInfo culture)
        {
            IResourceReader readerToUse = null;
            if (culture == null)
            {
                culture = System.Globalization.CultureInfo.CurrentUICulture;
            }

            lock (resourceCache)
            {
                if (!resourceCache.ContainsKey(this.virtualPath))
                {
                    this.GetResources();
                }

                // The loop ends only by break, because readerToUse is assigned after it. If fr-CA
                // is requested with fr and invariant files present, it moves to fr and finds it on
                // the next pass. If de-DE is requested with no de file, it falls back to the
                // invariant culture.
                do
                {
                    if (resourceCache[this.virtualPath].ContainsKey(culture))
                    {
                        break;
                    }
                    else
                    {
                        culture = this.GetNativeCulture(culture);
                        if (!resourceCache[this.virtualPath].ContainsKey(culture))
                        {
                            culture = CultureInfo.InvariantCulture;
                        }
                        if (culture == CultureInfo.InvariantCulture)
                        {
                            break;
                        }
                    }
                }
                while (readerToUse == null);

                readerToUse = resourceCache[this.virtualPath][culture];
            }

		    // The key lookup runs outside the lock, on the reader chosen above.
		    return readerToUse == null ? null : ((DiagnosticResourceReader)readerToUse).GetObject(resourceKey);
        }


        /// <summary>
        /// Exposes the culture-neutral reader, or null while nothing is cached for this key.
        /// </summary>
        IResourceReader IResourceProvider.ResourceReader
        {
            get { lock (resourceCache) return resourceCache.ContainsKey(this.virtualPath)
		            ? resourceCache[this.virtualPath][CultureInfo.InvariantCulture]
		            : null;
            }
        }
        #endregion

    }


    internal static class XmlResourceHelper
    {
        private static readonly char[] TRIMCHARS = "/".ToCharArray();

        /// <summary>
        /// With application virtual path "/app", the id "/app/Sub/Page.aspx" becomes
        /// "Sub/Page.aspx". It then gives the path AppRoot/Sub/App_LocalResources/Page.aspx.resx,
        /// using the platform separator.
        /// </summary>
        internal static string GetLocalResxBasePath(string pageId)
        {
            if (string.IsNullOrEmpty(pageId))
            {
                pageId = "";
            }
            else
            {
                // The application's virtual path, without its leading slash, is removed
                // case-insensitively from the start of the id, as a whole folder name.
                pageId = Regex.Replace(pageId, "^/?" + Regex.Escape(HttpRuntime.AppDomainAppVirtualPath.TrimStart(TRIMCHARS)) + "(?=/|$)", "", RegexOptions.IgnoreCase);
            }

            pageId = pageId.Replace("..", ".").TrimStart(TRIMCHARS).Replace('/', Path.DirectorySeparatorChar);

            string fullPath = Path.Combine(HttpRuntime.AppDomainAppPath, pageId);

            var pathBuilder = new StringBuilder();
            pathBuilder.Append(Path.GetDirectoryName(fullPath))
                .Append(Path.DirectorySeparatorChar)
                .Append("App_LocalResources")
                .Append(Path.DirectorySeparatorChar)
                .Append(Path.GetFileName(fullPath))
                .Append(".resx");
            return pathBuilder.ToString();
        }
    }
}
