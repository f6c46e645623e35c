/*
 * A user control that shows one classification definition as a checkable tree above a search box.
 * The root node carries the definition object in its Tag and every other node carries an
 * EntriesTypeEntry. m_treeNodes maps each entry Id to its node, so lookups skip tree walks.
 * vSetDefinition rebuilds tree and map together, and the add and delete methods update the
 * DefinitionAdmin, the tree and the map. SetLocalization must run before the dialogs or the search
 * box's focus handling are used, since both read the localization it stores.
 */
using ClrLib.Localization;
using Definition.Entities;
using Definition.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Definition.UI
{
    public partial class DefinitionTreeView : UserControl
    {
        #region Member Variables
        private ILocalizationWrapper m_localization = null;
        private DefinitionEntryEdit m_definitionDlg = null;
        #endregion

        #region Properties
        /// <summary>
        /// Replaced only by a non-null argument to vSetDefinition, which boOpenDefinition also
        /// calls, so a null argument keeps and redraws the current definition.
        /// </summary>
        public DefinitionAdmin m_definition { get; private set; }
        #endregion

        #region EventHandler
        /// <summary>
        /// Callback for vForEachNode, applied to each entry node.
        /// </summary>
        public delegate void NodeOperation(TreeNode node);
        public event TreeViewEventHandler AfterCheck;
        public event TreeViewEventHandler AfterSelect;
        
        /// <summary>
        /// DragDrop and DragOver reuse Control's event names and hide them, so handlers attached
        /// through a DefinitionTreeView reference receive the inner tree's drag events re-raised.
        /// </summary>
        public event DragEventHandler DragDrop;
        public event DragEventHandler DragOver;
        #endregion

        /// <summary>
        /// The inner tree's AfterSelect is wired in InitializeComponent. The search box keeps the
        /// tree in its Tag so the Enter handler can reach it through the sender.
        /// </summary>
        public DefinitionTreeView()
        {
            InitializeComponent();
            BackColor = m_tv.BackColor;
            m_tv.AfterCheck += new TreeViewEventHandler(m_tv_AfterCheck);
            m_tv.DragDrop += new DragEventHandler(m_tv_DragDrop);
            m_tv.DragOver += new DragEventHandler(m_tv_DragOver);
            m_tbSearch.Tag = m_tv;
            m_tbSearch.GotFocus += vTbSearch_GotFocus;
            m_tbSearch.Leave += vTbSearch_Leave;
            m_tbSearch.MouseClick += vTbSearch_MouseClick;
            m_tbSearch.KeyDown += vTbSearch_KeyDown;
        }

        /// <summary>
        /// Also creates the entry dialog and puts the gray placeholder into an empty search box, so
        /// it must be called before either is used.
        /// </summary>
        public void SetLocalization(ILocalizationWrapper localization)
        {
            m_localization = localization;
            m_definitionDlg = new DefinitionEntryEdit(m_localization);
            vCheckSearchField(m_tbSearch);
        }

        #region DefinitionOperations
        public void vSetDefinition(ClassificationDefinition definition, string sFilter = null)
        {
            vSetDefinition(new DefinitionAdmin(definition), sFilter);

        }
        /// <summary>
        /// Entries are rebuilt below a root that shows the definition id. A non-blank sFilter is
        /// compiled as a regular expression on entry ids, so an invalid pattern makes the Regex
        /// constructor throw after the tree and map were already cleared.
        /// </summary>
        public void vSetDefinition(DefinitionAdmin definitionAdmin, string sFilter = null)
        {
            if(definitionAdmin != null)
            {
                m_definition = definitionAdmin;
            }
            if (m_definition != null)
            {
                m_treeNodes.Clear();
                m_tv.Nodes.Clear();
                m_tv.Name = m_definition.m_sDefinitionId;
                m_tv.Tag = m_definition.m_definition;
                TreeNode n = new TreeNode(m_definition.m_sDefinitionId);
                n.Tag = m_definition.m_definition;
                m_tv.Nodes.Add(n);
                m_tv.SelectedNode = n;
                if(sFilter != null && !String.IsNullOrWhiteSpace(sFilter))
                {
                    vAddEntries(n.Nodes, m_definition.m_definition.Entries, new Regex(sFilter));
                }
                else
                {
                    vAddEntries(n.Nodes, m_definition.m_definition.Entries, null);
                }
            }
        }
        /// <summary>
        /// Copies the node's check state to its direct children. Changing a child's Checked raises
        /// AfterCheck again for that child, so the state spreads to every descendant, and each
        /// change is forwarded as well.
        /// </summary>
        private void m_tv_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if(e.Node.Nodes.Count > 0)
            {
                foreach (TreeNode n in e.Node.Nodes)
                {
                    n.Checked = e.Node.Checked;
                }
            }
            if(AfterCheck != null)
            {
                AfterCheck(sender, e);
            }
        }
        private void m_tv_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if(AfterSelect != null)
            {
                AfterSelect(sender, e);
            }
        }

        private void m_tv_DragDrop(object sender, DragEventArgs e)
        {
            if(DragDrop != null)
            {
                DragDrop(sender, e);
            }
        }

        private void m_tv_DragOver(object sender, DragEventArgs e)
        {
            if(DragOver != null)
            {
                DragOver(sender, e);
            }
        }
        /// <summary>
        /// The entry gets a fresh GUID id and is added under the selected node, whether root or
        /// entry, only when the dialog returns OK with a non-empty name. The new entry is returned
        /// either way; null means nothing was selected.
        /// </summary>
        public EntriesTypeEntry addNewEntryToSelected()
        {
            TreeNode n = m_tv.SelectedNode;
            if (n != null)
            {
                EntriesTypeEntry entry = new EntriesTypeEntry { Id = Guid.NewGuid().ToString()};
                if (m_definitionDlg.ShowDialog(entry) == DialogResult.OK && entry.Name.Length > 0)
                {
                    if(n.Tag is ClassificationDefinition)
                    {
                        ClassificationDefinition def = (ClassificationDefinition)n.Tag;
                        m_definition.vAddEntry(def.Id, entry);
                    }
                    else if(n.Tag is EntriesTypeEntry)
                    {
                        EntriesTypeEntry entr = (EntriesTypeEntry)n.Tag;
                        m_definition.vAddEntry(entr.Id, entry);
                    }
                    vAddEntry(n.Nodes, entry);
                    n.Expand();
                }
                return entry;
            }
            return null;
        }
        /// <summary>
        /// Only entry nodes can be deleted; the root is skipped. The owner's Id is read dynamically
        /// because the parent may be either an entry or the definition.
        /// </summary>
        public void vDeleteSelectedEntry()
        {
            TreeNode n = m_tv.SelectedNode;
            if (n != null && n.Tag is EntriesTypeEntry)
            {
                EntriesTypeEntry entry = (EntriesTypeEntry) n.Tag;
                TreeNode parent = n.Parent;
                dynamic owner = parent.Tag;
                if(parent.Tag is EntriesTypeEntry || parent.Tag is ClassificationDefinition)
                {
                    if(owner != null)
                    {
                        m_definition.vDeleteEntry(entry.Id, owner.Id);
                        // The definition, the tree and the id map are all updated, which keeps
                        // them consistent.
                        parent.Nodes.Remove(n);
                        // vRemoveFromMap also drops the id of every descendant, since they leave
                        // the tree with the node.
                        vRemoveFromMap(n);
                    }                    
                }
            }
        }
        /// <summary>
        /// Entries are edited in place by the dialog, whose result is ignored, so the label is
        /// refreshed even on cancel. The root opens a name prompt whose empty or cancelled answer
        /// keeps the current id.
        /// </summary>
        public void vEditSelectedEntry()
        {
            TreeNode n = m_tv.SelectedNode;
            if (n != null)
            {
                if (n.Tag is EntriesTypeEntry || n.Tag is ClassificationDefinition)
                {
                    if(n.Tag is EntriesTypeEntry)
                    {
                        m_definitionDlg.ShowDialog((EntriesTypeEntry)n.Tag);
                    }
                    else if(n.Tag is ClassificationDefinition)
                    {
                        string sName = sGetNameFromUser(n.Text);
                        if(sName != null && sName.Length > 0)
                        {
                            m_definition.sId = sName;
                        }
                    }
                }
                // The root shows the definition id, as vSetDefinition labels it; an entry shows its
                // Name, read at run time, so a node with any other Tag type fails here.
                n.Text = n.Tag is ClassificationDefinition ? m_definition.sId : ((dynamic)n.Tag).Name;
            }
        }

        /// <summary>
        /// Cancel gives an empty string, which vEditSelectedEntry treats as no new name.
        /// </summary>
        private string sGetNameFromUser(string text)
        {
            using (ClrLib.Controls.InputBox box = new ClrLib.Controls.InputBox(m_localization.Localize("NAME_FOR_DEFINITION"), m_localization.Localize("DEFINITION_NAME"), m_localization, text))
            {
                if(box.ShowDialog() != DialogResult.OK)
                {
                    return "";
                }
                return box.sInputText;
            }
        }

        /// <summary>
        /// Returns null for the root node as well as with no selection, since the as cast fails on
        /// a definition Tag.
        /// </summary>
        public EntriesTypeEntry getSelectedEntry()
        {
            if (m_tv.SelectedNode != null)
            {
                return m_tv.SelectedNode.Tag as EntriesTypeEntry;
            }
            else return null;
        }

        public bool boDefinitionSelected()
        {
            TreeNode n = m_tv.SelectedNode;
            return n != null && n.Tag is ClassificationDefinition;
        }

        public void vUncheckAllItems()
        {
            vUncheckAllItems(m_tv.Nodes);
        }

        /// <summary>
        /// Finds the node through the id map, so only entry nodes, not the root, can be set this
        /// way. Checking also scrolls the node into view, and the colours follow vBackgroundColour.
        /// </summary>
        public void vSetChecked(string sId, bool boChecked)
        {
            TreeNode node = getNode(sId, m_tv.Nodes);
            if (node != null)
            {
                node.Checked = boChecked;
                if (boChecked)
                {
                    node.EnsureVisible();
                }
                vBackgroundColour(node);
            }
        }

        /// <summary>
        /// Walks the id map rather than the tree, so the order is the map's enumeration order, not
        /// the tree layout.
        /// </summary>
        public List<EntriesTypeEntry> getCheckedEntries()
        {
            List<EntriesTypeEntry> list = new List<EntriesTypeEntry>();
            foreach (KeyValuePair<string, TreeNode> entry in this.m_treeNodes)
            {
                if (entry.Value.Checked && entry.Value.Tag is EntriesTypeEntry)
                {
                    list.Add(entry.Value.Tag as EntriesTypeEntry);
                }
            }
            return list;
        }

        /// <summary>
        /// Reads the root's text, so a definition must have been set first. After a rename through
        /// vEditSelectedEntry, this is the new id.
        /// </summary>
        public string sDefinitionName()
        {
            return m_tv.Nodes[0].Text;
        }

        /// <summary>
        /// The chosen XML file is deserialized into a new definition whose id is the file name
        /// without extension and whose path is the file's folder. On cancel the current definition
        /// stays, and the result describes that earlier definition.
        /// </summary>
        public bool boOpenDefinition()
        {
            OpenFileDialog fDlg = new OpenFileDialog();
            fDlg.Filter = m_localization.Localize("OPEN_DEFINITION_FILTER");
            fDlg.Title = m_localization.Localize("OPEN_DEFINITION_TITLE");
            if (fDlg.ShowDialog() == DialogResult.OK)
            {
                string sPath = fDlg.FileName;
                ClrLib.XmlHelper xmlHelper = new ClrLib.XmlHelper();
                DefinitionAdmin definitionAdmin = new DefinitionAdmin(xmlHelper.Deserialize<ClassificationDefinition>(sPath, true));
                definitionAdmin.sId = Path.GetFileNameWithoutExtension(sPath);
                definitionAdmin.sPath = Path.GetDirectoryName(sPath);
                vSetDefinition(definitionAdmin);
            }

            return m_definition != null && m_definition.m_sDefinitionPath != null;
        }
        /// <summary>
        /// Visits only entry nodes from the id map, never the root.
        /// </summary>
        public void vForEachNode(NodeOperation nodeOp)
        {
            foreach(TreeNode node in m_treeNodes.Values)
            {
                nodeOp(node);
            }
        }
        #endregion

        #region VisualStuff
        /// <summary>
        /// Adding an entry whose id is already in the map throws ArgumentException from
        /// Dictionary.Add.
        /// </summary>
        private void vAddEntry(TreeNodeCollection nodes, EntriesTypeEntry entry)
        {
            TreeNode n = new TreeNode(entry.Name);
            n.Tag = entry;
            nodes.Add(n);
            m_treeNodes.Add(entry.Id, n);
        }
        private Dictionary<string, TreeNode> m_treeNodes = new Dictionary<string, TreeNode>();
        /// <summary>
        /// Casts every Tag to EntriesTypeEntry, so it must be given an entry node, whose
        /// descendants are entries too.
        /// </summary>
        private void vRemoveFromMap(TreeNode node)
        {
            m_treeNodes.Remove(((EntriesTypeEntry)node.Tag).Id);
            foreach (TreeNode childNode in node.Nodes)
            {
                vRemoveFromMap(childNode);
            }
        }
        /// <summary>
        /// With no filter, every entry is shown under its Name. With a filter, an entry appears
        /// only when its Id matches. A non-matching entry is left out, but its children are still
        /// searched and attach to the nearest shown ancestor's collection. boParentAdded becomes
        /// true once any ancestor is shown.
        /// </summary>
        private void vAddEntries(TreeNodeCollection nodes, EntriesTypeEntry[] entries, Regex filter, bool boParentAdded = false)
        {
            if(entries != null)
            {
                foreach(EntriesTypeEntry entry in entries)
                {
                    bool boMyAdded = false;
                    string sNodeName = entry.Name;
                    if (filter != null)
                    {
                        Match m = filter.Match(entry.Id);
                        
                        // Example: filter ^A(\d+) on Id A12 labels the node 12, from the first
                        // successful group. A matching child A12x under it keeps its Name because
                        // boParentAdded is true. A pattern with no groups also keeps the Name.
                        if(m.Success)
                        {
                            for (int i = 1; i < m.Groups.Count; i++)
                            {
                                if(m.Groups[i].Success)
                                {
                                    if(boParentAdded)
                                    {
                                        break;
                                    }
                                    sNodeName = m.Groups[i].Value;
                                    break;
                                }
                            }
                            boMyAdded = true;
                        }
                    }
                    if(!nodes.ContainsKey(entry.Id))
                    { 
                        TreeNodeCollection collection = null;
                        if(filter == null || boMyAdded)
                        {
                            TreeNode n = new TreeNode(sNodeName);
                            n.Tag = entry;
                            nodes.Add(n);
                            m_treeNodes.Add(entry.Id, n);
                            collection = n.Nodes;
                        }
                        else
                        {
                            collection = nodes;
                        }

                        if(entry.Entries != null && entry.Entries.Count() > 0)
                        {
                            vAddEntries(collection, entry.Entries, filter, boMyAdded || boParentAdded);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Clears checks and colours on every node at every depth, the root included.
        /// </summary>
        private void vUncheckAllItems(TreeNodeCollection nodes)
        {
            foreach(TreeNode n in nodes)
            {
                n.Checked = false;
                n.BackColor = m_tv.BackColor;
                n.ForeColor = m_tv.ForeColor;
                vUncheckAllItems(n.Nodes);
            }
        }
        /// <summary>
        /// Checked wins over selected: a checked node is deep pink even when selected. An unchecked
        /// selected node gets the active-caption colour, and any other node the tree's own colours.
        /// </summary>
        private void vBackgroundColour(TreeNode node)
        {

            if (node.Checked)
            {
                node.BackColor = Color.DeepPink;
                node.ForeColor = SystemColors.HighlightText;
            }
            else if (node == m_tv.SelectedNode)
            {
                node.BackColor = SystemColors.GradientActiveCaption;
                node.ForeColor = SystemColors.HighlightText;
            }
            else
            {
                node.BackColor = m_tv.BackColor;
                node.ForeColor = m_tv.ForeColor;
            }
        }
        /// <summary>
        /// Ignores nodes and answers from the id map alone, so the root is never found.
        /// </summary>
        private TreeNode getNode(string sId, TreeNodeCollection nodes)
        {
            if (m_treeNodes.ContainsKey(sId))
            {
                return m_treeNodes[sId];
            }
            return null;
        }
        #endregion
        #region SearchEvents
        /// <summary>
        /// Only Enter searches, starting from the root of the tree kept in the box's Tag; an empty
        /// tree is skipped.
        /// </summary>
        private void vTbSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Return)
            {
                TextBox t = sender as TextBox;
                if(t.Tag is TreeView && (t.Tag as TreeView).Nodes.Count > 0)
                {
                    TreeHelper.Search((t.Tag as TreeView).Nodes[0], t.Text);
                }
            }
        }

        private void vTbSearch_MouseClick(object sender, MouseEventArgs e)
        {
            vSearchOnFocus(sender as TextBox);
        }

        private void vTbSearch_GotFocus(object sender, EventArgs e)
        {
            vSearchOnFocus(sender as TextBox);
        }

        private void vTbSearch_Leave(object sender, EventArgs e)
        {
            vCheckSearchField(sender as TextBox);
        }

        /// <summary>
        /// Clears the localized placeholder on entry so it is not searched for. Real text is
        /// selected instead, so typing replaces it.
        /// </summary>
        private void vSearchOnFocus(TextBox textBox)
        {
            if (textBox.Text == m_localization.Localize("SEARCH"))
            {
                textBox.Text = "";
            }
            else
            {
                textBox.SelectAll();
            }
            textBox.ForeColor = Color.Black;
        }
        /// <summary>
        /// Restores the gray placeholder when the box is left empty or whitespace.
        /// </summary>
        private void vCheckSearchField(TextBox textBox)
        {
            if (String.IsNullOrWhiteSpace(textBox.Text) == true)
            {
                textBox.ForeColor = Color.Gray;
                textBox.Text = m_localization.Localize("SEARCH");
            }
        }
        #endregion
    }
}
