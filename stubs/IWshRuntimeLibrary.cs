// Stand-in for the Windows Script Host object model (COM, wshom.ocx), which does not exist here.
// A shortcut is a small text file of "Name=value" lines: target, working folder, description,
// icon and window style.
using System;
using System.Collections.Generic;
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        string Description { get; set; }
        string IconLocation { get; set; }
        int WindowStyle { get; set; }
        void Save();
    }

    public class WshShellClass
    {
        /// <summary>Opens the shortcut at pathLink, or a new one when no file is there.</summary>
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }

        private class WshShortcut : IWshShortcut
        {
            private readonly string _Path;
            private readonly Dictionary<string, string> _Values = new Dictionary<string, string>();

            public WshShortcut(string path)
            {
                _Path = path;
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int equal = line.IndexOf('=');
                        if (equal > 0) _Values[line.Substring(0, equal)] = line.Substring(equal + 1);
                    }
                }
            }

            private string Get(string name)
            {
                string value;
                return _Values.TryGetValue(name, out value) ? value : "";
            }

            public string TargetPath { get { return Get("TargetPath"); } set { _Values["TargetPath"] = value; } }
            public string WorkingDirectory { get { return Get("WorkingDirectory"); } set { _Values["WorkingDirectory"] = value; } }
            public string Description { get { return Get("Description"); } set { _Values["Description"] = value; } }
            public string IconLocation { get { return Get("IconLocation"); } set { _Values["IconLocation"] = value; } }
            public int WindowStyle
            {
                get { int style; return int.TryParse(Get("WindowStyle"), out style) ? style : 1; }
                set { _Values["WindowStyle"] = value.ToString(); }
            }

            public void Save()
            {
                List<string> lines = new List<string>();
                foreach (KeyValuePair<string, string> pair in _Values) lines.Add(pair.Key + "=" + pair.Value);
                File.WriteAllLines(_Path, lines.ToArray());
            }
        }
    }
}
