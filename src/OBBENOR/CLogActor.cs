/*
 * Log outputs behind one base class: the base writes nothing, the screen actor prints each line to
 * the console, and the file actor appends UTF-8 lines to a file kept open until UnInit. ILogPrefix
 * builds the time, level, source position and function text put before a message.
 */
using System;
using System.Text;
using System.IO;

namespace OBBENOR
{
    public class ILogActor
    {
	    public ILogActor(){}

        // 返回日志路径名
        public virtual string GetName()
        {
            return "defaultname";
        }

        // 日志输出
        public virtual bool Log(string strLogText)
        {
            // The base writes nothing and reports failure.
            return false;
        }

        // 取消
        public virtual void UnInit() 
        {

        }
    };

    public class CScreenLogActor : ILogActor
    {
        public CScreenLogActor( ) 
        {
        }

        // 返回日志路径名
        public override string GetName()
        {
            return "ScreenActor";
        }

        // 日志输出
        public override bool Log(string strLogText) 
        {
            Console.WriteLine(strLogText);
	        return true;
        }

        public override void UnInit() 
        {
        }
    };

    // 文件输出
    public class CFileLogActor : ILogActor
    {
        /// <summary>
        /// Opens the file for appending when constructed and keeps it open; with AutoFlush each Log
        /// line reaches the file before Log returns.
        /// </summary>
        public CFileLogActor( string fileName )
	    {
            //创建文件和写文件
            m_write = new StreamWriter(fileName, true, Encoding.UTF8);
            //设置为true,自动刷新缓冲区
            m_write.AutoFlush = true;
	    }

        // 返回日志路径名
        public override string GetName()
        {
            return "FileActor";
        }

        // 日志输出
        public override bool Log(string strLogText)
        {
            m_write.WriteLine(strLogText);

	        return true;
        }

        public override void UnInit()
        {
            // After UnInit the writer is closed, so a later Log call throws.
            m_write.Close();
            m_write.Dispose();
        }

        StreamWriter m_write;
    };

    // 日志前缀处理
    public class ILogPrefix
    {
	    public ILogPrefix(){}

        public string GetLogPrefix(string strFileName, int nLine, string strFuncName, string strLogLevel )
        {
            string strPrefix = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff ") + strLogLevel + " " +
                            strFileName + "(" + nLine + ") : " + strFuncName + " - ";
            return strPrefix;
        }
    };

}
