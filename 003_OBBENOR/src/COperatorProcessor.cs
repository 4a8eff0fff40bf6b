/*
 * Maps operator names to EOperatorID values and evaluates one operator on two doubles. Init fills
 * the name-to-ID table, then builds the reverse table from it. Init fails if the counts differ,
 * which happens when two names share an ID. Names are stored with a leading "=", matching the
 * prefix CConditionExpression adds. Lookups trim and lowercase the input. ExecuteOperator returns
 * false only for a zero modulus divisor or an unhandled ID. UnInit clears both tables.
 */
using System;
using System.Collections.Generic;

// 类
namespace OBBENOR
{
	// 操作数处理器
	public class COperatorProcessor
	{
		// 初始化
		public bool Init()
		{
			// 初始化操作数
			this.m_oMapOperatorName2ID["=+"] = EOperatorID.EO_ADD;
			this.m_oMapOperatorName2ID["=-"] = EOperatorID.EO_SUB;
			this.m_oMapOperatorName2ID["=*"] = EOperatorID.EO_MULTIPLY;
			this.m_oMapOperatorName2ID["=/"] = EOperatorID.EO_DIV;
			this.m_oMapOperatorName2ID["=%"] = EOperatorID.EO_MOD;
			this.m_oMapOperatorName2ID["=and"] = EOperatorID.EO_AND;
			this.m_oMapOperatorName2ID["=or"] = EOperatorID.EO_OR;
			this.m_oMapOperatorName2ID["=not"] = EOperatorID.EO_NOT;

			this.m_oMapOperatorName2ID["=>"] = EOperatorID.EO_GREATER;
			this.m_oMapOperatorName2ID["=>="] = EOperatorID.EO_GREATER_OR_EQUAL;
			this.m_oMapOperatorName2ID["=<"] = EOperatorID.EO_LESS;
			this.m_oMapOperatorName2ID["=<="] = EOperatorID.EO_LESS_OR_EQUAL;
			this.m_oMapOperatorName2ID["==="] = EOperatorID.EO_EQUAL;
			this.m_oMapOperatorName2ID["=!="] = EOperatorID.EO_NOT_EQUAL;
			// The bare "=" is assignment.
			this.m_oMapOperatorName2ID["="] = EOperatorID.EO_ASSIGN;

			foreach (KeyValuePair<string, EOperatorID> oKeyValuePair in this.m_oMapOperatorName2ID)
			{
				this.m_oMapOperatorID2Name[oKeyValuePair.Value] = oKeyValuePair.Key;
			}

			if (this.m_oMapOperatorID2Name.Count != this.m_oMapOperatorName2ID.Count)
			{
				return false;
			}
			return true;
		}

		// 反初始化
		public void UnInit()
		{
			this.m_oMapOperatorID2Name.Clear();
			this.m_oMapOperatorName2ID.Clear();
		}

		// 通过名字找ID
		public EOperatorID GetOperatorID(string strOperatorName)
		{
			// Only surrounding whitespace is trimmed, so " =AND " matches "=and".
			string szOperatorName = strOperatorName.Trim();
			szOperatorName = szOperatorName.ToLower();

			EOperatorID EOperatorID;
			if (!this.m_oMapOperatorName2ID.TryGetValue(szOperatorName, out EOperatorID))
			{
				return EOperatorID.EO_INVALID;
			}
			return EOperatorID;
		}

		// 通过ID找名字
		public string GetOperatorName(EOperatorID nOperatorID)
		{
			string szOperatorName;
			if (!this.m_oMapOperatorID2Name.TryGetValue(nOperatorID, out szOperatorName))
			{
				// An unknown ID gives an empty name.
				return "";
			}

			return szOperatorName;
		}

		// 执行操作符
		public bool ExecuteOperator(EOperatorID nOperatorID, double dParam1, double dParam2, out double rdResult)
		{
			rdResult = 0.0;
			switch (nOperatorID)
			{
			case EOperatorID.EO_ADD:
				rdResult = dParam1 + dParam2;
				break;
			case EOperatorID.EO_SUB:
				rdResult = dParam1 - dParam2;
				break;
			case EOperatorID.EO_MULTIPLY:
				rdResult = dParam1 * dParam2;
				break;
			case EOperatorID.EO_DIV:
				// Division follows double rules, so 1 / 0 gives infinity rather than a false
				// return.
				rdResult = dParam1 / dParam2;
				break;
			case EOperatorID.EO_MOD:
				// Operands are truncated to whole numbers first: 7.9 % 3.2 is 7 % 3 = 1; a zero
				// divisor returns false.
				if ((long)dParam2 == 0)
				{
					return false;
				}
				rdResult = ((long)dParam1) % ((long)dParam2);
				break;
			case EOperatorID.EO_AND:
				// Logical operators truncate to long first, so 0.5 counts as false: 0.5 and 1
				// gives 0.
				rdResult = ((((long)dParam1 != 0) && ((long)dParam2 != 0)) ? ((byte)1) : ((byte)0));
				break;
			case EOperatorID.EO_OR:
				rdResult = ((((long)dParam1 == 0) && ((long)dParam2 == 0)) ? ((byte)0) : ((byte)1));
				break;
			case EOperatorID.EO_NOT:
				rdResult = (((long)dParam1 == 0) ? ((byte)1) : ((byte)0));
				break;
			case EOperatorID.EO_GREATER:
				// The comparisons use a 0.001 tolerance. With 1.0005 and 1, greater gives 0
				// (1.0005 is not above 1.001), while equal gives 1.
				rdResult = dParam1 > dParam2 + 0.001 ? 1.0 : 0.0;
				break;
			case EOperatorID.EO_GREATER_OR_EQUAL:
				rdResult = dParam1 >= dParam2 - 0.001 ? 1.0 : 0.0;
				break;
			case EOperatorID.EO_LESS:
				rdResult = dParam1 < dParam2 - 0.001 ? 1.0 : 0.0;
				break;
			case EOperatorID.EO_LESS_OR_EQUAL:
				rdResult = dParam1 <= dParam2 + 0.001 ? 1.0 : 0.0;
				break;
			case EOperatorID.EO_EQUAL:
				rdResult = dParam1 >= dParam2 - 0.001 && dParam1 <= dParam2 + 0.001 ? 1.0 : 0.0;
				break;
			case EOperatorID.EO_NOT_EQUAL:
				rdResult = dParam1 > dParam2 + 0.001 || dParam1 < dParam2 - 0.001 ? 1.0 : 0.0;
				break;
			case EOperatorID.EO_ASSIGN:
				// Assignment copies the first operand and ignores the second.
				rdResult = dParam1;
				break;
			default:
				return false;
			}

			return true;
		}

		// ID到名字的映射表
		private SortedDictionary<EOperatorID, string> m_oMapOperatorID2Name = new SortedDictionary<EOperatorID, string>();

		// 名字到ID的映射表
		private SortedDictionary<string, EOperatorID> m_oMapOperatorName2ID = new SortedDictionary<string, EOperatorID>();
	}
}
