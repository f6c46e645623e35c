/*
 * Keeps admin objects of one type in three id-keyed stores, one per level (system, user, project).
 * Each level is tied to a folder built by appending a subfolder to that level's base path. Callers
 * register admins with vSetAdmin, which stamps the level's folder into the admin, and look them up
 * per level with GetAdmin. CreateEmptyAdmin builds a new admin for one level from an existing
 * admin with the same id at another level. vSave() makes sure the project and user folders exist
 * before every admin in those stores saves itself.
 */
using Definition.Entities;
using System;
using System.Collections.Generic;
using System.IO;

namespace Definition.Entities
{
    /// <summary>
    /// The IAdmin&lt;Admin&gt; constraint is what lets this base read sId, set sPath, and call
    /// vSave and GetEmptyCopy on stored admins without knowing the concrete type.
    /// </summary>
    public abstract class DispatcherBase<Admin> where Admin : class, IAdmin<Admin>, new()
    {
        #region Strings
        /// <summary>
        /// Each path is its base folder with the subfolder appended. It is set only through
        /// vSetPaths or, for the project, vReloadProject, and stays null until then.
        /// </summary>
        public string m_sSysPath { get; private set; }
        public string m_sUserPath { get; private set; }
        public string m_sProjectPath { get; private set; }

        
        /// <summary>
        /// vReloadProject appends this subfolder, while the four-argument constructor uses its own
        /// sSubFolder argument, which hides this method inside that constructor.
        /// </summary>
        protected abstract string sSubFolder();
        #endregion
        #region Variables
        /// <summary>
        /// Each store is keyed by the admin's sId, and GetAdminsFromLevel recreates any of them if
        /// it is null.
        /// </summary>
        protected Dictionary<string, Admin>    m_sysAdmins     = new Dictionary<string, Admin>();
        protected Dictionary<string, Admin>    m_userAdmins    = new Dictionary<string, Admin>();
        protected Dictionary<string, Admin>    m_projectAdmins = new Dictionary<string, Admin>();
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves all three paths null until a subclass calls vSetPaths.
        /// </summary>
        public DispatcherBase()
        {

        }
        public DispatcherBase(string sSysPath, string sUserPath, string sProjectPath, string sSubFolder)
        {
            vSetPaths(sSysPath, sUserPath, sProjectPath, sSubFolder);
        }
        #endregion

        /// <summary>
        /// Switching project drops every cached project admin without saving it, so unsaved project
        /// changes are lost unless vSave runs first. The user and system stores are untouched.
        /// </summary>
        public void vReloadProject(string sProjectPath)
        {
            m_sProjectPath = Path.Combine(sProjectPath, sSubFolder());
            m_projectAdmins.Clear();
        }

        /// <summary>
        /// Saves the project store before the user store; the system store is not written here.
        /// </summary>
        public virtual void vSave()
        {
            vSave(Level.iProject);
            vSave(Level.iUser);
        }

        /// <summary>
        /// Returns null when the id is absent or the level is not one of the three, since Admin is
        /// a class and default(Admin) is null.
        /// </summary>
        protected Admin GetAdmin(string sId, Level level)
        {
            Dictionary<string, Admin> dic = GetAdminsFromLevel(level);
            if(dic != null && dic.ContainsKey(sId))
            {
                return dic[sId];
            }
            return default(Admin);
        }
        /// <summary>
        /// Overwrites any admin already stored under the same sId at that level, and points the
        /// admin's sPath at that level's folder.
        /// </summary>
        public void vSetAdmin(Admin admin, Level level)
        {
            Dictionary<string, Admin> dic = GetAdminsFromLevel(level);
            admin.sPath = GetPathFromLevel(level);
            dic[admin.sId] = admin;
        }

        #region PrivateThings
        /// <summary>
        /// Any value other than the three levels yields null.
        /// </summary>
        protected Dictionary<string, Admin> GetAdminsFromLevel(Level level)
        {
            switch (level)
            {
                case Level.iSys:
                    if (m_sysAdmins == null)
                    {
                        m_sysAdmins = new Dictionary<string, Admin>();
                    }
                    return m_sysAdmins;
                case Level.iUser:
                    if (m_userAdmins == null)
                    {
                        m_userAdmins = new Dictionary<string, Admin>();
                    }
                    return m_userAdmins;
                case Level.iProject:
                    if (m_projectAdmins == null)
                    {
                        m_projectAdmins = new Dictionary<string, Admin>();
                    }
                    return m_projectAdmins;
                default:
                    break;
            }
            return null;
        }

        protected void vSave(string sId, Level level)
        {
            Admin admin = GetAdmin(sId, level);
            if(admin != default(Admin))
            {
                admin.vSave();
            }
        }
        /// <summary>
        /// The source is looked up in the order sys, user, project, skipping the target level, and
        /// the first hit wins. Example: for id X at iUser, when X exists only in the project store,
        /// iSys misses, iUser is skipped and iProject hits, so an empty copy of it is stored in the
        /// user store with the user folder as its path.
        /// </summary>
        protected Admin CreateEmptyAdmin(string sAdminId, Level level)
        {
            if (GetAdmin(sAdminId, level) == default(Admin))
            {
                Admin sourceItem = default(Admin);
                if (level != Level.iSys)
                {
                    sourceItem = GetAdmin(sAdminId, Level.iSys);
                }
                if (sourceItem == default(Admin) && level != Level.iUser)
                {
                    sourceItem = GetAdmin(sAdminId, Level.iUser);
                }
                if (sourceItem == default(Admin) && level != Level.iProject)
                {
                    sourceItem = GetAdmin(sAdminId, Level.iProject);
                }
                if (sourceItem != default(Admin))
                {
                    Admin myItem = sourceItem.GetEmptyCopy();
                    myItem.sPath = GetPathFromLevel(level);
                    vSetAdmin(myItem, level);
                    return myItem;
                }
                else
                {
                    throw new Exception("No source to create definition from");
                }
            }
            else
            {
                throw new Exception("Definition already exists");
            }
        }
        #endregion PrivateThings
        #region Privat Methods
        /// <summary>
        /// Creates the level's folder first so admins writing there find it. A null or empty path
        /// skips only the folder step; each admin still saves.
        /// </summary>
        private void vSave(Level level)
        {
            Dictionary<string, Admin> dic    = GetAdminsFromLevel(level);
            string                    sPath  = GetPathFromLevel(level);
            if(!String.IsNullOrEmpty(sPath) && !Directory.Exists(sPath))
            {
                Directory.CreateDirectory(sPath);
            }
            foreach(KeyValuePair<string, Admin> entry in dic)
            {
                entry.Value.vSave();
            }
        }

        public string GetPathFromLevel(Level level)
        {
            switch (level)
            {
                case Level.iSys:
                    return m_sSysPath;
                case Level.iUser:
                    return m_sUserPath;
                case Level.iProject:
                    return m_sProjectPath;
                default:
                    break;
            }
            return null;
        }
        /// <summary>
        /// A null base path leaves the previous value in place, so one level can be updated without
        /// clearing the others.
        /// </summary>
        protected void vSetPaths(string sSysPath, string sUserPath, string sProjectPath, string sSubFolder)
        {
            if (sSysPath != null)
            {
                m_sSysPath = Path.Combine(sSysPath, sSubFolder);
            }
            if (sUserPath != null)
            {
                m_sUserPath = Path.Combine(sUserPath, sSubFolder);
            }
            if (sProjectPath != null)
            {
                m_sProjectPath = Path.Combine(sProjectPath, sSubFolder);
            }
        }
        #endregion
    }
}
