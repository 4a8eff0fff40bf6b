using System;

namespace OBBENOR
{
    /// <summary>
    /// 日志的头
    /// </summary>
    public class ILogPrefix
    {
        /// <summary>
        /// 时间:行数  函数名
        /// </summary>
        /// <param name="strFileName"></param>
        /// <param name="nLine"></param>
        /// <param name="strFuncName"></param>
        /// <param name="strLogLevel"></param>
        /// <returns></returns>
        public string GetLogPrefix(string strFileName, int nLine, string strFuncName, string strLogLevel)
        {
            // Uses local time down to ten-thousandths of a second, with a colon before the
            // fraction. Level "INFO", file "Net.cs", line 42 and function "Send" give the
            // timestamp followed by " INFO Net.cs(42) : Send - ".
            string strPrefix = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:ffff ") + strLogLevel + " " + strFileName + "(" + nLine + ") : " + strFuncName + " - ";
            return strPrefix;
        }
    }
}
