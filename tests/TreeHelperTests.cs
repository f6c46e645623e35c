/*
 * Tests TreeHelper, which turns a bridge Node tree either into Windows Forms TreeNodes or into a
 * DefinitionAdmin, and highlights search matches in a TreeNode tree. The bridge tree is built from
 * stub Node objects whose children are keyed by id.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Definition.Entities;
using Definition.Util;
using dds.bridge.definition;
using Xunit;

namespace Definition.Tests
{
    public class TreeHelperTests
    {
        /// <summary>
        /// The root "def" has children z, c and b in that order; c holds c2 "Beta" before c1
        /// "Alpha", so any alphabetic order seen in the results comes from sorting.
        /// </summary>
        private static Node Tree()
        {
            return new Node("def", "Def", "D",
                new Node("z", "Zeta", null),
                new Node("c", "Cat", null, new Node("c2", "Beta", null), new Node("c1", "Alpha", null)),
                new Node("b", "Bravo", null));
        }

        [Fact]
        public void ConvertToClrTreeNodePutsCategoriesFirstThenSortsByName()
        {
            TreeNode root = TreeHelper.ConvertToClrTreeNode(Tree(), null);
            Assert.Equal("def", ((ClassificationDefinition)root.Tag).Id);
            // Cat comes first because it has children; the leaves follow by name, Bravo before
            // Zeta.
            Assert.Equal(new[] { "Cat", "Bravo", "Zeta" }, Fixtures.Texts(root));
            // Inside Cat, Alpha precedes Beta even though c2 was added before c1.
            Assert.Equal(new[] { "Alpha", "Beta" }, Fixtures.Texts(root.Nodes[0]));
            // The root node's Tag is a ClassificationDefinition and each entry's Tag an
            // EntriesTypeEntry.
            Assert.Equal("c1", ((EntriesTypeEntry)root.Nodes[0].Nodes[0].Tag).Id);
        }

        [Fact]
        public void ConvertToClrTreeNodeFromARootIdBuildsOnlyThatSubtree()
        {
            // With "c" as the root id, only Cat's subtree is built, and its root is tagged as a
            // ClassificationDefinition with that id.
            TreeNode root = TreeHelper.ConvertToClrTreeNode(Tree(), "c");
            Assert.Equal("Cat", root.Text);
            Assert.Equal("c", ((ClassificationDefinition)root.Tag).Id);
            Assert.Equal(new[] { "Alpha", "Beta" }, Fixtures.Texts(root));
        }

        [Fact]
        public void ConvertToDefinitionKeepsTheHierarchy()
        {
            DefinitionAdmin definition = TreeHelper.ConvertToDefinition(Tree());
            Assert.Equal("def", definition.sId);
            // Unlike the tree nodes, the definition keeps the children's insertion order z, c, b,
            // unsorted.
            Assert.Equal(new[] { "z", "c", "b" }, definition.m_definition.Entries.Select(e => e.Id));
            // c1 is second under c because it was added after c2, and the lookup returns that same
            // object.
            Assert.Same(definition.getEntry("c1"), definition.getEntry("c").Entries[1]);
        }

        [Fact]
        public void SearchHighlightsMatchesIgnoringCaseExpandsTheirAncestorsAndBlankTextClears()
        {
            TreeView tv = new TreeView();
            tv.Nodes.Add(TreeHelper.ConvertToClrTreeNode(Tree(), null));
            TreeNode root = tv.Nodes[0];
            TreeNode cat = root.Nodes[0];
            // "ALP" matches "Alpha" regardless of case; only that node turns light green, and both
            // Cat and the root are expanded to show it.
            TreeHelper.Search(root, "ALP");
            Assert.Equal(Color.LightGreen, cat.Nodes[0].BackColor);
            Assert.NotEqual(Color.LightGreen, cat.Nodes[1].BackColor);
            Assert.True(cat.IsExpanded && root.IsExpanded);

            // Text that is only whitespace clears the highlight and collapses what the search
            // expanded.
            TreeHelper.Search(root, " ");
            Assert.NotEqual(Color.LightGreen, cat.Nodes[0].BackColor);
            Assert.False(cat.IsExpanded);
        }
    }
}
