/*
 * Turns a bridge definition node tree either into WinForms TreeNodes or into a DefinitionAdmin,
 * and highlights tree nodes whose text contains a search string. Conversion to TreeNodes skips
 * everything above the node whose Id equals the requested root. It passes that Id to its recursion
 * through the static m_sRoot. Search resets unmatched nodes to m_defaultBackColor. That colour is
 * only filled in by the instance constructor, so one TreeHelper must be created before searching.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using Definition.Entities;


namespace Definition.Util
{
  public class TreeHelper
  {
    /// <summary>
    /// Stays Color.Empty until a TreeHelper instance is constructed.
    /// </summary>
    private static Color m_defaultBackColor;
    /// <summary>
    /// Id where conversion begins; null makes the source root itself the start.
    /// </summary>
    private static string m_sRoot;

    public TreeHelper()
    {
      m_defaultBackColor = (new TreeNode()).BackColor;
    }

    public static TreeNode ConvertToClrTreeNode(dds.bridge.definition.Node sourceNode, string sRoot)
    {
      m_sRoot = sRoot;
      bool boRootFound = false;
      TreeNode node = new TreeNode();
      
      // If no node's Id equals sRoot, the returned node stays empty, with no text, tag or
      // children.
      vConvertToClrTreeNode(boRootFound, node, sourceNode);
      
      return node;
    }

    public static DefinitionAdmin ConvertToDefinition(dds.bridge.definition.Node sourceNode)
    {
      DefinitionAdmin definition = new DefinitionAdmin(sourceNode.item().Id, sourceNode.item().Name, sourceNode.item().Description);

      
      // Top-level children are registered under the root's Id, and deeper levels under their own
      // parent's Id.
      foreach (dds.bridge.definition.Node childNode in sourceNode.children().Values)
      {
        vConvertToDefinition(sourceNode.item().Id, definition, childNode);
      }

      return definition;      
    }
    
    private static void vConvertToClrTreeNode(bool boRootFound, TreeNode destNode, dds.bridge.definition.Node sourceNode)
    {
      // Once a match is found, the flag is passed as true to all descendants, so they are
      // converted without further Id checks.
      if ((!boRootFound && 
        sourceNode.item().Id == m_sRoot) || 
        m_sRoot == null)
      {
        boRootFound = true;
      }

      if (boRootFound)
      {
        destNode.Text = sourceNode.item().Name;

        // Only the topmost TreeNode has no parent, because children are added to their parent
        // before recursing. It therefore gets a ClassificationDefinition tag, and every other node
        // gets an EntriesTypeEntry.
        if (destNode.Parent == null)
        {
          ClassificationDefinition entry = new ClassificationDefinition();

          entry.Id = sourceNode.item().Id;
          entry.Name = sourceNode.item().Name;
          entry.Description = sourceNode.item().Description;
          destNode.Tag = entry;
        }
        else
        {
          EntriesTypeEntry entry = new EntriesTypeEntry();

          entry.Id = sourceNode.item().Id;
          entry.Name = sourceNode.item().Name;
          entry.Description = sourceNode.item().Description;
          destNode.Tag = entry;
        }
      }

      List<dds.bridge.definition.Node> nodeList = new List<dds.bridge.definition.Node>();
      foreach (dds.bridge.definition.Node childNode in sourceNode.children().Values)
      {
        nodeList.Add(childNode);
      }
      // sort nodes alphabetical order of node names
      nodeList.Sort(delegate (dds.bridge.definition.Node a, dds.bridge.definition.Node b) {
        // category nodes go first
        if(a.children().Count > 0 && b.children().Count == 0)
        {
          return -1;
        }
        else if(b.children().Count > 0 && a.children().Count == 0)
        {
          return 1;
        }

        // Two null names compare equal. The ordering uses culture-sensitive string comparison.
        if(a.item().Name != null && b.item().Name != null)
        {
          return a.item().Name.CompareTo(b.item().Name);
        }
        else
        {
          return 0;
        }
      });
      foreach (dds.bridge.definition.Node childNode in nodeList)
      {
        if (boRootFound)
        {          
          TreeNode subNode = new TreeNode();

          destNode.Nodes.Add(subNode);
          vConvertToClrTreeNode(true, subNode, childNode);
          
        }
        else
        {
          // Before the root is found, each child reuses the same destNode, so the match ends up in
          // the caller's top node.
          vConvertToClrTreeNode(false, destNode, childNode);
        }
      }
    }
    
    private static void vConvertToDefinition(string sParentId, DefinitionAdmin definition, dds.bridge.definition.Node sourceNode)
    {
      EntriesTypeEntry entry = new EntriesTypeEntry();

      entry.Id = sourceNode.item().Id;
      entry.Name = sourceNode.item().Name;
      entry.Description = sourceNode.item().Description;
          
      definition.vAddEntry(sParentId, entry);

      foreach (dds.bridge.definition.Node childNode in sourceNode.children().Values)
      {
        // Children register under this entry's Id, which keeps the hierarchy inside
        // DefinitionAdmin.
        vConvertToDefinition(entry.Id, definition, childNode);
      }
    }

    public static void Search(TreeNode treeNode, string sSearchText)
    {
      if(treeNode.TreeView != null)
      {
        treeNode.TreeView.CollapseAll();
      }
      // Lowercasing once here matches the lowercased node text below. The passed node itself is
      // never tested, only its descendants.
      vSearchRecursive(treeNode, sSearchText.ToLower());
    }

    private static void vSearchRecursive(TreeNode treeNode, string sSearchText)
    {
      foreach (TreeNode childNode in treeNode.Nodes)
      {
        // Blank search text clears every highlight rather than matching every node.
        if (!string.IsNullOrWhiteSpace(sSearchText) && childNode.Text.ToLower().Contains(sSearchText))
        {
          childNode.BackColor = Color.LightGreen;

          TreeNode parent = childNode.Parent;
          // Expanding each ancestor makes the match visible again after CollapseAll.
          while(parent != null)
          {
            parent.Expand();
            parent = parent.Parent;
          }
        }
        else
        {
          childNode.BackColor = m_defaultBackColor;
        }
        vSearchRecursive(childNode, sSearchText);
      }
    }
  }
  
}
