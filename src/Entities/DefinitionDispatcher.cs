/*
 * Keeps DefinitionAdmin objects in one dictionary per level (system, user, project), taken from
 * the dispatcher base, and adds, looks up and deletes definitions and their entries. Registering a
 * definition by name only adds it at a level when that level's folder holds a matching ".xml"
 * file, and reloads it if it is already registered. Reading an entry without a level searches
 * project, then user, then system, so the higher level wins. Adding an entry creates an empty
 * definition if needed and saves it straight away; deleting an entry first finds its owner by a
 * recursive search.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Definition.Entities
{
    public class DefinitionDispatcher : DispatcherBase<DefinitionAdmin>, IDefinitionDispatcher
    {
        public DefinitionDispatcher() : base() { }
        public DefinitionDispatcher(string sSysPath, string sUserPath, string sProjectPath) : base(sSysPath,sUserPath,sProjectPath,"Definitions") { }
        protected override string sSubFolder()
        {
            return "Definitions";
        }

        public override void vSave()
        {
            base.vSave();
        }

        public DefinitionAdmin GetDefinition(string sDefinitionName, Level level)
        {
            return GetAdmin(sDefinitionName,level);
        }

        public void vSetDefinition(string sDefinitionName)
        {
            // Each call changes only its own level, so a level with no file for this name stays as
            // it was.
            vSetDefinition(sDefinitionName, Level.iSys);
            vSetDefinition(sDefinitionName, Level.iUser);
            vSetDefinition(sDefinitionName, Level.iProject);
        }

        public void vSetDefinition(string sDefinitionName, string sPath, Level level)
        {
            Dictionary<string, DefinitionAdmin> defs = GetAdminsFromLevel(level);
            var def = new DefinitionAdmin(sDefinitionName, sPath);
            // The stored path is always the level's folder, whatever sPath was given.
            def.m_sDefinitionPath = GetPathFromLevel(level);
            defs[sDefinitionName] = def;
        }

        public void vSetDefinition(DefinitionAdmin definition, Level level)
        {
            vSetAdmin(definition, level);
        }

        public void vSetDefinition(ClassificationDefinition classDef, Level level)
        {
            Dictionary<string, DefinitionAdmin> defs = GetAdminsFromLevel(level);
            var def = new DefinitionAdmin(classDef);
            def.m_sDefinitionPath = GetPathFromLevel(level);
            // Keyed by the id read from the classification, so a definition with the same id at
            // this level is replaced.
            defs[def.m_sDefinitionId] = def;
        }

        public EntriesTypeEntry GetDefinitionItem(string sDefinitionName, string sItemId, Level level)
        {
            Dictionary<string, DefinitionAdmin> defs = GetAdminsFromLevel(level);
            // Returns null when the definition isn't registered at this level; otherwise getEntry
            // decides the result.
            if (defs.ContainsKey(sDefinitionName))
            {
                return defs[sDefinitionName].getEntry(sItemId);
            }
            return null;
        }
        public EntriesTypeEntry GetDefinitionItem(string sDefinitionName, string sItemId)
        {
            // Example: an entry found at user and system but not project returns the user copy;
            // found nowhere returns null.
            EntriesTypeEntry ret = GetDefinitionItem(sDefinitionName, sItemId, Level.iProject);
            if (ret == null)
            {
                ret = GetDefinitionItem(sDefinitionName, sItemId, Level.iUser);
            }
            if (ret == null)
            {
                ret = GetDefinitionItem(sDefinitionName, sItemId, Level.iSys);
            }
            return ret;
        }

        public void vSetDefinitionItem(string sDefinitionId, EntriesTypeEntry entry, string sParentEntryId, Level level)
        {
            var def = GetDefinition(sDefinitionId, level);
            // A definition missing at this level is created empty, so the entry can be added
            // without registering a file first.
            if (def == null)
            {
                 def = CreateEmptyAdmin(sDefinitionId, level);
            }
            if (def != null)
            {
                def.vAddEntry(sParentEntryId, entry);
                vSave(sDefinitionId, level);
            }
            else
            {
                // Reached only if CreateEmptyAdmin returned null.
                throw new IndexOutOfRangeException("Definition does not exist"); 
            }                    
        }
        public void vSetDefinitionItem(string sDefinitionId, EntriesTypeEntry entry, Level level)
        {
            // Passing the definition id as the parent adds the entry at the top level, matching
            // the owner id that sGetOwnerId reports for top-level entries.
            vSetDefinitionItem(sDefinitionId, entry, sDefinitionId, level);
        }

        public bool boDeleteDefinitionItem(string sDefinitionId, string sEntryId, Level level)
        {
            var def = GetDefinition(sDefinitionId, level);
            if(def != null && def.boHasEntry(sEntryId))
            {
                // The owner is the definition id for a top-level entry, or the id of the entry
                // that directly holds it.
                def.vDeleteEntry(sEntryId, sGetOwnerId(def.m_definition.Id, def.m_definition.Entries, sEntryId));
                return true;
            }
            return false;
        }

        /// <summary>
        /// The id of the entry or definition whose Entries hold sEntryId; null when none does.
        /// </summary>
        private string sGetOwnerId(string sOwnerId, EntriesTypeEntry[] entries, string sEntryId)
        {
            if (entries != null)
            {
                foreach (EntriesTypeEntry entry in entries)
                {
                    // Depth-first, and the first match wins. Example: definition "D" holds entry
                    // "A", which holds "B"; searching "B" fails at "A", recurses with owner "A",
                    // matches, and returns "A".
                    string sFoundId = entry.Id == sEntryId ? sOwnerId : sGetOwnerId(entry.Id, entry.Entries, sEntryId);
                    if (sFoundId != null)
                    {
                        return sFoundId;
                    }
                }
            }
            return null;
        }

        private void vSetDefinition(string sDefinitionName, Level level)
        {
            Dictionary<string, DefinitionAdmin> runtimedefs = GetAdminsFromLevel(level);
            if (!runtimedefs.ContainsKey(sDefinitionName))
            {
                String path = GetPathFromLevel(level);
                // A null path means the level has no folder, so nothing is registered.
                if (path != null)
                {
                    if (File.Exists(Path.Combine(path, sDefinitionName + ".xml")))
                    {
                        runtimedefs[sDefinitionName] = new DefinitionAdmin(sDefinitionName, GetPathFromLevel(level));
                    }
                }
            }
            else
            {
                // An already registered definition is reloaded in place rather than replaced.
                runtimedefs[sDefinitionName].vLoad();
            }
        }

    }
}
