using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClrLib.Localization;
using Definition.Entities;
using Xunit;

// The controls share one display; their tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Definition.Tests
{
    public class Localization : ILocalizationWrapper
    {
        public string Localize(string sKey)
        {
            return "<" + sKey + ">";
        }
    }

    /// <summary>
    /// A folder of its own for each test, and the sample definition "def": a with child a1, and b.
    /// </summary>
    public abstract class Fixtures : IDisposable
    {
        protected readonly string m_sDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public void Dispose()
        {
            if (Directory.Exists(m_sDir))
            {
                Directory.Delete(m_sDir, true);
            }
        }

        public static DefinitionAdmin Sample(string sId = "def")
        {
            DefinitionAdmin admin = new DefinitionAdmin(sId, "Name", "Description");
            admin.vAddEntry(sId, new EntriesTypeEntry { Id = "a", Name = "A" });
            admin.vAddEntry("a", new EntriesTypeEntry { Id = "a1", Name = "A1" });
            admin.vAddEntry(sId, new EntriesTypeEntry { Id = "b", Name = "B" });
            return admin;
        }

        public static string[] Texts(TreeNode node)
        {
            return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        protected string sSaved(DefinitionAdmin admin, string sPath)
        {
            admin.sPath = sPath;
            admin.vSave();
            return sPath;
        }
    }
}
