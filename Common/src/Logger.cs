/*
 * Appends timestamped, level-tagged lines to one log file under the user's application-data
 * folder, and trims the file when it grows too large. The first entry initializes the file as
 * default.log unless InitLog was called earlier with another name, and any later InitLog call is
 * ignored. Each entry is filtered by level and formatted on the caller's thread, then written on a
 * thread-pool thread, with one lock serializing writes, trims and Close. Errors are caught and
 * dropped rather than passed to callers.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Common
{
    public static class Logger
    {
        /// <summary>
        /// Compared with the writer's base stream length, which counts the whole file, including
        /// what was there before it was opened for append.
        /// </summary>
        private static long _fiftyMegabytes = (long)(50 * Math.Pow(1024, 2));
        /// <summary>
        /// 30 * 1280 * 1024 = 39,321,600 bytes kept after a trim, below the 50 MB (52,428,800
        /// byte) trigger, so a trim happens only after roughly 13 MB more is written.
        /// </summary>
        private static int _loggerSizeAfterReset = 30 * 1280 * 1024;
        /// <summary>
        /// Entries whose level number exceeds this are dropped; LEVEL_HIGH (2) lets all three
        /// levels through, LEVEL_LOW (0) keeps only errors.
        /// </summary>
        private static int _loggerLevel = LEVEL_HIGH;

        private static readonly string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\8x8 Virtual Office\";
        private static string _fullLogFilePath;
        private static string _logFileName = null;

        private delegate void Void_String(string param);

        private static readonly object loggerLock = new object();
        /// <summary>
        /// Created once, so every entry reuses the same delegate for its BeginInvoke call.
        /// </summary>
        private static readonly Void_String writeLineDelegate = new Void_String(writeLine);

        /// <summary>
        /// Lower numbers are more severe: 0 is written as ERROR, 1 as WARNING, anything else as
        /// INFO.
        /// </summary>
        public const int LEVEL_LOW = 0,
                         LEVEL_MED = 1,
                         LEVEL_HIGH = 2;

        private static StreamWriter writer;

        public static int LoggerLevel
        {
            get { return _loggerLevel; }
            set { _loggerLevel = value; }
        }

        public static string AppDataPath => appDataPath;

        public static string LogFilePathAndName
        {
            get
            {
                // Empty before any initialization, so callers can test for a log without reading
                // the path.
                return _logFileName == null ? string.Empty : _fullLogFilePath;
            }
        }


        private static void writeLine(string line)
        {
            try
            {
                lock (loggerLock)
                {
                    // Checked under the lock before each write, so only one thread at a time can
                    // trim and reopen the writer; if initialization failed the writer is null, and
                    // the exception is caught, dropping the line.
                    if (writer.BaseStream.Length > _fiftyMegabytes)
                    {
                        CleanLog();
                    }

                    writer.WriteLine(line);
                }
            }
            catch { }
        }

        private static void WriteEntry(object message, int type)
        {
            // Logging before InitLog fixes the file name to default.log for the rest of the
            // process.
            if (_logFileName == null) InitLog("default.log");
            try
            {
                // Example: with LoggerLevel set to 1, LogInfo (type 2) returns here, while
                // warnings (1) and errors (0) pass.
                if (type > _loggerLevel)
                    return;

                string level = String.Empty;

                if (type == LEVEL_LOW)
                {
                    level = "ERROR";
                }
                else if (type == LEVEL_MED)
                {
                    level = "WARNING";
                }
                else
                {
                    level = "INFO";
                }

                string line = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " " + level + " - " + ((message != null) ? message.ToString() : null);
                // Queued to a thread-pool thread, so the caller does not wait for disk I/O; lines
                // logged close together may reach the file in a different order.
                writeLineDelegate.BeginInvoke(line, null, null);
            }
            catch { }
        }

        /// <summary>
        /// Called while loggerLock is held; Close takes the same lock again, which works because
        /// Monitor locks are reentrant. Keeps only the last _loggerSizeAfterReset bytes of the
        /// file.
        /// </summary>
        private static void CleanLog()
        {
            // The writer holds the file open, so it is closed before the file is read and
            // recreated.
            if (writer != null)
                Close();
            if (File.Exists(_fullLogFilePath))
            {
                // Counted in bytes, as the trigger is, so multi-byte text cannot leave fewer than
                // the keep size; a character cut at the start reads as one replacement character.
                var content = File.ReadAllBytes(_fullLogFilePath);
                // File.Create truncates the file, then the tail is written back from offset Length
                // minus 39,321,600; for example, a 52,500,000-byte file keeps the bytes from
                // offset 13,178,400 on.
                using (var file = File.Create(_fullLogFilePath))
                    file.Write(content, content.Length - _loggerSizeAfterReset, _loggerSizeAfterReset);
            }

            // Reopened in append mode with AutoFlush, as InitLog does, so later writes land after
            // the kept tail.
            writer = new StreamWriter(_fullLogFilePath, true);
            writer.AutoFlush = true;
        }

        private static void Error(object message)
        {
            WriteEntry(message, LEVEL_LOW);
        }


        public static void InitLog(string logFileName)
        {
            // Only the first name sticks; a second call, with any name, returns without changing
            // the file.
            if (!string.IsNullOrEmpty(_logFileName))
            {
                return;
            }

            try
            {
                _logFileName = logFileName;
                _fullLogFilePath = Path.Combine(appDataPath, _logFileName);

                // The folder may not exist on first run, and StreamWriter does not create
                // directories.
                if (!Directory.Exists(appDataPath))
                    Directory.CreateDirectory(appDataPath);
                writer = new StreamWriter(_fullLogFilePath, true);
                writer.AutoFlush = true;
            }
            catch { }
        }

        public static void Close()
        {
            try
            {
                lock (loggerLock)
                {
                    // Takes the same lock the writes use, so no write is in progress; since
                    // InitLog will not reopen a named log, later entries are dropped.
                    writer.Close();
                    writer.Dispose();
                }
            }
            catch { }
        }

        public static void LogInfo(object message)
        {
            WriteEntry(message, LEVEL_HIGH);
        }

        public static void LogWarning(object message)
        {
            WriteEntry(message, LEVEL_MED);
        }

        public static void LogError(Exception exc)
        {
            Error(exc);
        }

        public static void View()
        {
            try
            {
                // Opens the file with the shell's default handler for its type; before
                // initialization the path is null, and the failure is swallowed.
                Process.Start(_fullLogFilePath);
            }
            catch { }
        }
    }
}
