using System;
using System.IO;
using System.Linq;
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
            using (var w = new System.Resources.ResXResourceWriter(Path.Combine(dir, "Strings.resx")))
                w.AddResource("Found", "Term $term is found in $location");
            var rm = new ResXResourceManager("Strings", dir);

            var template = new MultilingualStringResourced(rm, "Found");
            var text = new MultilingualFormattedString(template, "term", "t1", "location", "a.doc");

            Assert.Equal("Term t1 is found in a.doc", text.ToString());
            Assert.Equal("Term t1 is found in a.doc", text.TextInDefaultLanguage);
            Assert.Null(MultilingualStringResourced.GetStringResource(rm, "Missing"));
            Assert.ThrowsAny<Exception>(() => new MultilingualStringResourced(rm, "Missing"));
        }

        [Fact]
        public void HierarchyFollowsLanguageSequence()
        {
            var settings = new LocalizationSettings { LanguageSequenceString = "ru,de,en" };
            var provider = new LanguagePreferenceHierarchyProvider(settings);

            Assert.Equal("ru,de,en", provider.CurrentLanguagePreferenceHierarchyNode.SequenceAsString());
            Assert.Equal("en", provider.CurrentLanguagePreferenceHierarchy.DefaultLanguageCode);
            Assert.Equal("en", provider.CurrentLanguagePreferenceHierarchy.GetLanguageNode("fr").LanguageCode);
        }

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

            Assert.Equal("user opened a.doc", StringTemplateEvaluator.Evaluate("$who opened $(doc:name)", registry));
            Assert.Throws<InvalidOperationException>(() => StringTemplateEvaluator.Evaluate("$(other:name)", registry));
        }

        [Fact]
        public void FailedPreconditionThrows()
        {
            var ex = Assert.Throws<PreconditionViolatedException>(() => Preconditions.NotEmpty("", "name"));
            Assert.Contains("name", ex.Message);
        }

        [Fact]
        public void TraceableSetRecordsChangesAndIndexFollows()
        {
            var set = new SetTraceable<string>();
            var index = new InMemoryHashIndex<char, string>(set, s => s[0]);
            set.Load("apple");
            Assert.Equal("apple", index['a']);

            set.Add("banana");
            set.Add("cherry");
            set.Remove("cherry");
            set.Remove("apple");

            Assert.Equal(new[] { "banana" }, set.GetAddedItems());
            Assert.Equal(new[] { "apple" }, set.GetRemovedItems());
            Assert.Null(index['a']);
            Assert.Equal("banana", index['b']);
            Assert.Throws<ArgumentException>(() => set.Add("banana"));

            var copy = (SetTraceable<string>)set.Exclude("banana");
            Assert.Empty(copy);
            Assert.Single(set);
        }

        [Fact]
        public void NestedBagStackCopiesParentOnFirstWrite()
        {
            var parent = new BagStack<int>();
            parent.Fill(new[] { 1, 2 });
            var nested = parent.Nest();
            parent.Add(3);
            Assert.Equal(new[] { 1, 2, 3 }, nested);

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
            child.Remove("a");
            Assert.Equal(new[] { "b=2" }, child.Select(p => p.Key + "=" + p.Value));
            Assert.Single(child);

            var values = new ParameterValues { ["Color"] = "red", ["Size"] = 5 };
            var nested = values.Nest();
            nested["size"] = 7;
            nested["Extra"] = true;
            Assert.Equal(3, nested.Count);
            Assert.Equal(new object[] { "red", true, 7 }, nested.ToArray().OrderBy(p => p.Key, StringComparer.OrdinalIgnoreCase).Select(p => p.Value));
        }

        [Fact]
        public void ClonedHierarchyKeepsParents()
        {
            var hierarchy = new LanguagePreferenceHierarchy("iv");
            hierarchy.AddLanguage("en", "iv");
            hierarchy.AddLanguage("en-AU", "en");

            var clone = (LanguagePreferenceHierarchy)hierarchy.Clone();

            Assert.Equal("en-AU,en,iv", clone.GetLanguageNode("en-AU").SequenceAsString());
        }

        [Fact]
        public void RussianIsTransliterated()
        {
            Assert.Equal("shshuka obekt", TransliterationFactory.GetTransliteration("ru-en").Transliterate("щука объект"));
        }

        [Fact]
        public void LogPaneSavesMessagesWithRewrittenLinks()
        {
            var pane = new LogPane();
            pane.Messages.Add(new LogPaneMessage { Id = "1", Text = "See " + LogPaneMessage.CreateHyperlink("a.doc#t_1", "term") });
            pane.Messages.Add(new LogPaneMessage { Id = "2", Text = "Plain", TechnicalDetails = "stack" });
            string file = Path.GetTempFileName();

            pane.SaveMessagesAsText(file);

            string[] lines = File.ReadAllLines(file);
            Assert.Contains("<a onclick=\"onClicked(this);\" ", lines[0]);
            Assert.EndsWith(" Plain", lines[2]);
            Assert.Equal("      stack", lines[4]);
            Assert.Throws<ArgumentException>(() => pane.Messages.Add(new LogPaneMessage { Id = "1" }));
        }
    }
}
