/*
 * Keeps one classification definition in memory with a flat index of every entry in its tree,
 * keyed by entry Id, and reads or writes it as an XML file named after the definition Id inside a
 * folder. vSetDefinition replaces the current definition and rebuilds the index. vAddEntry and
 * vDeleteEntry edit the tree and keep the index in step. A parent is either the definition itself,
 * addressed by its own Id, or an entry found in the index.
 */
using ClrLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Definition.Entities
{
	public class DefinitionAdmin : IAdmin<DefinitionAdmin>
	{
		public string m_sDefinitionId { get; set; }
		public ClassificationDefinition m_definition { get; private set; }
		public string m_sDefinitionPath { get; set; }
		/// <summary>
		/// Indexes entries at any depth; Dictionary.Add throws if two entries share an Id.
		/// </summary>
		private Dictionary<string, EntriesTypeEntry> m_definitionCache = new Dictionary<string, EntriesTypeEntry>();

		public DefinitionAdmin()
    {
			
		}

		public DefinitionAdmin(ClassificationDefinition definition)
		{
			vSetDefinition(definition);
		}
		public DefinitionAdmin(string sId, string sName, string sDescription)
		{
			m_sDefinitionId = sId;
			m_definition = new ClassificationDefinition();
			m_definition.Id = sId;
			m_definition.Name = sName;
			m_definition.Description = sDescription;
		}

		public DefinitionAdmin(string sName, string sPath)
		{
			m_sDefinitionId = sName;
			m_sDefinitionPath = sPath;
			vLoad();
		}

		public void vLoad()
		{
			// Nothing is read unless the folder and Id are both set and the folder exists; with
			// folder "defs" and Id "A" the file read is "defs" combined with "A.xml".
			if (m_sDefinitionPath != null && m_sDefinitionId != null)
			{
				XmlHelper xmlHelper = new XmlHelper();
				if (System.IO.Directory.Exists(m_sDefinitionPath))
				{
					
					vSetDefinition(xmlHelper.Deserialize<ClassificationDefinition>(System.IO.Path.Combine(m_sDefinitionPath, m_sDefinitionId + ".xml"), true));
				}
			}
		}

		public void vSave()
		{
			if (m_sDefinitionPath != null && m_sDefinitionId != null && m_definition != null)
			{
				// Creating the folder on first save gives the file write a target.
				if (!System.IO.Directory.Exists(m_sDefinitionPath))
				{
					System.IO.Directory.CreateDirectory(m_sDefinitionPath);
				}
				XmlHelper xmlHelper = new XmlHelper();
				xmlHelper.Serialize(System.IO.Path.Combine(m_sDefinitionPath, m_sDefinitionId + ".xml"), m_definition);
			}
		}

		public void vSetDefinition(ClassificationDefinition definition)
		{
			// A null definition is ignored, so the current definition and its index stay in place.
			if (definition != null)
			{
				m_sDefinitionId = definition.Id;
				m_definition = definition;
				// Clearing the index before rebuilding keeps Ids from the old tree from lingering.
				m_definitionCache.Clear();
				if (m_definition != null && m_definition.Entries != null)
				{
					vAddEntriesToCache(m_definition.Entries);
				}
			}
		}

		public string sId { 
			get => m_sDefinitionId;
			set
			{
				m_sDefinitionId = value;
				m_definition.Id = value;
			}
		}
		public string sPath { 
			get => m_sDefinitionPath;
			set
			{
				m_sDefinitionPath = value;
			}
		}

		public DefinitionAdmin GetEmptyCopy()
		{
			return new DefinitionAdmin(m_definition.Id, m_definition.Name, m_definition.Description);
		}

		public bool boHasEntry(string sId)
		{
			return m_definitionCache != null && m_definitionCache.ContainsKey(sId);
		}

		public void vAddEntry(string sParentId, EntriesTypeEntry entry)
		{
			// The definition's own Id selects the root, and any other Id is looked up in the
			// index. If the parent is unknown, nothing is added. The dynamic type lets both parent
			// types share the Entries code.
			var parentEntry = sParentId == m_sDefinitionId ? m_definition : (dynamic)getEntry(sParentId);
			if (parentEntry != null)
			{
				if (parentEntry.Entries == null)
				{
					parentEntry.Entries = new EntriesTypeEntry[]{};
				}
				// Entries is an array, so it is replaced by a new array with the entry appended.
				var newEntries = new List<EntriesTypeEntry>(parentEntry.Entries);
				newEntries.Add(entry);
				parentEntry.Entries = newEntries.ToArray();

				// The new entry and all of its descendants are indexed.
				m_definitionCache.Add(entry.Id, entry);
				vAddEntriesToCache(entry.Entries);
			}
		}

		public void vDeleteEntry(string sIdDelete, string sIdOwner)
		{
			EntriesTypeEntry entry = getEntry(sIdDelete);
			if (entry != null)
			{
				var parentEntry = sIdOwner == m_definition.Id ? m_definition : (dynamic)getEntry(sIdOwner);
				if (entry.Entries != null)
				{
					// Descendants are deleted first, each from its parent array and from the
					// index, before the entry itself.
					foreach (EntriesTypeEntry childEntry in entry.Entries)
					{
						vDeleteEntry(childEntry.Id, entry.Id);
					}
				}
				if (parentEntry != null)
				{
					if (parentEntry.Entries == null)
					{
						parentEntry.Entries = new EntriesTypeEntry[] { };
					}
					var newEntries = new List<EntriesTypeEntry>(parentEntry.Entries);
					newEntries.Remove(entry);
					parentEntry.Entries = newEntries.ToArray();

					// The entry leaves the index only when its owner was found; with an unknown
					// owner it keeps its index slot.
					m_definitionCache.Remove(entry.Id);
				}
			}
			
		}

		/// <summary>
		/// Returns null for an Id that is not in the index, rather than throwing.
		/// </summary>
		public EntriesTypeEntry getEntry(string sEntryId) {
			if (m_definitionCache != null && m_definitionCache.ContainsKey(sEntryId))
			{
				return m_definitionCache[sEntryId];
			}
			return null;
		}

		private void vAddEntriesToCache(EntriesTypeEntry[] entries)
		{
			if (entries != null)
			{
				foreach (EntriesTypeEntry entry in entries)
				{
					m_definitionCache.Add(entry.Id, entry);
					if (entry.Entries != null && entry.Entries.Count() > 0)
					{
						vAddEntriesToCache(entry.Entries);
					}
				}
			}	
		}

		private void vDeleteEntryFromEntries(dynamic definitionOrTypeEntry, EntriesTypeEntry entry)
		{
			if (definitionOrTypeEntry is ClassificationDefinition || definitionOrTypeEntry is EntriesTypeEntry)
			{
				if (definitionOrTypeEntry.Entries != null)
				{
					var newEntries = new List<EntriesTypeEntry>(definitionOrTypeEntry.Entries);
					newEntries.Remove(entry);
					definitionOrTypeEntry.Entries = newEntries.ToArray();
				}
			}
		}
	}
}
