/*
 * Turns a condition expression into two display strings, Key and Value, held on one shared
 * instance. SetExpression splits "Name(args)" at the first '(' and first ')'. Known names go to a
 * handler that splits the args on ';', resolves NPC ids to names through the player's role table,
 * and fills localized templates from MultiLang. Any other name is treated as taking one integer
 * argument. Because the state is shared, callers read Key and Value right after SetExpression,
 * before another call overwrites them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRAVANIA.Data;
using UnityEngine;

namespace BRAVANIA.Utility
{
    public class MCCondition
    {
        /// <summary>
        /// Both fields persist between calls. A null expression, or a handler that returns early,
        /// leaves the previous expression's text in place.
        /// </summary>
        private string m_strKey = null;
        private string m_strValue = null;
        public static readonly MCCondition Instance = new MCCondition();
        private MCCondition()
        {
        }

        public void SetExpression(string strInExpression)
        {
            if (strInExpression == null)
            {
                return;
            }
            // The argument text is the span between the first '(' and the first ')'. Input must
            // have ')' after '(', otherwise Substring gets a negative length and throws
            // ArgumentOutOfRangeException.
            int parenL = strInExpression.IndexOf('(');
            int parenR = strInExpression.IndexOf(')');
            if (parenL == -1 || parenR == -1)
            {
                // Without parentheses the expression is itself the key; for example "Foo" gives
                // Key = text of "Foo" and Value = text of "Foo_Desc".
                m_strKey = MultiLang.GetText(strInExpression);
                string strKey = string.Format("{0}_Desc", strInExpression);
                m_strValue = MultiLang.GetText(strKey);
            }
            else
            {
                // For example, "CheckNpcHP(101;50)" gives the name "CheckNpcHP" and the argument
                // text "101;50". Equals is an ordinal, case-sensitive match.
                string strResKey = strInExpression.Substring(0, parenL);
                if (strResKey.Equals ("KilledEnemyCountCondition")) 
                {
                    ProcessKilledEnemyExpression (strResKey, strInExpression.Substring (parenL + 1, parenR - parenL - 1));
                }
                else if (strResKey.Equals ("KilledAnyEnemyCountCondition")) 
                {
                    ProcessKilledAnyEnemyCountCondition (strResKey, strInExpression.Substring (parenL + 1, parenR - parenL - 1));
                }
                else if (strResKey.Equals ("HitByNpcCount")) 
                {
                    ProcessHitByNPCCountExpression (strResKey, strInExpression.Substring (parenL + 1, parenR - parenL - 1));
                } 
                else if (strResKey.Equals ("KillNoSpecifiedNpc")) 
                {
                    ProcessKIllNoSpecifiedNpcExpression (strResKey, strInExpression.Substring (parenL + 1, parenR - parenL - 1));
                }
                else if(strResKey.Equals ("CheckNpcHP"))
                {
                    ProcessCheckNpcHPExpression(strResKey, strInExpression.Substring (parenL + 1, parenR - parenL - 1));
                }
                else if(strResKey.Equals ("KilledByPlayerCount"))
                {
                    ProcessKilledByPlayerCountExpression(strResKey, strInExpression.Substring (parenL + 1, parenR - parenL - 1));
                }
                else 
                {
                    // Fallback for other names: "TimeLimit(30)" looks up "TimeLimit(%d)" and then
                    // "TimeLimit(%d)_Desc". In the description, printf-style %d becomes the {0}
                    // placeholder and %% becomes a literal %, before GetTextF is called with 30.
                    // int.Parse throws unless the argument text is a single integer.
                    string strVal = strInExpression.Substring(parenL + 1, parenR - parenL - 1);
                    string strKey = string.Format("{0}(%d)", strResKey);
                    m_strKey = MultiLang.GetText(strKey);
                    strKey = string.Format("{0}_Desc", strKey);
                    strKey = MultiLang.GetText(strKey);
                    strKey = strKey.Replace("%d", "{0}");
                    strKey = strKey.Replace("%%", "%");
                    m_strValue = MultiLang.GetTextF(strKey, int.Parse(strVal));
                }
            }
        }

        /// <summary>
        /// Only the first ';' part is used, as a role id. Key is the localized template with %s
        /// filled by the role name, and Value is cleared. Empty argument text splits to one empty
        /// part, on which uint.Parse throws.
        /// </summary>
        private void ProcessKIllNoSpecifiedNpcExpression(string strKey, string strValList)
        {
            var valList = strValList.Split(';').ToList();
            string strRoleID = valList[0];
            GameCore.RoleTable roleTable = Player.Instance.GetRoleTableMgr();
            GameCore.RoleItem role = roleTable.GetRole(uint.Parse(strRoleID));

            string strConditionKey = MultiLang.GetText(strKey);
            strConditionKey = strConditionKey.Replace("%s", "{0}");
            m_strKey = String.Format(strConditionKey, role.Name);
            m_strValue = string.Empty;
        }

        /// <summary>
        /// Expects "roleId;hits;total"; with fewer than three parts it returns and keeps the old
        /// values.
        /// </summary>
        private void ProcessHitByNPCCountExpression(string strKey, string strInValList)
        {
            string[] valList = strInValList.Split(';');
            List<string> result = valList.ToList();
            if (result.Count < 3)
            {
                return;
            }
            string strResID = result[0];
            string strHits = result[1];
            string strTotalCount = result[2];
            GameCore.RoleTable roleTable = Player.Instance.GetRoleTableMgr();
            GameCore.RoleItem role = roleTable.GetRole(uint.Parse(strResID));
            string str = MultiLang.GetTextF("{0}", strKey);
            str = MultiLang.GetText(str);
            m_strKey = string.Format(str, role.Name);
            // The tests compare strings. "5;0;0" selects the "HitByNpcCount2" text with an empty
            // Value. "5;3;3" or "5;0;4" uses "_Desc_Param1" with the total only. "5;1;3" uses
            // "_Desc", with its double quotes stripped, filled with hits and total. "03" and "3"
            // count as unequal here.
            if (strHits == strTotalCount && uint.Parse(strHits) == 0)
            {
                m_strKey = String.Format(MultiLang.GetText(strKey + "2"), role.Name);
                m_strValue = string.Empty;
            }
            else if (strHits == strTotalCount || uint.Parse(strHits) == 0)
            {
                str = MultiLang.GetTextF("{0}_Desc_Param1", strKey);
                str = MultiLang.GetText(str);
                m_strValue = string.Format(str, strTotalCount);
            }
            else
            {
                str = MultiLang.GetTextF("{0}_Desc", strKey);
                str = MultiLang.GetText(str);
                str = str.Replace("\"", string.Empty);
                m_strValue = string.Format(str, strHits, strTotalCount);
            }
        }

        /// <summary>
        /// Expects "roleId;count", with an optional third part. With exactly three parts, the third
        /// is a literal template whose %s takes the role name, bypassing the string table. Two
        /// parts, or four or more, use the "KilledEnemyCountCondition(%s)" text instead. Value
        /// comes from "_Desc", with %d replaced by the parsed count.
        /// </summary>
        private void ProcessKilledEnemyExpression(string strKey, string strValList)
        {
            var valList = strValList.Split(';').ToList();
            if (valList.Count < 2)
            {
                return;
            }
            string strResID = valList[0];
            string strKilledCount = valList[1];
            GameCore.RoleTable roleTable = Player.Instance.GetRoleTableMgr();
            GameCore.RoleItem role = roleTable.GetRole(uint.Parse(strResID));

            string str = string.Empty;
            if (valList.Count == 3)
            {
                str = valList[2];
                str = str.Replace("%s", "{0}");
                m_strKey = string.Format(str, role.Name);
            }
            else
            {
                str = MultiLang.GetTextF("{0}(%s)", strKey);
                str = MultiLang.GetText(str);
                str = str.Replace("%s", "{0}");
                m_strKey = String.Format(str, role.Name);
            }
            str = MultiLang.GetTextF("{0}_Desc", strKey);
            str = MultiLang.GetText(str);
            str = str.Replace("%d", "{0}");
            m_strValue = String.Format(str, uint.Parse(strKilledCount));
        }

        /// <summary>
        /// Expects "count" or "count;text". With two parts the text is used verbatim as Key;
        /// otherwise the template's %d is replaced by the count string, unparsed. Value is always
        /// cleared.
        /// </summary>
        private void ProcessKilledAnyEnemyCountCondition(string strKey, string strValList)
        {
            var valList = strValList.Split(';').ToList();
            if (valList.Count < 1)
            {
                return;
            }
            string strKilledCount = valList[0];
            string str = string.Empty;
            if (valList.Count == 2)
            {
                m_strKey = valList[1];
            }
            else
            {
                str = MultiLang.GetText(strKey);
                str = str.Replace("%d", "{0}");
                m_strKey = String.Format(str, strKilledCount);
            }
            m_strValue = string.Empty;
        }

        /// <summary>
        /// Requires exactly two parts, "npcId;value". Both templates already use {0}, so no %s
        /// conversion is applied. Any other part count sets the literal pair "CheckNpcHP"/"Error"
        /// instead of throwing.
        /// </summary>
        private void ProcessCheckNpcHPExpression(string strKey, string strValList)
        {
            var valList = strValList.Split(';').ToList();
            if (valList.Count == 2)
            {
                uint npcId = uint.Parse(valList[0]);
                GameCore.RoleTable roleTable = Player.Instance.GetRoleTableMgr();
                GameCore.RoleItem role = roleTable.GetRole(npcId);
                string roleName = role.Name;

                m_strKey  = MultiLang.GetText(strKey);
                m_strKey  = string.Format(m_strKey, roleName);
                m_strValue = MultiLang.GetText(strKey + "_Desc");
                m_strValue = string.Format(m_strValue, uint.Parse(valList[1]));
            }
            else
            {
                m_strKey = "CheckNpcHP";
                m_strValue = "Error";
            }
        }

        /// <summary>
        /// Expects "npcId;count", optionally followed by an operator code and a literal %s
        /// template. A count of 0 uses the "KilledByPlayerCountZero" text with an empty Value.
        /// Convert.ToInt32 throws on non-numeric count or operator parts.
        /// </summary>
        private void ProcessKilledByPlayerCountExpression(string strKey, string strValList)
        {
            var valList = strValList.Split(';').ToList();
            if (valList.Count >= 2)
            {
                uint npcId = uint.Parse(valList[0]);
                GameCore.RoleTable roleTable = Player.Instance.GetRoleTableMgr();
                GameCore.RoleItem role = roleTable.GetRole(npcId);
                string roleName = role.Name;

                if (Convert.ToInt32(valList[1]) == 0) 
                {
                    m_strKey  = MultiLang.GetText(strKey + "Zero");
                    m_strKey  = string.Format(m_strKey, roleName);
                    m_strValue = string.Empty;
                } 
                else 
                {
                    // The fourth part overrides the string-table template only when exactly four
                    // parts are given.
                    if (valList.Count == 4) 
                    {
                        m_strKey = valList [3].Replace ("%s", "{0}");
                        m_strKey = string.Format (m_strKey, role.Name);
                    }
                    else 
                    {
                        m_strKey  = MultiLang.GetText(strKey);
                        m_strKey  = string.Format(m_strKey, roleName);
                    }

                    // Operator codes 0–4 map to ＜ ≤ ＝ ≥ ＞. A missing or out-of-range code gives ＜.
                    // For example "7;3;3" sets ≥, and Value is formatted with {0} = "≥" and {1} =
                    // "3".
                    string strSymbol = "＜"; //OperatorMin
                    if (valList.Count > 2) 
                    {
                        switch (Convert.ToInt32(valList [2])) {
                        case 0:
                            strSymbol = "＜"; //OperatorMin
                            break;
                        case 1:
                            strSymbol = "≤"; //OperatorMinAndEqual
                            break;
                        case 2:
                            strSymbol = "＝"; //OperatorEqual
                            break;
                        case 3:
                            strSymbol = "≥"; //OperatorMaxAndEqual
                            break;
                        case 4:
                            strSymbol = "＞"; //OperatorMax
                            break;
                        default:
                            strSymbol = "＜"; //OperatorMin
                            break;
                        }
                    }
                    m_strValue = MultiLang.GetText(strKey + "_Desc");
                    m_strValue = string.Format(m_strValue, strSymbol, valList[1]);
                }
            }
            else 
            {
                m_strKey = "KilledByPlayerCount";
                m_strValue = "Error";
            }
        }

        /// <summary>
        /// Null until the first SetExpression that reaches an assignment; read Key and Value
        /// together after each call.
        /// </summary>
        public string Key
        {
            get
            {
                return m_strKey;
            }
        }

        public string Value
        {
            get
            {
                return m_strValue;
            }
        }
    }
}
