/*
 * Tests DefinitionDispatcher, which holds one definition per name at each of three levels: system,
 * user and project. Each level's folder is a "Definitions" subfolder of its base, and Create puts
 * all three bases under the test's own temporary folder. The tests save sample files with sSaved,
 * then check loading by name, registering by object or file, changing single entries at one level,
 * lookup precedence across levels, deletion, saving and switching the project.
 */
using System;
using System.IO;
using Definition.Entities;
using Xunit;

namespace Definition.Tests
{
    public class DispatcherTests : Fixtures
    {
        /// <summary>
        /// Base folders are passed in the order system, user, project.
        /// </summary>
        private DefinitionDispatcher Create()
        {
            return new DefinitionDispatcher(Path.Combine(m_sDir, "sys"), Path.Combine(m_sDir, "user"), Path.Combine(m_sDir, "project"));
        }

        [Fact]
        public void EachLevelLiesInDefinitionsBelowItsBase()
        {
            DefinitionDispatcher dispatcher = Create();
            // A base of <tmp>/sys gives <tmp>/sys/Definitions; the other two levels follow the
            // same rule.
            Assert.Equal(Path.Combine(m_sDir, "sys", "Definitions"), dispatcher.GetPathFromLevel(Level.iSys));
            Assert.Equal(Path.Combine(m_sDir, "user", "Definitions"), dispatcher.GetPathFromLevel(Level.iUser));
            Assert.Equal(Path.Combine(m_sDir, "project", "Definitions"), dispatcher.GetPathFromLevel(Level.iProject));
        }

        [Fact]
        public void SetDefinitionByNameLoadsEachLevelThatHoldsTheFileAndReloadsAKnownOne()
        {
            DefinitionDispatcher dispatcher = Create();
            // The file is saved at system and project only, so loading by name has to leave the
            // user level empty.
            sSaved(Sample(), dispatcher.GetPathFromLevel(Level.iSys));
            sSaved(Sample(), dispatcher.GetPathFromLevel(Level.iProject));
            dispatcher.vSetDefinition("def");
            DefinitionAdmin sys = dispatcher.GetDefinition("def", Level.iSys);
            Assert.True(sys.boHasEntry("a1"));
            Assert.Null(dispatcher.GetDefinition("def", Level.iUser));
            Assert.NotNull(dispatcher.GetDefinition("def", Level.iProject));

            // The changed copy gains a top-level entry "c"; it is added under "def" because that
            // is the definition's own id.
            DefinitionAdmin changed = Sample();
            changed.vAddEntry("def", new EntriesTypeEntry { Id = "c" });
            sSaved(changed, dispatcher.GetPathFromLevel(Level.iSys));
            dispatcher.vSetDefinition("def");
            // A second load of a known name refills the same admin object rather than replacing
            // it, so references taken earlier see the new content.
            Assert.Same(sys, dispatcher.GetDefinition("def", Level.iSys));
            Assert.True(sys.boHasEntry("c"));
        }

        [Fact]
        public void SetDefinitionRegistersAnAdminAClassificationDefinitionOrAFileAtALevel()
        {
            DefinitionDispatcher dispatcher = Create();
            DefinitionAdmin admin = Sample("one");
            // A registered admin is kept as the same object, but its sPath is moved to the level's
            // folder so that it saves there.
            dispatcher.vSetDefinition(admin, Level.iUser);
            Assert.Same(admin, dispatcher.GetDefinition("one", Level.iUser));
            Assert.Equal(dispatcher.GetPathFromLevel(Level.iUser), admin.sPath);

            // A bare ClassificationDefinition is wrapped in an admin, which is then found under
            // its Id with the level's folder as path.
            dispatcher.vSetDefinition(new ClassificationDefinition { Id = "two" }, Level.iProject);
            Assert.Equal(dispatcher.GetPathFromLevel(Level.iProject), dispatcher.GetDefinition("two", Level.iProject).sPath);

            string sElsewhere = sSaved(Sample("three"), Path.Combine(m_sDir, "elsewhere"));
            // The file is read from a folder outside every level, but the loaded admin's path is
            // set to the system level's folder.
            dispatcher.vSetDefinition("three", sElsewhere, Level.iSys);
            DefinitionAdmin three = dispatcher.GetDefinition("three", Level.iSys);
            Assert.True(three.boHasEntry("a1"));
            Assert.Equal(dispatcher.GetPathFromLevel(Level.iSys), three.sPath);
        }

