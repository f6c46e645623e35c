/*
 * Tests DefinitionTreeView through its inner TreeView and search TextBox. xUnit makes a new
 * instance for each test, so every test starts from a fresh view holding the Fixtures sample, with
 * a localization that wraps each key in angle brackets. User input is simulated by calling the
 * controls' protected On* methods through reflection, and the modal rename dialog is answered from
 * Application.Idle.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Definition.Entities;
using Definition.UI;
using Xunit;

namespace Definition.Tests
{
    public class TreeViewTests
    {
        private readonly DefinitionTreeView m_view = new DefinitionTreeView();
        private readonly TreeView m_tv;

        public TreeViewTests()
        {
            m_view.SetLocalization(new Localization());
            m_view.vSetDefinition(Fixtures.Sample());
            // The view is expected to hold exactly one TreeView; Single throws otherwise.
            m_tv = m_view.Controls.OfType<TreeView>().Single();
            // As on a shown window, so that the tree raises its selection events.
            m_view.CreateControl();
        }

        /// <summary>
        /// Raises one of a control's own events, as the user's action would.
        /// </summary>
        private static void vRaise(Control control, string sMethod, object args)
        {
            // The method is found by name and by the argument's runtime type among the non-public
            // instance methods declared on Control, such as OnKeyDown taking KeyEventArgs, and is
            // then invoked on the given control.
            typeof(Control).GetMethod(sMethod, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null).Invoke(control, new[] { args });
        }

        [Fact]
        public void ShowsTheRootAndItsEntriesOrThoseWhoseIdsMatchTheFilter()
        {
            // The root node shows the definition id, and the entries below it show their names.
            Assert.Equal("def", m_tv.Nodes[0].Text);
            Assert.Equal(new[] { "A", "B" }, Fixtures.Texts(m_tv.Nodes[0]));
            Assert.Equal(new[] { "A1" }, Fixtures.Texts(m_tv.Nodes[0].Nodes[0]));

            // The filter is a regular expression on entry ids: only "a1" ends in 1, so A1 is
            // listed directly under the root.
            m_view.vSetDefinition(Fixtures.Sample(), "1$");
            Assert.Equal(new[] { "A1" }, Fixtures.Texts(m_tv.Nodes[0]));

            // The cast picks the DefinitionAdmin overload; a null definition keeps the current
            // one. With the capture group, the root holds one node labelled "a" with A1 beneath
            // it.
            m_view.vSetDefinition((DefinitionAdmin)null, "^(a)");
            Assert.Equal(new[] { "a" }, Fixtures.Texts(m_tv.Nodes[0]));
            Assert.Equal(new[] { "A1" }, Fixtures.Texts(m_tv.Nodes[0].Nodes[0]));
        }

        [Fact]
        public void DeleteSelectedEntryRemovesItsSubtreeButNeverTheRoot()
        {
            // The root is selected at the start, and deleting it is refused, so both entries
            // remain.
            m_view.vDeleteSelectedEntry();
            Assert.Equal(2, m_tv.Nodes[0].Nodes.Count);

            // Checking "a" first shows that the delete also takes the removed nodes out of the
            // checked set.
            m_view.vSetChecked("a", true);
            m_tv.SelectedNode = m_tv.Nodes[0].Nodes[0];
            m_view.vDeleteSelectedEntry();
            Assert.Equal(new[] { "B" }, Fixtures.Texts(m_tv.Nodes[0]));
            Assert.False(m_view.m_definition.boHasEntry("a1"));
            Assert.Empty(m_view.getCheckedEntries());
            int iNodes = 0;
            m_view.vForEachNode(node => iNodes++);
            // After the delete, vForEachNode is expected to visit exactly one node.
            Assert.Equal(1, iNodes);
        }

        [Fact]
        public void CheckingAnEntryChecksItsSubtreeAndUncheckAllClearsIt()
        {
            int iAfterCheck = 0;
            m_view.AfterCheck += (sender, e) => iAfterCheck++;
            m_view.vSetChecked("a", true);
            Assert.Equal(new[] { "a", "a1" }, m_view.getCheckedEntries().Select(e => e.Id).OrderBy(s => s));
            // AfterCheck fires once for each node whose state changes: here "a" and its child a1.
            Assert.Equal(2, iAfterCheck);
            TreeNode a = m_tv.Nodes[0].Nodes[0];
            // A checked entry is marked with a deep pink background; unchecking it restores the
            // tree's own background.
            Assert.Equal(Color.DeepPink, a.BackColor);

            m_view.vSetChecked("a", false);
            Assert.Equal(m_tv.BackColor, a.BackColor);
            m_view.vSetChecked("b", true);
            m_view.vUncheckAllItems();
            Assert.Empty(m_view.getCheckedEntries());
            Assert.Equal(m_tv.BackColor, m_tv.Nodes[0].Nodes[1].BackColor);
        }

        [Fact]
        public void SelectionAndDragEventsOfTheTreeReachTheControl()
        {
            int iSelected = 0, iDropped = 0, iDraggedOver = 0;
            m_view.AfterSelect += (sender, e) => iSelected++;
            m_view.DragDrop += (sender, e) => iDropped++;
            m_view.DragOver += (sender, e) => iDraggedOver++;
            m_tv.SelectedNode = m_tv.Nodes[0].Nodes[1];
            // The drag arguments carry no data; the test only counts whether each event reaches
            // the view.
            DragEventArgs args = new DragEventArgs(null, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move);
            vRaise(m_tv, "OnDragDrop", args);
            vRaise(m_tv, "OnDragOver", args);
            // Setting SelectedNode raises AfterSelect once, and the inner tree's DragDrop and
            // DragOver each surface once as the view's own events.
            Assert.Equal(new[] { 1, 1, 1 }, new[] { iSelected, iDropped, iDraggedOver });
        }

        [Fact]
        public void TellsWhatIsSelectedAndTheRootsNameWhenScrolled()
        {
            // Right after loading, the root is selected, so no entry is returned.
            Assert.True(m_view.boDefinitionSelected());
            Assert.Null(m_view.getSelectedEntry());
            m_tv.SelectedNode = m_tv.Nodes[0].Nodes[1];
            Assert.False(m_view.boDefinitionSelected());
            Assert.Equal("b", m_view.getSelectedEntry().Id);

            // A hundred entries are more than fit in the view, so scrolling to the last one moves
            // the root out of sight.
            DefinitionAdmin admin = new DefinitionAdmin("long", "Long", null);
            for (int i = 0; i < 100; i++)
            {
                admin.vAddEntry("long", new EntriesTypeEntry { Id = "e" + i, Name = "E" + i });
            }
            m_view.vSetDefinition(admin);
            m_tv.Nodes[0].LastNode.EnsureVisible();
            Assert.NotSame(m_tv.Nodes[0], m_tv.TopNode);
            // The name comes from the root even when it is scrolled away, and it is the id "long",
            // not the display name "Long".
            Assert.Equal("long", m_view.sDefinitionName());
        }

        [Fact]
        public void RenamingTheDefinitionAtTheRootShowsTheNewId()
        {
            // The handler is declared before it is assigned so that the lambda can remove itself.
            EventHandler answer = null;
            answer = (sender, e) =>
            {
                Form box = Application.OpenForms.OfType<ClrLib.Controls.InputBox>().SingleOrDefault();
                if (box != null)
                {
                    // Unsubscribing first keeps the handler from acting again once the dialog is
                    // closed.
                    Application.Idle -= answer;
                    box.Controls.OfType<TextBox>().Single().Text = "renamed";
                    // Setting DialogResult on a modal form closes it, so ShowDialog inside
                    // vEditSelectedEntry returns OK with the typed text.
                    box.DialogResult = DialogResult.OK;
                }
            };
            Application.Idle += answer;
            // With the root selected, editing renames the definition itself; the call blocks until
            // the Idle handler answers the dialog.
            m_view.vEditSelectedEntry();
            Assert.Equal("renamed", m_view.m_definition.sId);
            Assert.Equal("renamed", m_view.sDefinitionName());
        }

        [Fact]
        public void SearchBoxShowsThePlaceholderClearsItOnFocusAndSearchesOnReturn()
        {
            DefinitionTreeView empty = new DefinitionTreeView();
            empty.SetLocalization(new Localization());
            // Return in the search box of a view with no definition must not throw.
            vRaise(empty.Controls.OfType<TextBox>().Single(), "OnKeyDown", new KeyEventArgs(Keys.Return));

            TextBox search = m_view.Controls.OfType<TextBox>().Single();
            // The placeholder is the SEARCH key wrapped by the test localization.
            Assert.Equal("<SEARCH>", search.Text);
            vRaise(search, "OnGotFocus", System.EventArgs.Empty);
            Assert.Equal("", search.Text);

            search.Text = "a1";
            // Return searches for the typed text: a1 is highlighted, and its parent "a", which
            // does not match, is not.
            vRaise(search, "OnKeyDown", new KeyEventArgs(Keys.Return));
            Assert.Equal(Color.LightGreen, m_tv.Nodes[0].Nodes[0].Nodes[0].BackColor);
            Assert.NotEqual(Color.LightGreen, m_tv.Nodes[0].Nodes[0].BackColor);
        }
    }
}
