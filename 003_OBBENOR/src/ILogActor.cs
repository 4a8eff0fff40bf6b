/*
 * Defines log sinks: a base class whose default Log reports false, a console sink, and a file sink
 * that appends UTF-8 lines.
 */
using System;
using System.Text;

namespace OBBENOR
{
    /// <summary>
    /// 日志行为器
    /// </summary>
    public class ILogActor
    {
        public virtual bool Log(string strLogText)
        {
            // Returning false signals that the base actor wrote nothing.
            return false;
        }
        public virtual string GetName()
        {
            string strName = "defaultname";
            return strName;
        }

        public virtual void UnInit()
        {
        }
    }

    /// <summary>
    /// 屏幕日志行为器
    /// </summary>
    public class CScreenLogActor : ILogActor
    {
        public override string GetName()
        {
            string strName = "ScreenActor";
            return strName;
        }
        public override bool Log(string strLogText)
        {
            Console.WriteLine(strLogText);
            return true;
        }

        public override void UnInit()
        {
        }
    }
    /// <summary>
    /// 文件日志行为器
    /// </summary>
    public class CFileLogActor : ILogActor
    {
        private System.IO.StreamWriter m_write = null;

        public CFileLogActor(string fileName)
        {
            // Opens in append mode, keeping existing content; AutoFlush sends each line to the
            // file without waiting for Close.
            m_write = new System.IO.StreamWriter(fileName, true, Encoding.UTF8);
            m_write.AutoFlush = true;
        }

        public override string GetName()
        {
            return "FileActor";
        }

        public override bool Log(string strLogText)
        {
            m_write .WriteLine(strLogText);
            return true;
        }

        /// <summary>
        /// Releases the file handle; Log after this throws because the writer is closed.
        /// </summary>
        public override void UnInit()
        {
            m_write.Close();
            m_write.Dispose();
        }
    }
}
