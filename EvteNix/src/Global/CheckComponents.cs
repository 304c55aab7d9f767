/*
 * Startup checks that required files are present. IsComponentsMatched tests a fixed list of
 * library and data files in the working directory, and IsLocalDBAvailable tests the local database
 * path from the saved settings.
 */
using System;
using System.IO;


namespace EvteNix.Global
{
    public class CheckComponents
    {
        public CheckComponents()
        {
        }

        /// <summary>
        /// Check that each required component file exists
        /// </summary>
        public static bool IsComponentsMatched()
        {
            // This is the process's current working directory, which can differ from the
            // executable's folder when the program is started from elsewhere.
            string directory = System.Environment.CurrentDirectory;

            // Stops at the first missing file and returns false without saying which file it was.
            if (!File.Exists(Path.Combine(directory, "SylelorLibraryDLL.dll")))
                return false;
            if (!File.Exists(Path.Combine(directory, "sylelor.dat")))
                return false;
            if (!File.Exists(Path.Combine(directory, "Sylelor.ContentSharing.ZWSAPI.dll")))
                return false;
            if (!File.Exists(Path.Combine(directory, "EvteNix.ZaprTree.dll")))
                return false;
            if (!File.Exists(Path.Combine(directory, "Sylelor.ContentSharing.Shell.dll")))
                return false;
            if (!File.Exists(Path.Combine(directory, "Sylelor.ContentSharing.PWSLibrary.dll")))
                return false;
            if (!File.Exists(Path.Combine(directory, "Sylelor.ContentSharing.Networking.dll")))
                return false;
            if (!File.Exists(Path.Combine(directory, "Sylelor.ContentSharing.Common.dll")))
                return false;
            // Either SQLite file is enough, so this fails only when both are absent.
            if (!File.Exists(Path.Combine(directory, "w32SQLite3r.dll")) && 
                !File.Exists(Path.Combine(directory, "w32SQLite3d.dll")))
                return false;



            return true;
        }

        public static bool IsLocalDBAvailable()
        {
            string path = SingleInstance.GetZaprSetting().LocalDBPath;

            // File.Exists is also false when the path names a directory.
            if (!File.Exists(path))
                return false;

            return true;
        }
    }
}
