using System;
using System.Text;

namespace core.script
{
    /// <summary>
    /// 脚本异常。脚本运行过程中的异常都通过该异常处理.
    /// </summary>
    public class ScriptError : Exception
    {
        /// <summary>
        /// 发生异常的代码行
        /// </summary>
        public int Line { get; private set; }
        /// <summary>
        /// 发生异常的代码列
        /// </summary>
        public int Column { get; private set; }
        /// <summary>
        /// 发生异常的代码段
        /// </summary>
        public string Code { get; private set; }
        /// <summary>
        /// 发生异常的脚本函数
        /// </summary>
        public string Function { get; private set; }

        private string msg;

        /// <summary>
        /// 创建一个脚本异常对象
        /// </summary>
        /// <param name="line">代码行号</param>
        /// <param name="column">代码列号</param>
        /// <param name="function">函数名</param>
        /// <param name="code">代码字符串</param>
        /// <param name="message">异常描述</param>
        public ScriptError(int line, int column, string function, string code, string message)
        {
            Line = line;
            Column = column;
            Function = function;
            Code = code;
            msg = message;
        }

        /// <summary>
        /// Builds a three-line report: header, the failing code, then a caret under the failing
        /// column.
        /// </summary>
        public override string Message
        {
            get {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("Line: {0}, Function: {1}, {2}\n", Line, Function, msg);
                sb.AppendLine(Code);
                // Column is 1-based: column 5 pads four spaces so the caret sits under the fifth
                // character. An error from a token stream has no column; its caret starts the line.
                sb.AppendLine("".PadLeft(Math.Max(Column - 1, 0)) + "^");
                return sb.ToString();
            }
        }
    }
}
