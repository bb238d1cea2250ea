// A stand-in for Unity, written from the game's calls: the running program's folders, language and quit.
using System;

namespace UnityEngine
{
    public static class Application
    {
        static string persistentPath = "";
        static bool quitCancelled;

        /// <summary>Set by the host: the folder of the save slots, the copied database and PlayerPrefs.</summary>
        public static string persistentDataPath
        {
            get { return persistentPath; }
            set
            {
                persistentPath = value;
                PlayerPrefs.Load();
            }
        }
        /// <summary>Set by the host: the folder that holds assets/ (the packaged files).</summary>
        public static string dataPath { get; set; }
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

        // Sends OnApplicationQuit to every script; quits unless one of them calls CancelQuit.
        public static void Quit()
        {
            quitCancelled = false;
            EngineLoop.SendToAll("OnApplicationQuit");
            if (!quitCancelled) EngineLoop.Quitting = true;
        }
        public static void CancelQuit() { quitCancelled = true; }

        public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
    }
}
