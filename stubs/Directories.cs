// Stand-in for the CAD host's bridge to its folders, which can't be had: the interface the host hands
// to DefinitionModule.vInit, and a plain host class that is given its system, user and project folders.
using System.IO;
using System.Linq;

namespace weldavik.bridge
{
    public interface IDirectories
    {
        string[] sysDirectories();
        string[] userDirectories();
        string projectDirectory();
        string directoryWithSubfolder(string[] directories, string sSubfolder);
    }

    public class HostDirectories : IDirectories
    {
        private string m_sSysDirectory;
        private string m_sUserDirectory;
        private string m_sProjectDirectory;

        public HostDirectories(string sSysDirectory, string sUserDirectory, string sProjectDirectory)
        {
            m_sSysDirectory = sSysDirectory;
            m_sUserDirectory = sUserDirectory;
            m_sProjectDirectory = sProjectDirectory;
        }

        public string[] sysDirectories()
        {
            return new string[] { m_sSysDirectory };
        }

        public string[] userDirectories()
        {
            return new string[] { m_sUserDirectory };
        }

        public string projectDirectory()
        {
            return m_sProjectDirectory;
        }

        /// <summary>
        /// The first of the folders that holds the subfolder, joined with it; null when none does.
        /// </summary>
        public string directoryWithSubfolder(string[] directories, string sSubfolder)
        {
            return directories.Select(sDirectory => Path.Combine(sDirectory, sSubfolder)).FirstOrDefault(Directory.Exists);
        }
    }
}
