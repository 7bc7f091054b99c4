using System;
using System.IO;
using System.Text;

namespace ixvoTra.Common
{
    /// <summary>
    /// Process-wide text log. Make*Log picks the file (and creates its folder); until one is
    /// called, lines go to the add-in log. Each line is appended under a lock with a timestamp.
    /// </summary>
    public static class Tracer
    {
        private static readonly object oLock = new object();
        private static string sLogPath = null;

        public static void MakeAddinLog()
        {
            MakeLog(Configuration.__sAddinLogPath);
        }

        public static void MakeDalveMexLog()
        {
            MakeLog(Configuration.__sDalvemexLogPath);
        }

        public static void MakeInstallLog(string sPath)
        {
            MakeLog(sPath);
        }

        public static void LogInfo(string sMessage)
        {
            Write("INFO ", sMessage);
        }

        public static void LogError(string sMessage)
        {
            Write("ERROR", sMessage);
        }

        /// <summary>
        /// Throws when the folder cannot be created (the Registrator relies on that).
        /// </summary>
        private static void MakeLog(string sPath)
        {
            lock (oLock)
            {
                string sFolder = Path.GetDirectoryName(sPath);
                if (!string.IsNullOrEmpty(sFolder) && !Directory.Exists(sFolder))
                {
                    Directory.CreateDirectory(sFolder);
                }
                sLogPath = sPath;
            }
        }

        private static void Write(string sLevel, string sMessage)
        {
            lock (oLock)
            {
                try
                {
                    if (sLogPath == null)
                    {
                        MakeLog(Configuration.__sAddinLogPath);
                    }
                    File.AppendAllText(sLogPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + System.Threading.Thread.CurrentThread.ManagedThreadId + "] " + sLevel + " " + sMessage + Environment.NewLine, new UTF8Encoding(false));
                }
                catch
                {
                    // Logging never breaks the caller.
                }
            }
        }
    }
}
