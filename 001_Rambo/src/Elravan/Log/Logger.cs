namespace Elravan.Log
{
    using System;
    using System.IO;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// Writes the client's log to one file per session under persistentDataPath/Logs, keeping at
    /// most MaxLogFiles files and MaxLogFileSize bytes in each. The previous session's file is kept
    /// for crash reports.
    /// </summary>
    public class Logger : IDisposable
    {
        private const string LogFolder = "Logs";

        private static Logger _instance;

        private readonly string _folder;

        private string _curSessionFile;

        private string _prevSessionFile;

        private Logger()
        {
            MaxLogFileSize = 1024 * 1024;
            MaxLogFiles = 5;
            _folder = Path.Combine(Application.persistentDataPath, LogFolder);
            StartNewSession();
        }

        public static Logger Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Logger();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Bytes after which a session's file takes no more entries; 0 sets no limit.
        /// </summary>
        public long MaxLogFileSize { get; set; }

        /// <summary>
        /// Session files kept, the current one included; the current and the previous one are always kept.
        /// </summary>
        public int MaxLogFiles { get; set; }

        /// <summary>
        /// Closes the current session's file and opens a new one; the old one becomes the previous
        /// session's log.
        /// </summary>
        public void StartNewSession()
        {
            Directory.CreateDirectory(_folder);

            var files = SessionFiles();
            _prevSessionFile = files.LastOrDefault();

            // Session files are named by their start time, so the oldest sort first.
            for (int i = 0; i <= files.Length - Math.Max(2, MaxLogFiles); i++)
            {
                File.Delete(files[i]);
            }

            // Named by the start time, and always after the previous session's name.
            var ticks = DateTime.UtcNow.Ticks;
            long lastTicks;
            if (_prevSessionFile != null
                && long.TryParse(Path.GetFileNameWithoutExtension(_prevSessionFile).Substring("session_".Length), out lastTicks))
            {
                ticks = Math.Max(ticks, lastTicks + 1);
            }

            _curSessionFile = Path.Combine(_folder, string.Format("session_{0:D19}.txt", ticks));
            File.WriteAllText(_curSessionFile, string.Empty);
        }

        /// <summary>
        /// Appends one entry; once the file has reached MaxLogFileSize further entries are dropped.
        /// </summary>
        public void OnLogging(string condition, string stackTrace, LogType type)
        {
            if (_curSessionFile == null)
            {
                return;
            }

            var info = new FileInfo(_curSessionFile);
            if (MaxLogFileSize > 0 && info.Exists && info.Length >= MaxLogFileSize)
            {
                return;
            }

            var entry = string.Format("{0:HH:mm:ss.fff} {1}: {2}{3}", DateTime.UtcNow, type, condition, Environment.NewLine);
            if (type == LogType.Error || type == LogType.Exception)
            {
                entry += stackTrace + Environment.NewLine;
            }

            File.AppendAllText(_curSessionFile, entry);
        }

        public string GetCurSessionLog()
        {
            return ReadLog(_curSessionFile);
        }

        public string GetPrevSessionLog()
        {
            return ReadLog(_prevSessionFile);
        }

        /// <summary>
        /// Stops writing until StartNewSession opens the next session's file.
        /// </summary>
        public void Dispose()
        {
            _curSessionFile = null;
        }

        private string[] SessionFiles()
        {
            return Directory.GetFiles(_folder, "session_*.txt").OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        private static string ReadLog(string file)
        {
            return file != null && File.Exists(file) ? File.ReadAllText(file) : null;
        }
    }
}
