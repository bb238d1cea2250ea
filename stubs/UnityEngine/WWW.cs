// A stand-in for Unity, written from the game's calls: reads a packaged file, done at once.
// "jar:file://<dataPath>!/assets/<name>" is read from "<dataPath>/assets/<name>"; "file://<path>" from <path>.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW
    {
        public byte[] bytes { get; private set; }
        public bool isDone { get { return true; } }

        public WWW(string url)
        {
            string path = url;
            if (path.StartsWith("jar:file://"))
            {
                path = path.Substring("jar:file://".Length);
                int bang = path.IndexOf("!/");
                if (bang >= 0) path = path.Substring(0, bang) + "/" + path.Substring(bang + 2);
            }
            else if (path.StartsWith("file://"))
                path = path.Substring("file://".Length);
            try { bytes = File.ReadAllBytes(path); }
            catch (Exception e)
            {
                Console.Error.WriteLine("WWW: " + e.Message);
                bytes = new byte[0];
            }
        }
    }
}
