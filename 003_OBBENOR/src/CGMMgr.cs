/*
 * Runs text commands by name through a registry of command objects. CGMMgr keeps a dictionary from
 * lowercased, trimmed names to CGMFunc instances; its Execute splits an incoming line into a name
 * and the rest, tokenizes the rest with StringUtility.ParseParam and hands the tokens to the
 * matching CGMFunc. CGMFunc.Execute stores the tokens and resets a read cursor, then the
 * subclass's _ParseParam pulls values in order through the typed PARSE_PARAM overloads before
 * _Execute runs. Each subclass describes its expected arguments by calling DEFINE_PARAM from
 * _DefineParam, building the usage text that GetCommandFormat returns.
 */
using System;
using System.Collections.Generic;

namespace OBBENOR
{
    /// <summary>
    /// GM功能的类
    /// </summary>
    public abstract class CGMFunc
    {
        /// <summary>
        /// Registry key; CGMMgr trims and lowercases it, so names differing only in case or
        /// surrounding spaces collide.
        /// </summary>
        public abstract string GetGMFuncName();

        /// <summary>
        /// _DefineParam is a virtual call from the base constructor, so it runs before the
        /// subclass's own constructor body; it can rely on the subclass's field initializers but
        /// not on values its constructor sets later.
        /// </summary>
        public CGMFunc()
        {
            _DefineParam();
        }
       
        public bool Execute(object pUserData, string strParam, string[] oVecParam, out string strReturnMessage)
        {
            strReturnMessage = "";
            // 解析参数
            m_dwCurParamPos = 0;
            m_oVecParam = oVecParam;
            // A false from _ParseParam aborts with an empty return message and _Execute is never
            // called.
            if (!_ParseParam())
            {
                return false;
            }
            // 调用执行方法
            return _Execute(pUserData, strParam, m_oVecParam, out strReturnMessage);
        }
        /// <summary>
        /// 获得命令使用方法
        /// </summary>
        /// <returns></returns>
        public string GetCommandFormat()
        {
            return m_strCommandFormat;
        }

        /// <summary>
        /// Appends one entry per call, in call order; e.g. DEFINE_PARAM("int", "count") then
        /// DEFINE_PARAM("string", "name") gives count:"int", name:"string".
        /// </summary>
        public void DEFINE_PARAM(string strType, string strVariableName)
        {
            if (m_strCommandFormat.Length > 0)
            {
                m_strCommandFormat += ", ";
            }
            m_strCommandFormat += (strVariableName + ":\"" + strType + "\"");
        }
 
        protected abstract bool _ParseParam();
        protected abstract void _DefineParam();

        protected abstract bool _Execute(Object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage);

        /// <summary>
        /// Tokens of the command currently being executed; assigned only by Execute.
        /// </summary>
        private string[] m_oVecParam;
        /// <summary>
        /// Index of the next token PARSE_PARAM will read.
        /// </summary>
        private uint m_dwCurParamPos;
        /// <summary>
        /// Field initializers run before the base constructor body, so DEFINE_PARAM called from
        /// _DefineParam starts from this empty string.
        /// </summary>
        private string m_strCommandFormat = "";

