/*
 * Writes engine log lines to the console, each prefixed with its level tag in brackets; the four
 * level methods share one static instance and one formatter, and every call returns true.
 */
using System;

namespace OBBENOR
{
    /// <summary>
    /// The engine's log: every line goes to the standard output with its level.
    /// </summary>
    public class CLogProcessor
    {
        private static readonly CLogProcessor s_oInstance = new CLogProcessor();

        public static CLogProcessor Instance()
        {
            return s_oInstance;
        }

        public bool LOG_CRI(string strFormat, params object[] args)
        {
            return _Log("CRI", strFormat, args);
        }

        public bool LOG_WRN(string strFormat, params object[] args)
        {
            return _Log("WRN", strFormat, args);
        }

        public bool LOG_INF(string strFormat, params object[] args)
        {
            return _Log("INF", strFormat, args);
        }

        public bool LOG_DBG(string strFormat, params object[] args)
        {
            return _Log("DBG", strFormat, args);
        }

        private bool _Log(string strLevel, string strFormat, object[] args)
        {
            string strText = strFormat;
            // Formatting runs only when arguments are given, so a message without them keeps
            // literal braces: "{0}" alone prints as "{0}".
            if (args != null && args.Length > 0)
            {
                try
                {
                    strText = string.Format(strFormat, args);
                }
                catch (FormatException)
                {
                    // A bad format still logs: "a {x}" with argument 1 prints "a {x} 1".
                    strText = strFormat + " " + string.Join(", ", args);
                }
            }
            Console.WriteLine("[{0}] {1}", strLevel, strText);
            return true;
        }
    }
}