        [Fact]
        public void SetDefinitionItemSavesAtOnceIntoAnEmptyCopyFromAnotherLevel()
        {
            DefinitionDispatcher dispatcher = Create();
            dispatcher.vSetDefinition(Sample(), Level.iSys);
            // Only the system level holds "def"; writing an entry at the user level first creates
            // a user copy.
            dispatcher.vSetDefinitionItem("def", new EntriesTypeEntry { Id = "u" }, Level.iUser);

            // A fresh admin reads the user file from disk, which proves the copy was saved at
            // once.
            DefinitionAdmin user = new DefinitionAdmin("def", dispatcher.GetPathFromLevel(Level.iUser));
            Assert.Equal("Name", user.m_definition.Name);
            Assert.True(user.boHasEntry("u"));
            // The copy takes the system definition's name but none of its entries, and the system
            // definition does not gain the new entry.
            Assert.False(user.boHasEntry("a"));
            Assert.False(dispatcher.GetDefinition("def", Level.iSys).boHasEntry("u"));
        }

        [Fact]
        public void SetDefinitionItemThrowsWhenNoLevelHasTheDefinition()
        {
            // No level holds "def", so there is nothing to copy the name from and the call throws
            // with this message.
            Exception e = Assert.ThrowsAny<Exception>(() => Create().vSetDefinitionItem("def", new EntriesTypeEntry { Id = "u" }, Level.iUser));
            Assert.Equal("No source to create definition from", e.Message);
        }

        [Fact]
        public void GetDefinitionItemPrefersProjectThenUserThenSystem()
        {
            DefinitionDispatcher dispatcher = Create();
            dispatcher.vSetDefinition(Sample(), Level.iSys);
            DefinitionAdmin user = new DefinitionAdmin("def", "Name", "Description");
            user.vAddEntry("def", new EntriesTypeEntry { Id = "a", Name = "user a" });
            dispatcher.vSetDefinition(user, Level.iUser);
            // "a" exists at both user and system; the user copy is returned.
            Assert.Equal("user a", dispatcher.GetDefinitionItem("def", "a").Name);
            // a1 exists only at the system level, so the lookup falls through to it.
            Assert.Equal("A1", dispatcher.GetDefinitionItem("def", "a1").Name);
            Assert.Null(dispatcher.GetDefinitionItem("def", "unknown"));

            // Writing at the project level, which holds no "def" yet, makes a project copy whose
            // "a" then hides the user's.
            dispatcher.vSetDefinitionItem("def", new EntriesTypeEntry { Id = "a", Name = "project a" }, Level.iProject);
            Assert.Equal("project a", dispatcher.GetDefinitionItem("def", "a").Name);
        }

        [Fact]
        public void DeleteDefinitionItemTakesANestedEntryOutOfItsParent()
        {
            DefinitionDispatcher dispatcher = Create();
            DefinitionAdmin admin = Sample();
            dispatcher.vSetDefinition(admin, Level.iUser);
            // a1 sits under "a", not at the top, and is still removed from its parent's Entries.
            Assert.True(dispatcher.boDeleteDefinitionItem("def", "a1", Level.iUser));
            Assert.Empty(admin.getEntry("a").Entries);
            Assert.False(admin.boHasEntry("a1"));
            // The entry is already gone, so a second delete returns false.
            Assert.False(dispatcher.boDeleteDefinitionItem("def", "a1", Level.iUser));
        }

        [Fact]
        public void SaveWritesUserAndProjectAndReloadProjectDropsItsDefinitions()
        {
            DefinitionDispatcher dispatcher = Create();
            dispatcher.vSetDefinition(Sample(), Level.iSys);
            dispatcher.vSetDefinition(Sample(), Level.iUser);
            dispatcher.vSetDefinition(Sample(), Level.iProject);
            // Saving writes the user and project levels but leaves the system folder unwritten.
            dispatcher.vSave();
            Assert.False(File.Exists(Path.Combine(dispatcher.GetPathFromLevel(Level.iSys), "def.xml")));
            Assert.True(File.Exists(Path.Combine(dispatcher.GetPathFromLevel(Level.iUser), "def.xml")));
            Assert.True(File.Exists(Path.Combine(dispatcher.GetPathFromLevel(Level.iProject), "def.xml")));

            // Reloading the project moves the project base to the given folder and drops the
            // definitions held at that level.
            dispatcher.vReloadProject(Path.Combine(m_sDir, "other"));
            Assert.Equal(Path.Combine(m_sDir, "other", "Definitions"), dispatcher.GetPathFromLevel(Level.iProject));
            Assert.Null(dispatcher.GetDefinition("def", Level.iProject));
        }
    }
}
