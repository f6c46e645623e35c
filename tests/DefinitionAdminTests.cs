/*
 * Tests DefinitionAdmin on the Fixtures sample, each test in its own temporary folder: saving
 * creates a missing folder and writes <id>.xml, loading rebuilds the tree, and adding and deleting
 * entries keep the id lookup in step with the tree.
 */
using System.IO;
using System.Linq;
using Definition.Entities;
using Xunit;

namespace Definition.Tests
{
    public class DefinitionAdminTests : Fixtures
    {
        [Fact]
        public void SaveCreatesTheFolderAndLoadReadsTheFileBack()
        {
            // The "new" folder does not exist yet, so the save has to create it.
            string sPath = sSaved(Sample(), Path.Combine(m_sDir, "new"));
            Assert.True(File.Exists(Path.Combine(sPath, "def.xml")));

            DefinitionAdmin loaded = new DefinitionAdmin("def", sPath);
            Assert.Equal("Name", loaded.m_definition.Name);
            Assert.Equal("A1", loaded.getEntry("a1").Name);
            // The entry found by id is the very object inside its parent's Entries, so changes
            // made through getEntry reach the tree that is saved.
            Assert.Same(loaded.getEntry("a1"), loaded.getEntry("a").Entries.Single());
        }

        [Fact]
        public void LoadFromAMissingFolderKeepsTheCurrentDefinition()
        {
            DefinitionAdmin admin = Sample();
            // The folder was never created, so the load finds no file and the sample must stay as
            // it was.
            admin.sPath = Path.Combine(m_sDir, "missing");
            admin.vLoad();
            Assert.True(admin.boHasEntry("a1"));
        }

        [Fact]
        public void AddEntryGoesUnderTheRootOrAnEntryWithItsChildrenAndNotUnderAnUnknownParent()
        {
            DefinitionAdmin admin = Sample();
            // Entries added under the definition's own id sit at the top level in the order they
            // were added.
            Assert.Equal(new[] { "a", "b" }, admin.m_definition.Entries.Select(e => e.Id));
            Assert.Equal("a1", admin.getEntry("a").Entries.Single().Id);

            // The added entry's own children are found by id too, so adding indexes the whole
            // subtree.
            admin.vAddEntry("b", new EntriesTypeEntry { Id = "b1", Entries = new[] { new EntriesTypeEntry { Id = "b11" } } });
            Assert.True(admin.boHasEntry("b11"));

            // A parent id that is neither the definition nor a known entry drops the entry without
            // an exception.
            admin.vAddEntry("unknown", new EntriesTypeEntry { Id = "x" });
            Assert.False(admin.boHasEntry("x"));
        }

        [Fact]
        public void DeleteEntryRemovesItWithItsDescendants()
        {
            DefinitionAdmin admin = Sample();
            // Deleting "a" also takes its child a1 out of the lookup, leaving b as the only
            // top-level entry.
            admin.vDeleteEntry("a", "def");
            Assert.Equal("b", admin.m_definition.Entries.Single().Id);
            Assert.False(admin.boHasEntry("a"));
            Assert.Null(admin.getEntry("a1"));
        }
    }
}
