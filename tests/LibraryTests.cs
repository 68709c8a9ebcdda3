using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Rallavik.UseTerm.Common.Controls.HtmlLogPane;
using Rallavik.UseTerm.Common.Localization;
using Rallavik.UseTerm.Common.Utils.Data;
using Rallavik.UseTerm.Common.Utils.Data.ChangeTracking;
using Rallavik.UseTerm.Common.Utils.Data.Transliteration;
using Rallavik.UseTerm.Common.Utils.Templating;
using Rallavik.UseTerm.Framework.DesignByContract;
using Rallavik.UseTerm.Framework.DesignByContract.Exceptions;
using Xunit;

namespace UseTerm.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void ResourcedStringIsReadFromResxAndFormattedByName()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The writer is disposed before the manager reads the folder, so the .resx file is
            // complete on disk.
            using (var w = new System.Resources.ResXResourceWriter(Path.Combine(dir, "Strings.resx")))
                w.AddResource("Found", "Term $term is found in $location");
            var rm = new ResXResourceManager("Strings", dir);

            var template = new MultilingualStringResourced(rm, "Found");
            // Name and value pairs fill in $term and $location.
            var text = new MultilingualFormattedString(template, "term", "t1", "location", "a.doc");

            Assert.Equal("Term t1 is found in a.doc", text.ToString());
            Assert.Equal("Term t1 is found in a.doc", text.TextInDefaultLanguage);
            // GetStringResource gives null for a missing key, while the constructor throws for
            // one.
            Assert.Null(MultilingualStringResourced.GetStringResource(rm, "Missing"));
            Assert.ThrowsAny<Exception>(() => new MultilingualStringResourced(rm, "Missing"));

            // The null part adds nothing to the joined text.
            var concatenated = new MultilingualConcatenatedString("Found: ", null, new ArrayList { text, "." });
            Assert.Equal("Found: Term t1 is found in a.doc.", concatenated["en"]);
        }

        [Fact]
        public void HierarchyFollowsLanguageSequence()
        {
            // Languages in order of preference; the last one, "en", becomes the default.
            var settings = new LocalizationSettings { LanguageSequenceString = "ru,de,en" };
            var provider = new LanguagePreferenceHierarchyProvider(settings);

            Assert.Equal("ru,de,en", provider.CurrentLanguagePreferenceHierarchyNode.SequenceAsString());
            Assert.Equal("en", provider.CurrentLanguagePreferenceHierarchy.DefaultLanguageCode);
            // A language not in the sequence, "fr", falls back to the default node.
            Assert.Equal("en", provider.CurrentLanguagePreferenceHierarchy.GetLanguageNode("fr").LanguageCode);
        }

        /// <summary>
        /// Derived only to have a concrete registry that can be created.
        /// </summary>
        private class Registry : ParameterValueProviderRegistry { }

        private class Named : DictionaryParameterValueProvider, INamedParameterValueProvider
        {
            public Named(string name, params object[] pairs) : base(pairs) { Name = name; }
            public string Name { get; }
        }

        [Fact]
        public void TemplateResolvesNamedAndUnnamedProviders()
        {
            var registry = new Registry
            {
                Providers = new IParameterValueProvider[] { new DictionaryParameterValueProvider("who", "user"), new Named("doc", "name", "a.doc") }
            };

            // $who is served by the unnamed provider, and $(doc:name) by the provider named "doc".
            Assert.Equal("user opened a.doc", StringTemplateEvaluator.Evaluate("$who opened $(doc:name)", registry));
            // With no provider named "other", evaluation throws instead of leaving the placeholder
            // in place.
            Assert.Throws<InvalidOperationException>(() => StringTemplateEvaluator.Evaluate("$(other:name)", registry));

            Type type;
            var unset = new DictionaryParameterValueProvider("who", null);
            // A provider holding null cannot give a type itself, yet the registry reports object
            // for the same name.
            Assert.False(unset.TryGetParameterType("who", out type));
            registry.Providers = new IParameterValueProvider[] { unset, new Named("doc", "name", null) };
            Assert.True(registry.TryGetParameterType("who", out type));
            Assert.Equal(typeof(object), type);
            Assert.True(registry.TryGetParameterType("doc:name", out type));
            Assert.Equal(typeof(object), type);
        }

        [Fact]
        public void FailedPreconditionThrows()
        {
            // An empty string and an empty set both fail, and the message names the parameter.
            var ex = Assert.Throws<PreconditionViolatedException>(() => Preconditions.NotEmpty("", "name"));
            Assert.Contains("name", ex.Message);
            Assert.Throws<PreconditionViolatedException>(() => Preconditions.NotEmpty(new HashSet<string>(), "names"));
            // The same check throws a different exception type when used as a postcondition.
            Assert.Throws<PostconditionViolatedException>(() => Postconditions.NotEmpty(new HashSet<string>(), "names"));
            Postconditions.NotEmpty(new HashSet<string> { "a" }, "names");
        }

        [Fact]
        public void TraceableSetRecordsChangesAndIndexFollows()
        {
            var set = new SetTraceable<string>();
            var index = new InMemoryHashIndex<char, string>(set, s => s[0]);
            // Load adds an item as initial content. It is not recorded as added, but it is
            // recorded as removed once taken out.
            set.Load("apple");
            Assert.Equal("apple", index['a']);

            set.Add("banana");
            set.Add("cherry");
            // Adding and then removing "cherry" leaves it in neither list.
            set.Remove("cherry");
            set.Remove("apple");

            Assert.Equal(new[] { "banana" }, set.GetAddedItems());
            Assert.Equal(new[] { "apple" }, set.GetRemovedItems());
            Assert.Null(index['a']);
            Assert.Equal("banana", index['b']);
            Assert.Throws<ArgumentException>(() => set.Add("banana"));

            // Exclude returns a copy without the item. The original still holds it, and the copy
            // keeps the original's removal record.
            var copy = (SetTraceable<string>)set.Exclude("banana");
            Assert.Empty(copy);
            Assert.Single(set);
            Assert.Equal(new[] { "apple" }, copy.GetRemovedItems());

            // Nothing done inside an initialization scope is recorded, so the added items are
            // still only "banana".
            using (set.NewInitializationScope())
            {
                set.Load("date");
                set.Add("elder");
            }
            Assert.Equal(new[] { "banana" }, set.GetAddedItems());

            var plain = new Set<string>();
            plain.Fill(new[] { "a", "b", "c", "d", "e" });
            // Setting by index replaces the item, so "a" is gone.
            plain[0] = "z";
            Assert.False(plain.Contains("a"));
            // A value already held at another index is refused, and the old item stays in place.
            Assert.Throws<ArgumentException>(() => plain[1] = "e");
            Assert.True(plain.Contains("b"));

            // The bisection index keeps items sorted by key, whatever order they are added in: 0,
            // -2, 3, -1 read back as -2, -1, 0, 3.
            var sorted = new InMemoryBisectionIndex<int, Tuple<int>>(t => t.Item1);
            foreach (int key in new[] { 0, -2, 3, -1 })
                sorted.Add(Tuple.Create(key));
            Assert.Equal(new[] { -2, -1, 0, 3 }, sorted.Select(t => t.Item1));
            Assert.Equal(-2, sorted[-2].Item1);

            ObsoleteAttribute attribute;
            Type declaring;
            // Neither IDisposable nor any type above it carries ObsoleteAttribute, so the search
            // fails.
            Assert.False(typeof(IDisposable).TryFindAttributeThroughInheritancehierarchy(out attribute, out declaring));
        }

        [Fact]
        public void NestedBagStackCopiesParentOnFirstWrite()
        {
            var parent = new BagStack<int>();
            parent.Fill(new[] { 1, 2 });
            // A nested stack reads through to its parent until it writes, so the parent's later
            // add of 3 shows in it.
            var nested = parent.Nest();
            parent.Add(3);
            Assert.Equal(new[] { 1, 2, 3 }, nested);

            // The first write copies the parent's items, so the removal changes only the nested
            // stack.
            nested.RemoveAt(0);
            Assert.Equal(new[] { 2, 3 }, nested);
            Assert.Equal(new[] { 1, 2, 3 }, parent);
            parent.SetReadOnly();
            Assert.Throws<CollectionIsReadOnlyException>(() => parent.Add(4));
        }

        [Fact]
        public void NestedDictionaryStackMergesLevels()
        {
            var parent = new DictionaryStack<string, int>();
            parent["a"] = 1;
            parent["b"] = 2;
            var child = parent.Nest();
            child["a"] = 10;
            // Removing a key from the child also hides the parent's value for it, leaving one
            // entry.
            child.Remove("a");
            Assert.Equal(new[] { "b=2" }, child.Select(p => p.Key + "=" + p.Value));
            Assert.Single(child);
            // Add succeeds for a key that only the parent holds, and the child's value then wins.
            child.Add("b", 20);
            child["a"] = 11;
            Assert.Equal(new[] { "a=11", "b=20" }, child.Select(p => p.Key + "=" + p.Value).OrderBy(s => s));
            child.Remove("b");
            Assert.Equal(new[] { "a=11" }, child.Select(p => p.Key + "=" + p.Value));

            // Keys of ParameterValues ignore case: "size" replaces "Size", giving 3 entries with 7
            // for it.
            var values = new ParameterValues { ["Color"] = "red", ["Size"] = 5 };
            var nested = values.Nest();
            nested["size"] = 7;
            nested["Extra"] = true;
            Assert.Equal(3, nested.Count);
            Assert.Equal(new object[] { "red", true, 7 }, nested.ToArray().OrderBy(p => p.Key, StringComparer.OrdinalIgnoreCase).Select(p => p.Value));
        }

        [Fact]
        public void DictionaryTellsSubscribersOfEveryChange()
        {
            var dictionary = new DictionaryWrapper<string, int>();
            // Each change reports its kind and value, whether made through IDictionary or the
            // generic interfaces.
            var changes = new List<string>();
            ((ISynchronizableObject)dictionary).SynchronizeChange += (sender, e) => changes.Add(e.Change.Kind + " " + e.Change.ValueOrItem);

            ((IDictionary)dictionary).Add("a", 1);
            ((IDictionary)dictionary).Remove("a");
            dictionary.Add("b", 2);
            // Removing a pair needs both key and value to match. A wrong value leaves the entry
            // and raises no change.
            Assert.False(((ICollection<KeyValuePair<string, int>>)dictionary).Remove(new KeyValuePair<string, int>("b", 3)));
            Assert.True(((ICollection<KeyValuePair<string, int>>)dictionary).Remove(new KeyValuePair<string, int>("b", 2)));

            Assert.Equal(new[] { "ItemAdded 1", "ItemRemoved 1", "ItemAdded 2", "ItemRemoved 2" }, changes);
            Assert.Empty(dictionary);
            // Serializing with a subscriber attached is expected not to throw.
            new BinaryFormatter().Serialize(new MemoryStream(), dictionary);
        }

        [Fact]
        public void ClonedHierarchyKeepsParents()
        {
            // The root is "iv", with "en" under it and "en-AU" under "en".
            var hierarchy = new LanguagePreferenceHierarchy("iv");
            hierarchy.AddLanguage("en", "iv");
            hierarchy.AddLanguage("en-AU", "en");

            var clone = (LanguagePreferenceHierarchy)hierarchy.Clone();

            // The sequence runs from a node up through its parents, so the clone must keep those
            // links.
            Assert.Equal("en-AU,en,iv", clone.GetLanguageNode("en-AU").SequenceAsString());
        }

        [Fact]
        public void RussianIsTransliterated()
        {
            // "щ" becomes "shsh", and the hard sign "ъ" is dropped.
            Assert.Equal("shshuka obekt", TransliterationFactory.GetTransliteration("ru-en").Transliterate("щука объект"));
        }

        [Fact]
        public void LogPaneSavesMessagesWithRewrittenLinks()
        {
            var pane = new LogPane();
            // Links made by CreateHyperlink are written out with an onclick handler.
            pane.Messages.Add(new LogPaneMessage { Id = "1", Text = "See " + LogPaneMessage.CreateHyperlink("a.doc#t_1", "term") });
            pane.Messages.Add(new LogPaneMessage { Id = "2", Text = "Plain", TechnicalDetails = "stack" });
            string file = Path.GetTempFileName();

            pane.SaveMessagesAsText(file);

            string[] lines = File.ReadAllLines(file);
            Assert.Contains("<a onclick=\"onClicked(this);\" ", lines[0]);
            // The second message starts two lines after the first. Its technical details follow
            // two lines later, indented by six spaces.
            Assert.EndsWith(" Plain", lines[2]);
            Assert.Equal("      stack", lines[4]);
            // Message ids must be unique within a pane.
            Assert.Throws<ArgumentException>(() => pane.Messages.Add(new LogPaneMessage { Id = "1" }));
        }
    }
}
