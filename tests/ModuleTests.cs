/*
 * Checks that DefinitionModule.vInit derives the three level folders from the host's folders and
 * hands on a working dispatcher. The system level is <sys>/definition/Definitions, while the user
 * and project levels put Definitions directly under their folders.
 */
using System.IO;
using Definition.Entities;
using Definition.Modules;
using weldavik.bridge;
using Xunit;

namespace Definition.Tests
{
    public class ModuleTests : Fixtures
    {
        [Fact]
        public void InitSetsTheLevelsUpFromTheHostFoldersAndHandsTheDispatcherOn()
        {
            string sSys = Path.Combine(m_sDir, "sys");
            // Saving first creates sys/definition with the sample file, so the folder exists
            // before vInit runs and the dispatcher can load "def" from it.
            sSaved(Sample(), Path.Combine(sSys, "definition", "Definitions"));
            DefinitionModule module = new DefinitionModule();
            module.vInit(new HostDirectories(sSys, Path.Combine(m_sDir, "user"), Path.Combine(m_sDir, "project")));

            // The dispatcher is read from the module's field after vInit.
            DefinitionDispatcher dispatcher = module.m_definitionDispatcher;
            Assert.Equal(Path.Combine(sSys, "definition", "Definitions"), dispatcher.GetPathFromLevel(Level.iSys));
            Assert.Equal(Path.Combine(m_sDir, "user", "Definitions"), dispatcher.GetPathFromLevel(Level.iUser));
            Assert.Equal(Path.Combine(m_sDir, "project", "Definitions"), dispatcher.GetPathFromLevel(Level.iProject));
            dispatcher.vSetDefinition("def");
            Assert.True(dispatcher.GetDefinition("def", Level.iSys).boHasEntry("a1"));
        }
    }
}
