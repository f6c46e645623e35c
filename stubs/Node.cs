// Stand-in for the CAD host's bridge node of a classification tree, which can't be had: an item (id,
// name and description) and its child nodes keyed by their ids.
using System.Collections.Generic;

namespace dds.bridge.definition
{
    public class Item
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }

    public class Node
    {
        private Item m_item;
        private Dictionary<string, Node> m_children = new Dictionary<string, Node>();

        public Node(string sId, string sName, string sDescription, params Node[] children)
        {
            m_item = new Item { Id = sId, Name = sName, Description = sDescription };
            foreach (Node child in children)
            {
                m_children[child.item().Id] = child;
            }
        }

        public Item item()
        {
            return m_item;
        }

        public Dictionary<string, Node> children()
        {
            return m_children;
        }
    }
}
