/*
 * Tests for the add-in's Word-independent layer: the term repository, per-context settings, search
 * scopes, folder browsing, term URIs and prefix completion. Tests that store data get their own
 * folder from NewFolder. They write through one instance and then check through a second instance
 * built over the same folder and key, so the assertions cover what was persisted, not in-memory
 * state. The scope test swaps the process-wide ServiceLocator provider and puts the previous one
 * back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonServiceLocator;
using Rallavik.UseTerm.Abstract;
using Rallavik.UseTerm.Abstract.Documents.Search;
using Rallavik.UseTerm.Abstract.Documents.Storages;
using Rallavik.UseTerm.Abstract.Settings;
using Rallavik.UseTerm.Abstract.Store.DataSets;
using Rallavik.UseTerm.Abstract.UI;
using Rallavik.UseTerm.Abstract.UsageContexts;
using Rallavik.UseTerm.Abstract.Utils;
using Unity;
using Unity.ServiceLocation;
using Xunit;

namespace UseTerm.Tests
{
    public class AbstractTests
    {
        /// <summary>
        /// The GUID in "N" format (32 hex digits, no dashes) makes each folder name unique, so one
        /// test never reads another test's files.
        /// </summary>
        private static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "useterm-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// The description is derived from the name, so terms built here differ only in id, name
        /// and file, and the tests expect Location.ToString to give the file path back.
        /// </summary>
        private static TermObject NewTerm(string id, string name, string file)
        {
            return new TermObject { Id = id, Name = name, Description = name + " is a term.", Location = new Uri(file).ToLocation() };
        }

        [Fact]
        public void RepositoryKeepsFirstOfDuplicateIdsInItsFile()
        {
            string dir = NewFolder();
            var duplicates = new List<Term>();
            var repository = new DataSetRepository(dir, "ctx|/docs");
            // The third term reuses id t_1 with another name and file; SaveAll is expected to keep
            // the first occurrence and hand the later one to the callback instead of storing it.
            repository.SaveAll(new[] { NewTerm("t_1", "alpha", "/docs/a.doc"), NewTerm("t_2", "beta", "/docs/a.doc"), NewTerm("t_1", "gamma", "/docs/b.doc") }, duplicates.Add);

            var reread = new DataSetRepository(dir, "ctx|/docs");
            Term term;
            Assert.True(reread.TryGetById("t_1", out term));
            Assert.Equal("alpha", term.Name);
            Assert.Equal("/docs/a.doc", term.Location.ToString());
            Assert.Null(term.ParentId);
            // Two stored terms (alpha and beta); gamma went to the duplicates list, not the store.
            Assert.Equal(2, reread.GetAll().Count());
            Assert.Equal("gamma", duplicates.Single().Name);
            // Same folder but another key: nothing saved under "ctx|/docs" may be visible, so data
            // is kept apart per key.
            Assert.True(new DataSetRepository(dir, "other").IsEmpty());
        }

        /// <summary>
        /// Usage context whose id the test changes between calls; the expected results rely on the
        /// settings asking for Current on each get and set.
        /// </summary>
        private class FixedContext : UsageContextProvider
        {
            public string Id = "first";
            public bool CanContextBeIdentified { get { return true; } }
            public UsageContext Current { get { return new UsageContext(Id); } }
        }

        [Fact]
        public void SettingsAreKeptPerUsageContext()
        {
            string dir = NewFolder();
            var folder = new Configuration_SettingsFilesFolder { Get = () => dir };
            var context = new FixedContext();
            var settings = new CurrentUsageContextSettingsImpl(context, new ConfigurationHelper(folder));
            settings.SetLastSoughtScopeKey("CurrentFolder");
            context.Id = "second";
            // Written under "second", while "CurrentFolder" stays stored under "first".
            settings.SetLastSoughtScopeKey("OpenDocuments");

            var reread = new CurrentUsageContextSettingsImpl(context, new ConfigurationHelper(folder));
            Assert.Equal("OpenDocuments", reread.GetLastSoughtScopeKey());
            context.Id = "first";
            Assert.Equal("CurrentFolder", reread.GetLastSoughtScopeKey());
            context.Id = "third";
            // "third" was never written, so no value is expected rather than another context's.
            Assert.Null(reread.GetLastSoughtScopeKey());
        }

        [Fact]
        public void UserScopesAreStoredAndPredefinedOnesAreNot()
        {
            var container = new UnityContainer();
            // Captured so the finally block can restore it; null when no provider was set, and the
            // restored provider then returns null.
            var previous = ServiceLocator.IsLocationProviderSet ? ServiceLocator.Current : null;
            ServiceLocator.SetLocatorProvider(() => new UnityServiceLocator(container));
            try
            {
                // A singleton registration makes every Resolve return one instance, which
                // Assert.Same on the aggregate's child depends on.
                container.RegisterSingleton<CurrentFolderScope>();
                container.RegisterInstance(new SearcherManager
                {
                    Searchers = new Searcher[] { new AggregatedScopeSearcher(), new SearcherInLocations(new StorageManager(new Storage[0]), new Rallavik.UseTerm.Abstract.Documents.OpenerManager(new Rallavik.UseTerm.Abstract.Documents.Opener[0]),
                        new LocationProviderManager(new LocationProvider[] { new CurrentFolderLocationProvider(null), new ScopeWithLocations.LocationProvider() })) }
                });
                string dir = NewFolder();
                var folder = new Configuration_SettingsFilesFolder { Get = () => dir };
                var folders = new ScopeWithLocations { Name = "Specs", Paths = new[] { "/specs", "/drafts" } };
                var manager = new ScopeManager(new ConfigurationHelper(folder));
                manager.RegisterPredefinedScopes(container.Resolve<CurrentFolderScope>());
                // Assigning Scopes is what the test expects to persist them; the predefined scope
                // is registered first so that it is recognised as predefined.
                manager.Scopes = new Scope[] { container.Resolve<CurrentFolderScope>(), folders,
                    new AggregatedScope { Name = "All", Scopes = new Scope[] { container.Resolve<CurrentFolderScope>(), folders } } };

                var reread = new ScopeManager(new ConfigurationHelper(folder));
                reread.RegisterPredefinedScopes(container.Resolve<CurrentFolderScope>());
                var scopes = reread.Scopes.ToArray();
                // The predefined scope's key is "CurrentFolder", while user scopes are keyed by
                // their Name; the order given at assignment is kept.
                Assert.Equal(new[] { "CurrentFolder", "Specs", "All" }, scopes.Select(s => s.Key));
                Assert.Equal(new[] { "/specs", "/drafts" }, ((ScopeWithLocations)scopes[1]).Paths);
                var children = ((AggregatedScope)scopes[2]).Scopes;
                // The predefined child inside the aggregate must come back as the registered
                // instance itself, not as a stored copy.
                Assert.Same(container.Resolve<CurrentFolderScope>(), children[0]);
                Assert.Equal("Specs", children[1].Key);
                // Counting "<Scopes>" tags in the raw settings.config checks the stored shape
                // directly instead of through a reread.
                Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(Path.Combine(dir, "settings.config")), "<Scopes>").Count);
            }
            finally
            {
                ServiceLocator.SetLocatorProvider(() => previous);
            }
        }

        [Fact]
        public void FolderIsBrowsedForDocumentsWithoutOwnerFiles()
        {
            string dir = NewFolder();
            // "~$a.doc" has the form of the owner (lock) file that Word keeps next to an open
            // document; "notes.txt" fails the "*.doc" pattern.
            foreach (var name in new[] { "a.doc", "~$a.doc", "notes.txt", "b.doc" })
                File.WriteAllText(Path.Combine(dir, name), "x");

            var found = new FileSystem().Browse(new Uri(dir).ToLocation(), new[] { "*.doc" }, new LocationFilter[] { ExcludeHiddenOfficeDocFilter.Singleton });

            Assert.Equal(new[] { "a.doc", "b.doc" }, found.Select(l => Path.GetFileName(l.ToString())));
            // ToArray forces enumeration, so the exception is caught whether Browse throws at once
            // or only when its results are read.
            Assert.Throws<DirectoryNotFoundException>(() => new FileSystem().Browse(new Uri(Path.Combine(dir, "missing")).ToLocation(), new[] { "*.doc" }, new LocationFilter[0]).ToArray());
        }

        [Fact]
        public void TermUriIsParsedBackToLocationAndId()
        {
            // The space in the path is escaped in a URI, so the round trip also checks that it is
            // unescaped back to "my specs.doc".
            var term = NewTerm("t_0123456789abcdef0123456789abcdef", "alpha", "/docs/my specs.doc");
            Location location;
            string id;

            Assert.True(term.GetUri().TryParseUriToTerm(out location, out id));
            Assert.Equal(term.Location, location);
            Assert.Equal("/docs/my specs.doc", location.ToString());
            Assert.Equal(term.Id, id);
            // An http URI is not a term URI, so parsing is expected to fail.
            Assert.False(new Uri("http://host/page").TryParseUriToTerm(out location, out id));
            // The trailing slash marks "specs" as a folder, and the parent path keeps its own
            // trailing slash.
            Assert.Equal("/docs/", PathRoutines.GetParentFolderPath(new Uri("file:///docs/specs/")));
        }

        [Fact]
        public void TypedPrefixIsCompletedFromTheList()
        {
            var names = new[] { "abacus", "abbey", "bank" };
            var textBox = new TextBox();
            int selected = -1;
            var items = names.Select(n => new TermViewItem(NewTerm("t_" + n, n, "/docs/a.doc"), null)).ToArray();
            // Wires the scenario to a real TextBox; the prefix lookup returns the first name that
            // starts with the prefix, ignoring case, and records its index in selected.
            var scenario = new WritingTermScenario
            {
                GetTermName = item => item.Name,
                GetSelectionStart = () => textBox.SelectionStart,
                GetSelectionLength = () => textBox.SelectionLength,
                SetSelection = (start, length) => textBox.Select(start, length),
                GetText = () => textBox.Text,
                SetText = v => textBox.Text = v,
                HideSelectionInTextbox = v => { },
                SetFocusOnTextbox = () => { },
                TryGetSelectedItemInTerms = (out TermViewItem item) => (item = selected < 0 ? null : items[selected]) != null,
                TrySelectTermByPrefix = prefix => (selected = Array.FindIndex(names, n => n.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))) < 0 ? null : items[selected],
                DeselectAnyTermOfMyLevel = () => { selected = -1; return null; },
                IsActive = true
            };

            // "Abb" skips "abacus" (which starts with "aba") and matches index 1, "abbey".
            scenario.SetTextPrefixInitially("Abb");

            // The typed prefix keeps the user's case, the rest of the name ("ey") is appended, and
            // it stays selected so that further typing replaces it.
            Assert.Equal("Abbey", textBox.Text);
            Assert.Equal("ey", textBox.SelectedText);
            Assert.Same(items[1], scenario.SelectedTermItem);
            // "x" matches nothing, so selected becomes -1 and no term item remains selected.
            scenario.SetTextPrefixInitially("x");
            Assert.Null(scenario.SelectedTermItem);
            Assert.True(UIRoutines.IsKeyForLeftOrRight(Keys.Left));
            Assert.False(UIRoutines.IsKeyForLeftOrRight(Keys.Down));
        }
    }
}
