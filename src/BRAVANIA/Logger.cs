using System;

namespace BRAVANIA
{
    /// <summary>
    /// The client's log. Each kind of line has its own bit in the log level: 2 for plain lines, 4
    /// for warnings and 8 for errors; the console command "log on" sets 14 (all three), "log off"
    /// sets 0 and silences the log. Lines go to the standard output with their kind.
    /// </summary>
    public static class Logger
    {
        public const uint LEVEL_LOG = 2;
        public const uint LEVEL_WARNING = 4;
        public const uint LEVEL_ERROR = 8;

        private static uint s_dwLogLevel = LEVEL_LOG | LEVEL_WARNING | LEVEL_ERROR;

        public static void ModifyLogLevel(uint dwLevel)
        {
            s_dwLogLevel = dwLevel;
        }

        public static void Log(string format, params object[] args)
        {
            Write(LEVEL_LOG, "LOG", format, args);
        }

        public static void LogWarning(string format, params object[] args)
        {
            Write(LEVEL_WARNING, "WARNING", format, args);
        }

        public static void LogError(string format, params object[] args)
        {
            Write(LEVEL_ERROR, "ERROR", format, args);
        }

        private static void Write(uint dwLevel, string strKind, string format, object[] args)
        {
            if ((s_dwLogLevel & dwLevel) == 0)
            {
                return;
            }
            string strText = (args != null && args.Length > 0) ? string.Format(format, args) : format;
            Console.WriteLine("[{0}] {1}", strKind, strText);
        }
    }
}
