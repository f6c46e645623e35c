/*
 * Wires the definition feature to the host's directories. vInit takes the system directory with a
 * definition subfolder, the first user directory and the project directory, and builds a
 * DefinitionDispatcher from the three.
 */
using weldavik.bridge;
using Definition.Entities;

namespace Definition.Modules
{
    public class DefinitionModule
    {
        #region Strings
        private string m_sSysClassificationPath;
        private string m_sUserClassificationPath;
        private string m_sProjectClassificationPath;
        public DefinitionDispatcher m_definitionDispatcher { get; private set; }
        #endregion

        #region Constructor


        public DefinitionModule()
        {

        }


        #endregion
        
        public void vInit(IDirectories directories)
        {
            m_sSysClassificationPath = directories.directoryWithSubfolder(directories.sysDirectories(), "definition");
            m_sUserClassificationPath = directories.userDirectories()[0];
            m_sProjectClassificationPath = directories.projectDirectory();
            // Only the first vInit creates the dispatcher; later calls refresh the three path
            // fields but do not rebuild it.
            if (m_definitionDispatcher == null)
            {
                m_definitionDispatcher = new DefinitionDispatcher(m_sSysClassificationPath, m_sUserClassificationPath, m_sProjectClassificationPath);
            }
            
        }
        
        /// <summary>
        /// The cast does not check the integer, so values outside Level pass through as they are.
        /// </summary>
        private Level getLevel(int iLevel)
        {
            return (Level)iLevel;
        }
    }
}