        /// <summary>
        /// Each overload consumes the next token; it fails without advancing when tokens are
        /// exhausted, e.g. with 2 tokens a third call returns false.
        /// </summary>
        protected bool PARSE_PARAM(out string Variable)
        {
            Variable = "";
            
            if (m_oVecParam.Length < (m_dwCurParamPos + 1))
            {
                return false;
            }
            Variable = m_oVecParam[m_dwCurParamPos ++];

            return true;
        }
        protected bool PARSE_PARAM(out byte Variable)
        {
            Variable = 0;
            if (m_oVecParam.Length < (m_dwCurParamPos + 1))
            {
                return false;
            }
            try
            {
                // The cursor advances before Parse runs, so a token that fails to parse or
                // overflows the type is still consumed; e.g. "300" fails as a byte and the next
                // call reads the token after it.
                Variable = byte.Parse(m_oVecParam[m_dwCurParamPos ++]);
            }
            catch (System.Exception e)
            {
                return false;
            }
            return true;
        }
        protected bool PARSE_PARAM(out sbyte Variable)
        {
            Variable = 0;
            if (m_oVecParam.Length < (m_dwCurParamPos + 1))
            {
                return false;
            }
            try
            {
                Variable = sbyte.Parse(m_oVecParam[m_dwCurParamPos ++]);
            }
            catch (System.Exception e)
            {
                return false;
            }
            return true;
        }
        protected bool PARSE_PARAM(out bool Variable)
        {
            Variable = false;
            if (m_oVecParam.Length < (m_dwCurParamPos + 1))
            {
                return false;
            }
            try
            {
                // Booleans are given as integers: 0 is false and any other integer is true; text
                // such as "true" fails to parse and returns false.
                Variable = (0 == int.Parse(m_oVecParam[m_dwCurParamPos ++]))?false:true;
            }
            catch (System.Exception e)
            {
                return false;
            }
            return true;
        }
        protected bool PARSE_PARAM(out ushort Variable)
        {
            Variable = 0;
            if (m_oVecParam.Length < (m_dwCurParamPos + 1))
            {
                return false;
            }
            try
            {
                Variable = ushort.Parse(m_oVecParam[m_dwCurParamPos ++]);
            }
            catch (System.Exception e)
            {
                return false;
            }
            return true;
        }
        protected bool PARSE_PARAM(out short Variable)
        {
            Variable = 0;
            if (m_oVecParam.Length < (m_dwCurParamPos + 1))
            {
                return false;
            }
            try
            {
                Variable = short.Parse(m_oVecParam[m_dwCurParamPos ++]);
            }
            catch (System.Exception e)
            {
                return false;
            }
            return true;
        }
        protected bool PARSE_PARAM(out int Variable)
        {
            Variable = 0;
            if (m_oVecParam.Length < (m_dwCurParamPos + 1))
            {
                return false;
            }
            try
            {
                Variable = int.Parse(m_oVecParam[m_dwCurParamPos ++]);
            }
            catch (System.Exception e)
            {
                return false;
            }
            return true;
        }
        protected bool PARSE_PARAM(out uint Variable)
        {
            Variable = 0;
            if (m_oVecParam.Length < (m_dwCurParamPos + 1))
            {
                return false;
            }
            try
            {
                Variable = uint.Parse(m_oVecParam[m_dwCurParamPos ++]);
            }
            catch (System.Exception e)
            {
                return false;
            }
            return true;
        }
        protected bool PARSE_PARAM(out long Variable)
        {
            Variable = 0;
            if (m_oVecParam.Length < (m_dwCurParamPos + 1))
            {
                return false;
            }
            try
            {
                Variable = long.Parse(m_oVecParam[m_dwCurParamPos ++]);
            }
            catch (System.Exception e)
            {
                return false;
            }
            return true;
        }
        protected bool PARSE_PARAM(out ulong Variable)
        {
            Variable = 0;
            if (m_oVecParam.Length < (m_dwCurParamPos + 1))
            {
                return false;
            }
            try
            {
                Variable = ulong.Parse(m_oVecParam[m_dwCurParamPos ++]);
            }
            catch (System.Exception e)
            {
                return false;
            }
            return true;
        }
        protected bool PARSE_PARAM(out float Variable)
        {
            Variable = 0;
            if (m_oVecParam.Length < (m_dwCurParamPos + 1))
            {
                return false;
            }
            try
            {
                // float and double use the current culture, so the accepted decimal separator
                // depends on the process locale.
                Variable = float.Parse(m_oVecParam[m_dwCurParamPos ++]);
            }
            catch (System.Exception e)
            {
                return false;
            }
            return true;
        }
        protected bool PARSE_PARAM(out double Variable)
        {
            Variable = 0;
            if (m_oVecParam.Length < (m_dwCurParamPos + 1))
            {
                return false;
            }
            try
            {
                Variable = double.Parse(m_oVecParam[m_dwCurParamPos ++]);
            }
            catch (System.Exception e)
            {
                return false;
            }
            return true;
        }
    
    }
    
