/*
 * Declares the three levels, valued 0 to 2 from system to project, and the contracts that admins
 * and dispatchers share.
 */
using System;

namespace Definition.Entities
{
    public enum Level
    {
        iSys = 0,
        iUser = 1,
        iProject = 2
    }

    public interface IAdmin<Admin>
    {
        string sId { get; set; }
        string sPath { get; set; }
        void vSave();
        Admin GetEmptyCopy();
    }

    public interface IDispatcherBase
    {
        void vReloadProject(string sProjectPath);
        void vSave();
        String GetPathFromLevel(Level level);
    }
}