    /// <summary>
    /// GM处理系统
    /// </summary>
    public class CGMMgr
    {
        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public bool Init()
        {
            // Clears the registry, so calling Init again drops every command registered so far.
            UnInit();
            return true;
        }
        /// <summary>
        /// 反初始化
        /// </summary>
        public void UnInit()
        {
            m_oMapGMFunc.Clear();
        }
        /// <summary>
        /// 注册GM功能
        /// 每一个GM功能有一个名字
        /// </summary>
        /// <param name="pGMFunc"></param>
        /// <returns></returns>
        public bool Register(CGMFunc pGMFunc)
        {
            if (pGMFunc == null)
            {
                return false;
            }
            // Normalize once so lookups in Execute and GetGMFunc, which normalize the same way,
            // are case-insensitive.
            string strFunctionName = pGMFunc.GetGMFuncName().Trim().ToLower();
            // 首先检查是否存在相同名字的GM功能
            if (_GetGMFunc(strFunctionName) != null)
            {
                // Duplicates are rejected and the first registration stays in place.
                return false;
            }
            m_oMapGMFunc[strFunctionName] = pGMFunc;
            return true;
        }

        /// <summary>
        /// 执行一个GM指令
        /// 这个参数以空格,逗号,分号,分割
        /// </summary>
        /// <param name="pUserData"></param>
        /// <param name="strMessage"></param>
        /// <param name="strReturnMessage"></param>
        /// <returns></returns>
        public bool Execute(Object pUserData, string strMessage, out string strReturnMessage)
        {
            strReturnMessage = "";
            // Example: "  Give 1001 5 " trims to "Give 1001 5"; the name becomes "Give" and
            // strParam " 1001 5", keeping its leading space.
            strMessage = strMessage.Trim();
            // 首先解析出空格符之前的命令
            // 查找第一个单字为空格符
            int iFindWordPos = strMessage.IndexOf(' ');
            if (iFindWordPos < 0)
            {
                // No space means the whole line is the name and strParam is empty.
                iFindWordPos = strMessage.Length;
            }
            string strFunctionName = strMessage.Substring(0, iFindWordPos);
            string strParam = strMessage.Substring(iFindWordPos);

            string[] decollator;
            // 处理命令
            StringUtility.ParseParam(strParam, out decollator);

            CGMFunc pGMFunc = _GetGMFunc(strFunctionName);
            if (pGMFunc == null)
            {
                return false;
            }
            // Both the raw parameter text and its tokens are passed on; an unknown name has
            // already returned false above with an empty message.
            return pGMFunc.Execute(pUserData, strParam, decollator, out strReturnMessage);
        }

        /// <summary>
        /// Keys are stored lowercased and the pattern is not, so a pattern segment with uppercase
        /// letters finds nothing; an empty pattern or "*" matches every non-empty name.
        /// </summary>
        public System.Collections.Generic.List<CGMFunc> Find(string strFind)
        {
            System.Collections.Generic.List<CGMFunc> oReturn = new List<CGMFunc>();
            // Segments between '*' wildcards; the first segment must occur at the start of a key,
            // and a key is added only when every segment was found in it.
            string[] findList = strFind.Split('*');
            foreach (System.Collections.Generic.KeyValuePair<string, CGMFunc> pair in m_oMapGMFunc)
            {
                string strToFind = pair.Key;
                int curPos = 0;
                int i = 0;
                for (i = 0; i < findList.Length && curPos < strToFind.Length; i ++)
                {
                    string strOne = findList[i];
                    int nPos = strToFind.IndexOf(strOne, curPos);
                    if (nPos < 0)
                    {
                        break;
                    }
                    if (i == 0 && nPos != 0)
                    {
                        // 第一个不匹配
                        break;
                    }
                    nPos += strOne.Length;
                }
                if (i >= findList.Length)
                {
                    // 匹配
                    oReturn.Add(pair.Value);
                }
            }
            return oReturn;
        }

        private CGMFunc _GetGMFunc(string strFuncName)
        {
            // Normalizes again so public callers of GetGMFunc can pass any case or padding.
            string strFunction = strFuncName.Trim().ToLower();
            CGMFunc pGMFunc = null;
            if (!m_oMapGMFunc.TryGetValue(strFunction, out pGMFunc))
            {
                return null;
            }
            return pGMFunc;
        }

        public CGMFunc GetGMFunc(string strFuncName)
        {
            return _GetGMFunc(strFuncName);
        }
        
        /// <summary>
        /// GM命令的映射表
        /// </summary>
        private Dictionary<string, CGMFunc> m_oMapGMFunc = new Dictionary<string,CGMFunc>();        
    }
}
