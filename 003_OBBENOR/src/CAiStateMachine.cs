/*
 * Builds an in-memory AI state machine from an XML script. Load reads the file through the
 * injected reader and requires an aimachine root. It then registers every state by trimmed name
 * and declares machine-wide variables. A second pass parses each state's init, uninit, poll and
 * event blocks. Block bodies are read by recursive descent over XML children (exp, if/elif/else,
 * action, while), while attribute text is tokenized by hand-written scanners that advance a shared
 * position index and push every operand onto its statement. Line numbers, statement sequence
 * numbers and block IDs come from three counters that only ever increment, so their values follow
 * parse order.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace OBBENOR
{
	/// <summary>
	/// All parse helpers write into this instance's maps and counters. Calling Load a second time
	/// on the same instance finds the states from the first load already in the map and fails on
	/// the duplicate-state check.
	/// </summary>
	public class CAiStateMachine
	{
		/// <summary>
		/// The three counters start at 1. The if and poll parsers pass 0 as the line number for
		/// their leaf condition statements.
		/// </summary>
		public CAiStateMachine(string rstrName, CActionMgr pActionMgr, CConditionMgr pConditionMgr, IFileReader pFileReader, COperatorProcessor pOperatorProcessor)
		{
			this.m_pOperatorProcessor = pOperatorProcessor;
			this.m_pFileReader = pFileReader;
			this.m_pActionMgr = pActionMgr;
			this.m_pConditionMgr = pConditionMgr;
			this.m_strName = rstrName.Trim();
			this.m_pVariableDeclareTree = new CVariableDeclareTree();
			this.m_dwNextStatementSeq = 1U;
			this.m_dwNextSeqStatementBlockID = 1U;
			this.m_dwNextLineNum = 1U;
		}

		public bool Load(string strFileName)
		{
			string text = this.m_pFileReader.ReadFile(strFileName);
			SecurityParser securityParser = new SecurityParser();
			securityParser.LoadXml(text);
			SecurityElement securityElement = securityParser.ToXml();
			bool result;
			// A null root means the parser produced no document, and the load stops before any
			// state is created.
			if (securityElement == null)
			{
				CLogProcessor.Instance().LOG_CRI("Load file : {0} failed", new object[]
				{
					strFileName
				});
				result = false;
			}
			else if (securityElement.Tag != "aimachine")
			{
				CLogProcessor.Instance().LOG_CRI("No AiMachine Node!\n", new object[0]);
				result = false;
			}
			else
			{
				// The initial state name is only recorded here. It is checked against the
				// registered states at the very end, after every state body has parsed.
				string text2 = securityElement.Attribute("InitState");
				this.m_strInitStateName = text2.Trim();
				// The same list of state elements is walked twice. This first pass only registers
				// empty states, so every state name exists before any body is parsed. A repeated
				// trimmed name aborts the load.
				List<SecurityElement> allChildElement = SecurityParser.GetAllChildElement(securityElement, "state");
				foreach (SecurityElement securityElement2 in allChildElement)
				{
					string text3 = securityElement2.Attribute("name");
					string text4 = text3.Trim();
					CAiState state = this.GetState(text4);
					if (state != null)
					{
						CLogProcessor.Instance().LOG_CRI("state:{0} is the same!", new object[]
						{
							text3
						});
						return false;
					}
					state = new CAiState(this, text4);
					this._AddState(state);
				}
				// $$CondExpRes must exist before any condition is parsed, because _ReadCondition
				// fetches it by name and pushes it as the first variable of every condition
				// statement. State trees reach it through the father link set in _ReadState.
				CVariableDeclare variableDeclare = this.m_pVariableDeclareTree.AddVariableDeclare("$$CondExpRes", false, EVariableType.EVT_NUMBER, this.m_oVariableDeclareMgr);
				if (variableDeclare == null)
				{
					CLogProcessor.Instance().LOG_CRI("Variable Declare error!\n", new object[0]);
					result = false;
				}
				else if (!this._ReadAllVariableDeclare(securityElement, this.m_pVariableDeclareTree))
				{
					CLogProcessor.Instance().LOG_CRI("Variable Declare error!\n", new object[0]);
					result = false;
				}
				else
				{
					// Second pass: each state's body is parsed, and the first state that fails
					// stops the whole load.
					foreach (SecurityElement pStateXml in allChildElement)
					{
						if (!this._ReadState(pStateXml))
						{
							CLogProcessor.Instance().LOG_CRI("read state:{0}\n", new object[]
							{
								pStateXml.Attribute("name")
							});
							return false;
						}
					}
					// Only now, with all states parsed, is the InitState attribute required to
					// name a registered state.
					if (this.GetState(this.m_strInitStateName) == null)
					{
						CLogProcessor.Instance().LOG_CRI("no init state:{0}!\n", new object[]
						{
							this.m_strInitStateName
						});
						result = false;
					}
					else
					{
						result = true;
					}
				}
			}
			return result;
		}

		public string GetName()
		{
			return this.m_strName;
		}

		public string GetInitStateName()
		{
			return this.m_strInitStateName;
		}

		/// <summary>
		/// Returns true while the runtime data reports a wait, and false otherwise.
		/// </summary>
		public bool Run(CAiRunTimeData pAiRunTimeData)
		{
			bool result;
			if (pAiRunTimeData.GetIsWait())
			{
				result = true;
			}
			else
			{
				if (this.GetState(pAiRunTimeData.GetCurState().GetName()) != pAiRunTimeData.GetCurState())
				{
				}
				result = false;
			}
			return result;
		}

		public CVariableDeclareTree GetTopVariableDeclareTree()
		{
			return this.m_pVariableDeclareTree;
		}

		/// <summary>
		/// Every declaration made during Load goes through this one manager, whichever scope tree
		/// it lands in, constants included.
		/// </summary>
		public List<CVariableDeclare> GetAllVariableDeclare()
		{
			return this.m_oVariableDeclareMgr.GetAllVariableDeclare();
		}

		/// <summary>
		/// The key is trimmed, so padded names such as " Idle " find the same state. An unknown
		/// name yields null rather than an exception.
		/// </summary>
		public CAiState GetState(string rstrStateName)
		{
			string key = rstrStateName.Trim();
			CAiState result = null;
			bool flag = this.m_oMapState.TryGetValue(key, out result);
			if (!flag)
			{
				result = null;
			}
			return result;
		}

		public CAiState GetInitState()
		{
			return this.GetState(this.m_strInitStateName);
		}

		/// <summary>
		/// Statements are keyed by line number. A second statement with a line number already
		/// present is rejected with false and leaves the first in place.
		/// </summary>
		public bool AddStatement(CStatement pStatement)
		{
			bool result;
			if (this.m_oMapLineNum2Statement.ContainsKey(pStatement.GetLineNum()))
			{
				result = false;
			}
			else
			{
				this.m_oMapLineNum2Statement[pStatement.GetLineNum()] = pStatement;
				result = true;
			}
			return result;
		}

		public CStatement GetStatement(uint dwLineNum)
		{
			CStatement result = null;
			bool flag = this.m_oMapLineNum2Statement.TryGetValue(dwLineNum, out result);
			if (!flag)
			{
				result = null;
			}
			return result;
		}

		public CStringTable GetStringTable()
		{
			return this.m_oStringTable;
		}

		/// <summary>
		/// The key is the state's own name and is not trimmed again here. Load passes
		/// already-trimmed names, which keeps this key matching GetState's trimmed lookup.
		/// </summary>
		private bool _AddState(CAiState pState)
		{
			bool result;
			if (this.m_oMapState.ContainsKey(pState.GetName()))
			{
				result = false;
			}
			else
			{
				this.m_oMapState[pState.GetName()] = pState;
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Reads a while element: the cond attribute becomes the loop condition and the element's
		/// children become the loop body.
		/// </summary>
		private bool _ReadWhileStatement(SecurityElement pWhileStatementXml, CWhileStatement pWhileStatement, CVariableDeclareTree pVariableDeclareTree)
		{
			string text = pWhileStatementXml.Attribute("cond");
			string text2 = text.Trim();
			// The header takes its line number before the body is read, so it always numbers lower
			// than any statement inside the loop.
			pWhileStatement.SetLineNum(this.m_dwNextLineNum++);
			pWhileStatement.SetStatementString("while(" + text2 + ")");
			int num = 0;
			// Unlike if and poll conditions, the leaf condition statements of a while are tagged
			// with the while's own line number.
			CConditionExpression conditionExpression = this._ReadExpressCondition(pWhileStatement.GetLineNum(), text2, 0, ref num, pVariableDeclareTree);
			bool result;
			if (conditionExpression == null)
			{
				CLogProcessor.Instance().LOG_CRI("Condition:\"{0}\", format error!", new object[]
				{
					text2
				});
				result = false;
			}
			else
			{
				conditionExpression.SetLineNum(pWhileStatement.GetLineNum());
				conditionExpression.SetConditionExpressionString(text2);
				// The body block gets the enclosing scope tree and this while as its father
				// statement. break and continue checks in nested blocks climb that father link to
				// find the loop.
				CSeqStatementBlock cSeqStatementBlock = new CSeqStatementBlock(this, pVariableDeclareTree, pWhileStatement, this.m_dwNextSeqStatementBlockID++);
				if (!this._ReadSeqStatementBlock(pWhileStatementXml, cSeqStatementBlock))
				{
					CLogProcessor.Instance().LOG_CRI("while format error!", new object[0]);
					result = false;
				}
				else
				{
					// Condition and body are attached only after both have parsed, so a failed
					// while is left without either.
					pWhileStatement.SetConditionExpression(conditionExpression);
					pWhileStatement.SetSeqStatementBlock(cSeqStatementBlock);
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// The name attribute holds the whole call text, of the form [$target =] Name[(args)]. For
		/// example, "$r = MoveTo($x, 3)" pushes $r, then $x and 3 as the statement's variables, and
		/// attaches a copy of the MoveTo action.
		/// </summary>
		private bool _ReadActionStatement(SecurityElement pActionStatementXml, CActionStatement pActionStatement, CVariableDeclareTree pVariableDeclareTree)
		{
			string text = pActionStatementXml.Attribute("name");
			pActionStatement.SetStatementString(text);
			pActionStatement.SetLineNum(this.m_dwNextLineNum++);
			string text2 = text;
			uint num = 0U;
			this._ReadAllBlank(text2, ref num);
			// A leading '$' means the action's result is assigned. The target must be a '$'
			// variable, is declared as a non-constant number if new, and becomes the first pushed
			// variable, followed by a required '='.
			if ('$' == text2[(int)num])
			{
				if (!this._ReadVariable(text2, ref num, pActionStatement, pVariableDeclareTree, true))
				{
					CLogProcessor.Instance().LOG_CRI("Action: {0} format error!", new object[]
					{
						text
					});
					return false;
				}
				pActionStatement.SetNeedReturnResult(true);
				this._ReadAllBlank(text2, ref num);
				if ('=' != text2[(int)num])
				{
					CLogProcessor.Instance().LOG_CRI("Action: {0} format error!", new object[]
					{
						text
					});
					return false;
				}
				num += 1U;
			}
			this._ReadAllBlank(text2, ref num);
			string text3 = "";
			bool flag = false;
			// The action name is read with the plain-name rules, so letters, digits, '-', '_' and
			// '.' are allowed.
			if (!this._ReadVariableName(text2, ref num, ref text3, ref flag))
			{
				CLogProcessor.Instance().LOG_CRI("Action: {0} format error!", new object[]
				{
					text
				});
				return false;
			}
			CActionBase action = this.m_pActionMgr.GetAction(text3);
			if (action == null)
			{
				CLogProcessor.Instance().LOG_CRI("no Action:{0}!", new object[]
				{
					text3
				});
				return false;
			}
			// The manager's action is a template. Each statement gets its own copy, so settings
			// such as wait conditions go on the copy and not on the shared template.
			CActionBase cActionBase = action.CreateCopy();
			cActionBase.m_strActionName = cActionBase.GetActionName();
			pActionStatement.SetAction(cActionBase);
			this._ReadAllBlank(text2, ref num);
			bool flag2 = false;
			// flag2 records whether an argument list follows the name. The generic argument loop
			// further down only runs when it is set.
			if ((ulong)num < (ulong)((long)text2.Length) && '(' == text2[(int)num])
			{
				flag2 = true;
			}
			// For the two wait actions, the first argument is a condition expression rather than a
			// variable, so it is cut out and parsed separately.
			if (action.GetActionName() == "SyncWait" || action.GetActionName() == "AsyncWait")
			{
				if ('(' != text2[(int)num])
				{
					CLogProcessor.Instance().LOG_CRI("Action: {0} format error!", new object[]
					{
						text
					});
					return false;
				}
				num += 1U;
				uint num2 = num;
				// The depth counter keeps commas inside nested parentheses from ending the
				// condition. In "SyncWait(IsDead($t), 5)", depth goes 1 then 0 around "($t)" and
				// the scan stops at the following comma.
				int i = 0;
				while ((ulong)num2 < (ulong)((long)text2.Length) && (i > 0 || text2[(int)num2] != ','))
				{
					if (text2[(int)num2] == '(')
					{
						i++;
					}
					else if (text2[(int)num2] == ')')
					{
						i--;
					}
					num2 += 1U;
				}
				// Reaching the end without a top-level comma fails. A wait action therefore needs
				// an argument after its condition: "SyncWait(IsDead($t))" has no comma and is
				// rejected.
				if ((ulong)num2 >= (ulong)((long)text2.Length))
				{
					CLogProcessor.Instance().LOG_CRI("Action: {0} format error!", new object[]
					{
						text
					});
					return false;
				}
				string rstrConditionExpress = text2.Substring((int)num, (int)(num2 - num));
				int num3 = 0;
				CConditionExpression pConditionExpress = this._ReadExpressCondition(pActionStatement.GetLineNum(), rstrConditionExpress, 0, ref num3, pVariableDeclareTree);
				if (pConditionExpress == null)
				{
					CLogProcessor.Instance().LOG_CRI("Action: {0} format error!", new object[]
					{
						text
					});
					return false;
				}
				// num now sits on the comma. Control falls through to the generic argument loop,
				// which steps over that comma and reads the remaining arguments, for example the
				// 5, as variables.
				num = num2;
				if (action.GetActionName() == "SyncWait")
				{
					CSyncWaitAction cSyncWaitAction = pActionStatement.GetAction() as CSyncWaitAction;
					cSyncWaitAction.SetWaitCondition(pConditionExpress);
				}
				else if (action.GetActionName() == "AsyncWait")
				{
					CAsyncWaitAction cAsyncWaitAction = pActionStatement.GetAction() as CAsyncWaitAction;
					cAsyncWaitAction.SetWaitCondition(pConditionExpress);
				}
			}
			else if (action.GetActionName() == "Print")
			{
				if (!flag2)
				{
					CLogProcessor.Instance().LOG_CRI("Action: {0} format error!", new object[]
					{
						text
					});
					return false;
				}
				num += 1U;
				uint num4 = num;
				// Depth starts at 1 to count the '(' already passed, so the loop stops on the
				// matching ')'. "Print(a(b))" yields the text "a(b)".
				uint num5 = 1U;
				while ((ulong)num < (ulong)((long)text2.Length))
				{
					if ('(' == text2[(int)num])
					{
						num5 += 1U;
					}
					if (')' == text2[(int)num])
					{
						num5 -= 1U;
					}
					if (num5 == 0U)
					{
						break;
					}
					num += 1U;
				}
				if ((ulong)num == (ulong)((long)text2.Length))
				{
					CLogProcessor.Instance().LOG_CRI("Action: {0} format error!", new object[]
					{
						text
					});
					return false;
				}
				uint num6 = num;
				num += 1U;
				this._ReadAllBlank(text2, ref num);
				// Only blanks may follow the closing parenthesis. Anything else falls through to
				// the format error below.
				if ((ulong)num == (ulong)((long)text2.Length))
				{
					CPrintAction cPrintAction = pActionStatement.GetAction() as CPrintAction;
					cPrintAction.m_strText = text2.Substring((int)num4, (int)(num6 - num4));
					cPrintAction.m_strText = cPrintAction.m_strText.Trim();
					// One pair of surrounding '#' is stripped after trimming, so "Print( #hi# )"
					// stores "hi". A lone "#" is kept because the length must be at least 2.
					if (cPrintAction.m_strText.Length >= 2 && cPrintAction.m_strText[0] == '#' && cPrintAction.m_strText[cPrintAction.m_strText.Length - 1] == '#')
					{
						cPrintAction.m_strText = cPrintAction.m_strText.Substring(1, cPrintAction.m_strText.Length - 2);
					}
					pActionStatement.SetInit(true);
					return true;
				}
				CLogProcessor.Instance().LOG_CRI("Action: {0} format error!", new object[]
				{
					text
				});
				return false;
			}
			// Generic arguments are read until ')', and constants are allowed. Commas are optional
			// separators, so "Foo(1 2)" is accepted the same as "Foo(1, 2)".
			if (flag2)
			{
				num += 1U;
				while ((ulong)num < (ulong)((long)text2.Length))
				{
					this._ReadAllBlank(text2, ref num);
					if (')' == text2[(int)num])
					{
						num += 1U;
						this._ReadAllBlank(text2, ref num);
						// Nothing but blanks may follow the closing parenthesis.
						if ((ulong)num == (ulong)((long)text2.Length))
						{
							return true;
						}
						CLogProcessor.Instance().LOG_CRI("Action: {0} format error!", new object[]
						{
							text
						});
						return false;
					}
					else
					{
						this._ReadAllBlank(text2, ref num);
						if (!this._ReadVariable(text2, ref num, pActionStatement, pVariableDeclareTree, false))
						{
							CLogProcessor.Instance().LOG_CRI("Action: {0} format error!", new object[]
							{
								text
							});
							return false;
						}
						if (',' == text2[(int)num])
						{
							num += 1U;
						}
					}
				}
				// Running out of text before a ')' is a format error.
				CLogProcessor.Instance().LOG_CRI("Action: {0} format error!", new object[]
				{
					text
				});
				return false;
			}
			// Without an argument list, only blanks may follow the action name.
			this._ReadAllBlank(text2, ref num);
			if ((ulong)num == (ulong)((long)text2.Length))
			{
				return true;
			}
			CLogProcessor.Instance().LOG_CRI("Action: {0} format error!", new object[]
			{
				text
			});
			return false;
		}

		/// <summary>
		/// Consumes a run of sibling elements under one parent: the if at nIfIndex, any directly
		/// following elif siblings, and an optional else. All become branches of one CIfStatement,
		/// and rEndXmlIndex tells the caller where to resume.
		/// </summary>
		private bool _ReadIfStatement(SecurityElement pIfStatementFatherXml, int nIfIndex, CIfStatement pIfStatement, CVariableDeclareTree pVariableDeclareTree, ref int rEndXmlIndex)
		{
			SecurityElement securityElement = pIfStatementFatherXml.Children[nIfIndex] as SecurityElement;
			string tag = securityElement.Tag;
			bool result;
			if (tag != "if")
			{
				CLogProcessor.Instance().LOG_CRI("{0} format error!", new object[]
				{
					securityElement.Text
				});
				result = false;
			}
			else
			{
				string text = securityElement.Attribute("cond");
				// The first branch is parsed before the statement takes its line number. The if
				// header therefore numbers higher than its first branch's condition and body
				// statements.
				if (!this._ProcessIfStatement(securityElement, text, pIfStatement, pVariableDeclareTree))
				{
					CLogProcessor.Instance().LOG_CRI("{0} format error!", new object[]
					{
						securityElement.Text
					});
					result = false;
				}
				else
				{
					// The statement text uses the untrimmed cond attribute, while the branch
					// itself was parsed from the trimmed text.
					pIfStatement.SetStatementString("if(" + text + ")");
					pIfStatement.SetLineNum(this.m_dwNextLineNum++);
					nIfIndex++;
					// The elif scan stops at the first sibling with any other tag, so an elif
					// separated from its if by another element is not joined to it.
					while (nIfIndex < pIfStatementFatherXml.Children.Count)
					{
						securityElement = (pIfStatementFatherXml.Children[nIfIndex] as SecurityElement);
						tag = securityElement.Tag;
						if (tag != "elif")
						{
							break;
						}
						text = securityElement.Attribute("cond");
						if (!this._ProcessIfStatement(securityElement, text, pIfStatement, pVariableDeclareTree))
						{
							CLogProcessor.Instance().LOG_CRI("{0} format error!", new object[]
							{
								securityElement.Text
							});
							return false;
						}
						nIfIndex++;
					}
					if (nIfIndex < pIfStatementFatherXml.Children.Count)
					{
						securityElement = (pIfStatementFatherXml.Children[nIfIndex] as SecurityElement);
						tag = securityElement.Tag;
						// A following sibling that is not else is left unconsumed, and its index
						// is handed back for the caller to parse normally.
						if (tag != "else")
						{
							rEndXmlIndex = nIfIndex;
							return true;
						}
						// else is parsed with an empty condition, which _ReadExpressCondition
						// turns into the condition manager's default entry under the empty name.
						if (!this._ProcessIfStatement(securityElement, "", pIfStatement, pVariableDeclareTree))
						{
							CLogProcessor.Instance().LOG_CRI("{0} format error!", new object[]
							{
								securityElement.Text
							});
							return false;
						}
						nIfIndex++;
					}
					// Points one past the last consumed sibling. Children [if, elif, else, exp]
					// read from index 0 give 3, so the caller continues at exp.
					rEndXmlIndex = nIfIndex;
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Parses assignment text of the forms "$t = x", "$t = x op y" or "$t = not x". The
		/// operator name is '=' followed by the operator token, so these give "=", "=+" or
		/// "=&lt;=", and "=not". Operands are pushed in reading order, target first.
		/// </summary>
		private bool _ReadExpStatement(SecurityElement pExpStatementXml, CExpStatement pExpStatement, CVariableDeclareTree pVariableDeclareTree)
		{
			string text = pExpStatementXml.Attribute("name");
			pExpStatement.SetStatementString(text);
			pExpStatement.SetLineNum(this.m_dwNextLineNum++);
			string text2 = text;
			uint num = 0U;
			int num2 = 0;
			string text3 = "";
			string text4 = "";
			while (true)
			{
				this._ReadAllBlank(text2, ref num);
				// num2 is the parser state. 0 reads the target, 1 expects '=', 2 reads "not" or
				// the first operand, 3 looks for a binary operator, 4 and 5 read the final
				// operand, and any other value ends the loop.
				int num3 = num2;
				switch (num3)
				{
				// The target must start with '$'. An undeclared target is declared as a
				// non-constant number in the current scope.
				case 0:
					if (!this._ReadVariable(text2, ref num, pExpStatement, pVariableDeclareTree, true))
					{
						CLogProcessor.Instance().LOG_CRI("Exp:\"{0}\" format error!", new object[]
						{
							text
						});
						return false;
					}
					num2 = 1;
					continue;
				case 1:
					if ((ulong)num >= (ulong)((long)text2.Length))
					{
						CLogProcessor.Instance().LOG_CRI("Exp:\"{0}\" format error!", new object[]
						{
							text
						});
						return false;
					}
					// Only a single '=' is accepted here. In "$a == $b", the second '=' fails as
					// an operand in state 2.
					if ('=' == text2[(int)num])
					{
						num2 = 2;
					}
					else
					{
						CLogProcessor.Instance().LOG_CRI("Exp:\"{0}\" format error!", new object[]
						{
							text
						});
						return false;
					}
					text3 += text2[(int)num];
					num += 1U;
					continue;
				case 2:
					if ((ulong)num >= (ulong)((long)text2.Length))
					{
						CLogProcessor.Instance().LOG_CRI("Exp:\"{0}\" format error!", new object[]
						{
							text
						});
						return false;
					}
					// "not" takes exactly one operand and skips the binary-operator state.
					if (this._ReadNotOperator(text2, ref num))
					{
						text3 += "not";
						num2 = 4;
					}
					else
					{
						if (!this._ReadVariable(text2, ref num, pExpStatement, pVariableDeclareTree, false))
						{
							CLogProcessor.Instance().LOG_CRI("Exp:\"{0}\" format error!", new object[]
							{
								text
							});
							return false;
						}
						num2 = 3;
					}
					continue;
				// '-' is a legal name character, so "$b-1" is read as one operand. Subtraction
				// needs blanks, as in "$b - 1", before the operator is recognised here.
				case 3:
					if ((ulong)num >= (ulong)((long)text2.Length))
					{
						this._ReadAllBlank(text2, ref num);
						num2 = 6;
					}
					else if (this._ReadBinaryOperator(text2, ref num, ref text4))
					{
						text3 += text4;
						num2 = 5;
					}
					else
					{
						this._ReadAllBlank(text2, ref num);
						num2 = 6;
					}
					continue;
				case 4:
					if ((ulong)num >= (ulong)((long)text2.Length))
					{
						CLogProcessor.Instance().LOG_CRI("Exp:\"{0}\" format error!", new object[]
						{
							text
						});
						return false;
					}
					if (!this._ReadVariable(text2, ref num, pExpStatement, pVariableDeclareTree, false))
					{
						CLogProcessor.Instance().LOG_CRI("Exp:\"{0}\" format error!", new object[]
						{
							text
						});
						return false;
					}
					num2 = 6;
					continue;
				case 5:
					if (!this._ReadVariable(text2, ref num, pExpStatement, pVariableDeclareTree, false))
					{
						CLogProcessor.Instance().LOG_CRI("Exp:\"{0}\" format error!", new object[]
						{
							text
						});
						return false;
					}
					num2 = 6;
					continue;
				}
				break;
			}
			// Operand readers skip trailing blanks, so a fully consumed text ends exactly at its
			// length. The statement's own CheckExpLegal then gives the final verdict.
			if ((ulong)num == (ulong)((long)text2.Length))
			{
				pExpStatement.SetOperatorName(text3);
				return pExpStatement.CheckExpLegal();
			}
			CLogProcessor.Instance().LOG_CRI("Exp:\"{0}\" format error!", new object[]
			{
				text
			});
			return false;
		}

		/// <summary>
		/// A declaration needs a non-empty trimmed name starting with '$', and its name must not
		/// already be declared in this tree. Declared variables are non-constant numbers.
		/// </summary>
		private bool _ReadVariableDeclare(SecurityElement pVariableDeclareXml, CVariableDeclareTree pVariableDeclareTree)
		{
			string text = pVariableDeclareXml.Attribute("name");
			string text2 = text.Trim();
			bool result;
			if (text2 == "")
			{
				CLogProcessor.Instance().LOG_CRI("variable name is empty!", new object[0]);
				result = false;
			}
			else if (text2[0] != '$')
			{
				CLogProcessor.Instance().LOG_CRI("variable name:{0} is error!", new object[]
				{
					text
				});
				result = false;
			}
			else if (pVariableDeclareTree.GetVariableDeclareInOnlyTheTree(text) != null)
			{
				CLogProcessor.Instance().LOG_CRI("variable name:{0} is same!", new object[]
				{
					text
				});
				result = false;
			}
			else
			{
				pVariableDeclareTree.AddVariableDeclare(text, false, EVariableType.EVT_NUMBER, this.m_oVariableDeclareMgr);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Reads every var child of the given element into the given tree and stops at the first
		/// bad one.
		/// </summary>
		private bool _ReadAllVariableDeclare(SecurityElement pVariableDeclareRootXml, CVariableDeclareTree pVariableDeclareTree)
		{
			List<SecurityElement> allChildElement = SecurityParser.GetAllChildElement(pVariableDeclareRootXml, "var");
			foreach (SecurityElement pVariableDeclareXml in allChildElement)
			{
				if (!this._ReadVariableDeclare(pVariableDeclareXml, pVariableDeclareTree))
				{
					CLogProcessor.Instance().LOG_CRI("format error", new object[0]);
					return false;
				}
			}
			return true;
		}

		private bool _ProcessIfStatement(SecurityElement pIfStatementXml, string rstrConditionExpression, CIfStatement pIfStatement, CVariableDeclareTree pVariableDeclareTree)
		{
			string text = rstrConditionExpression.Trim();
			int num = 0;
			CConditionExpression conditionExpression = this._ReadExpressCondition(0U, text, 0, ref num, pVariableDeclareTree);
			bool result;
			if (conditionExpression == null)
			{
				CLogProcessor.Instance().LOG_CRI("Condition:\"{0}\", format error!", new object[]
				{
					text
				});
				result = false;
			}
			else
			{
				conditionExpression.SetLineNum(this.m_dwNextLineNum++);
				conditionExpression.SetConditionExpressionString(text);
				// The branch body's father statement is the if, which lets break and continue
				// checks climb through it to an enclosing while.
				CSeqStatementBlock cSeqStatementBlock = new CSeqStatementBlock(this, pVariableDeclareTree, pIfStatement, this.m_dwNextSeqStatementBlockID++);
				if (!this._ReadSeqStatementBlock(pIfStatementXml, cSeqStatementBlock))
				{
					CLogProcessor.Instance().LOG_CRI("if({0}) format error!", new object[]
					{
						text
					});
					result = false;
				}
				else
				{
					pIfStatement.PushBranch(conditionExpression, cSeqStatementBlock);
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// All var children are declared first, regardless of position. A var placed after a
		/// statement in the XML is therefore already in scope when that statement is parsed.
		/// </summary>
		private bool _ReadSeqStatementBlock(SecurityElement pRootXml, CSeqStatementBlock pSeqStatementBlock)
		{
			bool result;
			if (!this._ReadAllVariableDeclare(pRootXml, pSeqStatementBlock.GetVariableDeclareTree()))
			{
				CLogProcessor.Instance().LOG_CRI("Variable Declare error!\n", new object[0]);
				result = false;
			}
			else
			{
				int i = 0;
				while (i < pRootXml.Children.Count)
				{
					SecurityElement securityElement = pRootXml.Children[i] as SecurityElement;
					string tag = securityElement.Tag;
					if (tag == "var")
					{
						i++;
						continue;
					}
					if (tag == "exp")
					{
						// Each statement takes its sequence number when created, before its nested
						// parts are parsed, so an outer statement numbers lower than anything
						// inside it.
						CExpStatement cExpStatement = new CExpStatement(this.m_pOperatorProcessor, this.m_dwNextStatementSeq++);
						// The current block is set before parsing because the break/continue check
						// walks up through each ancestor statement's block.
						cExpStatement.SetCurStatementBlock(pSeqStatementBlock);
						if (!this._ReadExpStatement(securityElement, cExpStatement, pSeqStatementBlock.GetVariableDeclareTree()))
						{
							CLogProcessor.Instance().LOG_CRI("Read exp:{0} error", new object[]
							{
								securityElement.Attribute("name")
							});
							return false;
						}
						pSeqStatementBlock.PushStatement(cExpStatement);
						i++;
						continue;
					}
					if (tag == "if")
					{
						CIfStatement cIfStatement = new CIfStatement(this.m_dwNextStatementSeq++);
						cIfStatement.SetCurStatementBlock(pSeqStatementBlock);
						int num = 0;
						if (!this._ReadIfStatement(pRootXml, i, cIfStatement, pSeqStatementBlock.GetVariableDeclareTree(), ref num))
						{
							CLogProcessor.Instance().LOG_CRI("{0}, format error", new object[]
							{
								securityElement.Text
							});
							return false;
						}
						// An if consumes its elif and else siblings too, so the index jumps to the
						// first unconsumed sibling instead of advancing by one.
						i = num;
						pSeqStatementBlock.PushStatement(cIfStatement);
						continue;
					}
					if (tag == "action")
					{
						CActionStatement cActionStatement = new CActionStatement(this.m_dwNextStatementSeq++);
						cActionStatement.SetCurStatementBlock(pSeqStatementBlock);
						if (!this._ReadActionStatement(securityElement, cActionStatement, pSeqStatementBlock.GetVariableDeclareTree()))
						{
							CLogProcessor.Instance().LOG_CRI("{0}, format error", new object[]
							{
								securityElement.Text
							});
							return false;
						}
						// break and continue must sit inside a while. The walk climbs father
						// statements through their blocks. Blocks built with a null father (state
						// init, uninit, poll and event blocks) end the walk, so a break reached
						// only through those is rejected.
						if (cActionStatement.GetAction().GetActionName() == "break" || cActionStatement.GetAction().GetActionName() == "continue")
						{
							CStatement cStatement = pSeqStatementBlock.GetFatherStatement();
							while (cStatement != null)
							{
								if (cStatement.GetStatementType() == EStatementType.EST_WHILE)
								{
									break;
								}
								cStatement = cStatement.GetCurStatementBlock().GetFatherStatement();
							}
							if (cStatement == null)
							{
								CLogProcessor.Instance().LOG_CRI("break or continue error!", new object[0]);
								return false;
							}
						}
						pSeqStatementBlock.PushStatement(cActionStatement);
						i++;
						continue;
					}
					if (tag == "while")
					{
						CWhileStatement cWhileStatement = new CWhileStatement(this.m_dwNextStatementSeq++);
						cWhileStatement.SetCurStatementBlock(pSeqStatementBlock);
						if (!this._ReadWhileStatement(securityElement, cWhileStatement, pSeqStatementBlock.GetVariableDeclareTree()))
						{
							CLogProcessor.Instance().LOG_CRI("{0}, format error", new object[]
							{
								securityElement.Text
							});
							return false;
						}
						pSeqStatementBlock.PushStatement(cWhileStatement);
						i++;
						continue;
					}
					// Any other tag fails, including an elif or else that does not directly follow
					// an if run.
					CLogProcessor.Instance().LOG_CRI("{0}, format error", new object[]
					{
						securityElement.Text
					});
					return false;
				}
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Only the first init child is read. Without one, the block stays empty and the state
		/// still loads.
		/// </summary>
		private bool _ReadInitStatementBlock(SecurityElement pStateXml, CSeqStatementBlock pSeqStatementBlock)
		{
			SecurityElement securityElement = SecurityParser.FirstChildElement(pStateXml, "init");
			bool result;
			if (securityElement == null)
			{
				result = true;
			}
			else
			{
				result = this._ReadSeqStatementBlock(securityElement, pSeqStatementBlock);
			}
			return result;
		}

		/// <summary>
		/// Same rule as init: only the first uninit child counts, and its absence is not an error.
		/// </summary>
		private bool _ReadUnInitStatementBlock(SecurityElement pStateXml, CSeqStatementBlock pSeqStatementBlock)
		{
			SecurityElement securityElement = SecurityParser.FirstChildElement(pStateXml, "uninit");
			bool result;
			if (securityElement == null)
			{
				result = true;
			}
			else
			{
				result = this._ReadSeqStatementBlock(securityElement, pSeqStatementBlock);
			}
			return result;
		}

		/// <summary>
		/// Fills in a state registered by Load's first pass: scope, init and uninit blocks, then
		/// polls and events.
		/// </summary>
		private bool _ReadState(SecurityElement pStateXml)
		{
			bool result;
			if (pStateXml == null || pStateXml.Tag != "state")
			{
				CLogProcessor.Instance().LOG_CRI("{0}, Format error: Not State!!!!", new object[]
				{
					pStateXml.Text
				});
				result = false;
			}
			else
			{
				string text = pStateXml.Attribute("name");
				// The state must already exist, because Load registered every state before this
				// pass. GetState trims the raw attribute to match.
				CAiState state = this.GetState(text);
				// Linking the state's tree to the machine tree lets state code resolve
				// machine-level names, including $$CondExpRes.
				state.GetVariableDeclareTree().SetFather(this.m_pVariableDeclareTree);
				if (!this._ReadAllVariableDeclare(pStateXml, state.GetVariableDeclareTree()))
				{
					CLogProcessor.Instance().LOG_CRI("Variable Declare error!\n", new object[0]);
					result = false;
				}
				else
				{
					// Block IDs are taken in a fixed order: init, uninit, then each poll, then
					// each event, all in document order.
					CSeqStatementBlock cSeqStatementBlock = new CSeqStatementBlock(this, state.GetVariableDeclareTree(), null, this.m_dwNextSeqStatementBlockID++);
					if (!this._ReadInitStatementBlock(pStateXml, cSeqStatementBlock))
					{
						CLogProcessor.Instance().LOG_CRI("state:{0} Init Fail!\n", new object[]
						{
							text
						});
						result = false;
					}
					else
					{
						CSeqStatementBlock cSeqStatementBlock2 = new CSeqStatementBlock(this, state.GetVariableDeclareTree(), null, this.m_dwNextSeqStatementBlockID++);
						if (!this._ReadUnInitStatementBlock(pStateXml, cSeqStatementBlock2))
						{
							CLogProcessor.Instance().LOG_CRI("state:{0} UnInit Fail!\n", new object[]
							{
								text
							});
							result = false;
						}
						else
						{
							state.SetInitStatementBlock(cSeqStatementBlock);
							state.SetUnInitStatementBlock(cSeqStatementBlock2);
							// Poll names must be unique within the state after trimming. Each
							// poll's condition is parsed in the state's scope with line number 0.
							List<SecurityElement> allChildElement = SecurityParser.GetAllChildElement(pStateXml, "poll");
							foreach (SecurityElement securityElement in allChildElement)
							{
								string text2 = securityElement.Attribute("name");
								string text3 = text2.Trim();
								CPoll poll = state.GetPoll(text3);
								if (poll != null)
								{
									CLogProcessor.Instance().LOG_CRI("Poll:{0} is the same!", new object[]
									{
										text3
									});
									return false;
								}
								string text4 = securityElement.Attribute("cond");
								string rstrConditionExpress = text4.Trim();
								int num = 0;
								CConditionExpression pConditionExpress = this._ReadExpressCondition(0U, rstrConditionExpress, 0, ref num, state.GetVariableDeclareTree());
								if (pConditionExpress == null)
								{
									CLogProcessor.Instance().LOG_CRI("Condition:\"{0}\", format error!", new object[]
									{
										text4
									});
									return false;
								}
								poll = new CPoll(text3, pConditionExpress);
								CSeqStatementBlock cSeqStatementBlock3 = new CSeqStatementBlock(this, state.GetVariableDeclareTree(), null, this.m_dwNextSeqStatementBlockID++);
								if (!this._ReadSeqStatementBlock(securityElement, cSeqStatementBlock3))
								{
									CLogProcessor.Instance().LOG_CRI("{0}, format error!", new object[]
									{
										securityElement.Text
									});
									return false;
								}
								poll.SetSeqStatementBlock(cSeqStatementBlock3);
								state.AddPoll(poll);
							}
							// Event names must be unique within the state after trimming. Each
							// event gets its own top-level block with no father statement.
							List<SecurityElement> allChildElement2 = SecurityParser.GetAllChildElement(pStateXml, "event");
							foreach (SecurityElement securityElement2 in allChildElement2)
							{
								string text5 = securityElement2.Attribute("name");
								string text6 = text5.Trim();
								CAiEvent cAiEvent = state.GetEvent(text6);
								if (cAiEvent != null)
								{
									CLogProcessor.Instance().LOG_CRI("Event:{0} is the same!", new object[]
									{
										text6
									});
									return false;
								}
								cAiEvent = new CAiEvent(text6);
								CSeqStatementBlock cSeqStatementBlock4 = new CSeqStatementBlock(this, state.GetVariableDeclareTree(), null, this.m_dwNextSeqStatementBlockID++);
								if (!this._ReadSeqStatementBlock(securityElement2, cSeqStatementBlock4))
								{
									CLogProcessor.Instance().LOG_CRI("{0}, format error!", new object[]
									{
										securityElement2.Text
									});
									return false;
								}
								cAiEvent.SetSeqStatementBlock(cSeqStatementBlock4);
								state.AddEvent(cAiEvent);
							}
							return true;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Reads one operand and pushes its declaration onto the statement. bIsNotConst marks an
		/// assignment target, which must start with '$'.
		/// </summary>
		private bool _ReadVariable(string rstrExp, ref uint rdwStart, CStatement pStatement, CVariableDeclareTree pVariableDeclareTree, bool bIsNotConst)
		{
			string empty = string.Empty;
			bool flag = false;
			bool result;
			if (!this._ReadVariableName(rstrExp, ref rdwStart, ref empty, ref flag))
			{
				result = false;
			}
			else if (bIsNotConst && empty[0] != '$')
			{
				result = false;
			}
			else
			{
				CVariableDeclare cVariableDeclare = pVariableDeclareTree.GetVariableDeclare(empty);
				if (cVariableDeclare == null)
				{
					// An undeclared target becomes a non-constant number. An undeclared operand
					// becomes a constant: a string if the token holds any non-digit, which also
					// adds it to the string table, otherwise a number. "12" is a number constant,
					// while "1.5" and "-3" count as strings.
					if (bIsNotConst)
					{
						cVariableDeclare = pVariableDeclareTree.AddVariableDeclare(empty, false, EVariableType.EVT_NUMBER, this.m_oVariableDeclareMgr);
					}
					else if (flag)
					{
						cVariableDeclare = pVariableDeclareTree.AddVariableDeclare(empty, true, EVariableType.EVT_STRING, this.m_oVariableDeclareMgr);
						this.GetStringTable().AddString(empty);
					}
					else
					{
						cVariableDeclare = pVariableDeclareTree.AddVariableDeclare(empty, true, EVariableType.EVT_NUMBER, this.m_oVariableDeclareMgr);
					}
				}
				pStatement.PushVariable(cVariableDeclare);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Only space and tab count as blanks. Other whitespace, such as newlines, stops the skip.
		/// </summary>
		private void _ReadAllBlank(string rstrExp, ref uint rdwStart)
		{
			while ((ulong)rdwStart < (ulong)((long)rstrExp.Length) && this._IsBlankChar(rstrExp[(int)rdwStart]))
			{
				rdwStart += 1U;
			}
		}

		/// <summary>
		/// Wrapper over the index-based overload. On a match, the position moves past the 't' of
		/// "not" and any following blanks, and on failure it stays after the leading blanks.
		/// </summary>
		private bool _ReadNotOperator(string rstrExp, ref uint rdwStart)
		{
			this._ReadAllBlank(rstrExp, ref rdwStart);
			int num = 0;
			bool result;
			if (this._ReadNotOperator(rstrExp, (int)rdwStart, ref num))
			{
				rdwStart = (uint)(num + 1);
				this._ReadAllBlank(rstrExp, ref rdwStart);
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Reads one token and reports whether it is a string. There are three forms: '$' names,
		/// '#'-quoted text, and plain names or numbers. Trailing blanks are skipped on every
		/// success.
		/// </summary>
		private bool _ReadVariableName(string rstrExp, ref uint rdwStart, ref string rstrVariableName, ref bool rbIsString)
		{
			rbIsString = false;
			this._ReadAllBlank(rstrExp, ref rdwStart);
			bool result;
			if ((ulong)rdwStart >= (ulong)((long)rstrExp.Length))
			{
				result = false;
			}
			else
			{
				uint num = rdwStart;
				bool flag = false;
				// A '$' name keeps the '$' in the returned text, and dots are not allowed in it.
				if ('$' == rstrExp[(int)num])
				{
					flag = true;
					num += 1U;
				}
				else if ('#' == rstrExp[(int)num])
				{
					// Quoted text runs to the next '#' not preceded by a backslash. The
					// surrounding '#' are dropped, but the backslash stays in the text. A missing
					// closing '#' fails.
					num += 1U;
					uint num2 = num;
					while ((ulong)num < (ulong)((long)rstrExp.Length) && (rstrExp[(int)num] != '#' || rstrExp[(int)(num - 1U)] == '\\'))
					{
						num += 1U;
					}
					if ((ulong)num == (ulong)((long)rstrExp.Length))
					{
						result = false;
						return result;
					}
					rstrVariableName = rstrExp.Substring((int)num2, (int)(num - num2));
					rdwStart = num + 1U;
					this._ReadAllBlank(rstrExp, ref rdwStart);
					rbIsString = true;
					return true;
				}
				// Name characters are '-', '_', ASCII letters and digits, plus '.' when there is
				// no '$' prefix. Any other character ends the token.
				while ((ulong)num < (ulong)((long)rstrExp.Length) && (rstrExp[(int)num] == '-' || rstrExp[(int)num] == '_' || ('A' <= rstrExp[(int)num] && rstrExp[(int)num] <= 'Z') || ('0' <= rstrExp[(int)num] && rstrExp[(int)num] <= '9') || ('a' <= rstrExp[(int)num] && rstrExp[(int)num] <= 'z') || (!flag && '.' == rstrExp[(int)num])))
				{
					num += 1U;
				}
				if (rdwStart == num)
				{
					result = false;
				}
				else
				{
					rstrVariableName = rstrExp.Substring((int)rdwStart, (int)(num - rdwStart));
					rbIsString = false;
					int i;
					// Only an all-digit token counts as a number, so every '$' name is flagged as
					// a string.
					for (i = 0; i < rstrVariableName.Length; i++)
					{
						if (rstrVariableName[i] < '0' || rstrVariableName[i] > '9')
						{
							rbIsString = true;
							break;
						}
					}
					rdwStart = num;
					this._ReadAllBlank(rstrExp, ref rdwStart);
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// The operator is appended to rstrOperator, except for arithmetic signs, which replace it.
		/// Callers pass an empty string, so the result is exactly the operator token.
		/// </summary>
		private bool _ReadBinaryOperator(string rstrExp, ref uint rdwStart, ref string rstrOperator)
		{
			this._ReadAllBlank(rstrExp, ref rdwStart);
			bool result;
			if ('+' == rstrExp[(int)rdwStart] || '-' == rstrExp[(int)rdwStart] || '*' == rstrExp[(int)rdwStart] || '/' == rstrExp[(int)rdwStart] || '%' == rstrExp[(int)rdwStart])
			{
				rstrOperator = rstrExp[(int)rdwStart].ToString();
				rdwStart += 1U;
				result = true;
			}
			else if ('l' == rstrExp[(int)rdwStart] || 'g' == rstrExp[(int)rdwStart] || 'L' == rstrExp[(int)rdwStart] || 'G' == rstrExp[(int)rdwStart])
			{
				if ((ulong)(rdwStart + 1U) < (ulong)((long)rstrExp.Length) && '=' == rstrExp[(int)(rdwStart + 1U)])
				{
					if (rstrExp[(int)rdwStart] == 'l' || rstrExp[(int)rdwStart] == 'L')
					{
						rstrOperator = rstrOperator + '<';
					}
					else
					{
						rstrOperator = rstrOperator + '>';
					}
					rstrOperator = rstrOperator + '=';
					rdwStart += 2U;
					result = true;
				}
				else
				{
					if (rstrExp[(int)rdwStart] == 'l' || rstrExp[(int)rdwStart] == 'L')
					{
						rstrOperator = rstrOperator + '<';
					}
					else
					{
						rstrOperator = rstrOperator + '>';
					}
					rdwStart += 1U;
					result = true;
				}
			}
			else if ((ulong)(rdwStart + 1U) < (ulong)((long)rstrExp.Length) && (('=' == rstrExp[(int)rdwStart] && '=' == rstrExp[(int)(rdwStart + 1U)]) || ('!' == rstrExp[(int)rdwStart] && '=' == rstrExp[(int)(rdwStart + 1U)])))
			{
				rstrOperator += rstrExp.Substring((int)rdwStart, 2);
				rdwStart += 2U;
				result = true;
			}
			else if ((ulong)(rdwStart + 1U) < (ulong)((long)rstrExp.Length) && ('o' == rstrExp[(int)rdwStart] || 'O' == rstrExp[(int)rdwStart]) && ('r' == rstrExp[(int)(rdwStart + 1U)] || 'R' == rstrExp[(int)(rdwStart + 1U)]))
			{
				rstrOperator += "or";
				rdwStart += 2U;
				result = true;
			}
			else if ((ulong)(rdwStart + 2U) < (ulong)((long)rstrExp.Length) && ('a' == rstrExp[(int)rdwStart] || 'A' == rstrExp[(int)rdwStart]) && ('n' == rstrExp[(int)(rdwStart + 1U)] || 'N' == rstrExp[(int)(rdwStart + 1U)]) && ('d' == rstrExp[(int)(rdwStart + 2U)] || 'D' == rstrExp[(int)(rdwStart + 2U)]))
			{
				rstrOperator += "and";
				rdwStart += 3U;
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		private bool _IsBlankChar(char c)
		{
			return c == '\t' || c == ' ';
		}

		/// <summary>
		/// The position is taken by value, so this only peeks. A condition ends at the end of the
		/// text, at ')', or where an and/or follows.
		/// </summary>
		private bool _IsConditionEnd(string rstrConditionExpress, uint dwStart)
		{
			this._ReadAllBlank(rstrConditionExpress, ref dwStart);
			bool result;
			if ((ulong)dwStart == (ulong)((long)rstrConditionExpress.Length))
			{
				result = true;
			}
			else if (')' == rstrConditionExpress[(int)dwStart])
			{
				result = true;
			}
			else
			{
				int num = 0;
				string text = this._ReadOperator(rstrConditionExpress, (int)dwStart, ref num);
				result = ("and" == text || "or" == text);
			}
			return result;
		}

		/// <summary>
		/// Parses one leaf condition starting at dwStart. On success, dwEnd holds the index just
		/// before the next token, ready for the caller to resume at dwEnd + 1. Variable slot 0 is
		/// always $$CondExpRes, followed by the operands.
		/// </summary>
		private CConditionStatement _ReadCondition(uint dwLineNum, string rstrConditionExpress, uint dwStart, ref uint dwEnd, CVariableDeclareTree pVariableDeclareTree)
		{
			uint num = dwStart;
			CConditionStatement cConditionStatement = new CConditionStatement(this.m_pOperatorProcessor, this.m_dwNextStatementSeq++);
			CVariableDeclare variableDeclare = pVariableDeclareTree.GetVariableDeclare("$$CondExpRes");
			cConditionStatement.PushVariable(variableDeclare);
			int num2 = 0;
			string text = "=";
			string text2 = "";
			string rstrConditionName = "";
			CVariableDeclare cVariableDeclare = null;
			CConditionBase condition = null;
			CConditionBase cConditionBase = null;
			while (true)
			{
				this._ReadAllBlank(rstrConditionExpress, ref dwStart);
				int num3 = num2;
				switch (num3)
				{
				// First operand. It may be a constant, and for a call it is the condition's name,
				// which stays in the variable list at index 1.
				case 0:
					if (!this._ReadVariable(rstrConditionExpress, ref dwStart, cConditionStatement, pVariableDeclareTree, false))
					{
						return null;
					}
					num2 = 1;
					continue;
				// A lone operand is allowed and uses operator "=". A binary operator gives "="
				// plus the operator, and '(' turns the first operand into a condition call.
				case 1:
					if (this._IsConditionEnd(rstrConditionExpress, dwStart))
					{
						num2 = 4;
					}
					else if (this._ReadBinaryOperator(rstrConditionExpress, ref dwStart, ref text2))
					{
						text += text2;
						num2 = 3;
					}
					else
					{
						if ('(' != rstrConditionExpress[(int)dwStart])
						{
							return null;
						}
						num2 = 2;
					}
					continue;
				case 2:
					// The call name is the variable pushed in state 0, looked up in the condition
					// manager and copied per statement. "IsDead($t)" pushes $$CondExpRes, IsDead
					// and $t.
					cVariableDeclare = cConditionStatement.GetVariableByIndex(1U);
					rstrConditionName = cVariableDeclare.GetVariableName();
					condition = this.m_pConditionMgr.GetCondition(rstrConditionName);
					if (condition == null)
					{
						CLogProcessor.Instance().LOG_CRI("no Condition:{0}!", new object[]
						{
							rstrConditionName
						});
						return null;
					}
					cConditionBase = condition.CreateCopy();
					cConditionBase.m_strConditionName = cConditionBase.GetConditionName();
					cConditionStatement.SetCondition(cConditionBase);
					this._ReadAllBlank(rstrConditionExpress, ref dwStart);
					if ('(' == rstrConditionExpress[(int)dwStart])
					{
						// Call arguments are read until ')', with optional commas. Running out of
						// text before ')' is a format error.
						dwStart += 1U;
						while ((ulong)dwStart < (ulong)((long)rstrConditionExpress.Length))
						{
							if (')' == rstrConditionExpress[(int)dwStart])
							{
								dwStart += 1U;
								this._ReadAllBlank(rstrConditionExpress, ref dwStart);
								dwEnd = dwStart - 1U;
								return cConditionStatement;
							}
							if (!this._ReadVariable(rstrConditionExpress, ref dwStart, cConditionStatement, pVariableDeclareTree, false))
							{
								CLogProcessor.Instance().LOG_CRI("ConditionExpress: {0} format error!", new object[]
								{
									rstrConditionExpress
								});
								return null;
							}
							this._ReadAllBlank(rstrConditionExpress, ref dwStart);
							if (',' == rstrConditionExpress[(int)dwStart])
							{
								dwStart += 1U;
							}
						}
						CLogProcessor.Instance().LOG_CRI("ConditionExpress: {0} format error!", new object[]
						{
							rstrConditionExpress
						});
						return null;
					}
					this._ReadAllBlank(rstrConditionExpress, ref dwStart);
					dwEnd = dwStart - 1U;
					cConditionStatement.SetLineNum(dwLineNum);
					cConditionStatement.SetStatementString(rstrConditionExpress.Substring((int)num, (int)dwEnd + 1 - (int)num));
					return cConditionStatement;
				case 3:
					if (!this._ReadVariable(rstrConditionExpress, ref dwStart, cConditionStatement, pVariableDeclareTree, false))
					{
						return null;
					}
					num2 = 4;
					continue;
				// Trace of "$hp l= 10 and ...": operator "=<=", variables $$CondExpRes, $hp and
				// 10. dwEnd is 9, the blank before "and", and the statement text is "$hp l= 10 ".
				case 4:
					if (!this._IsConditionEnd(rstrConditionExpress, dwStart))
					{
						return null;
					}
					this._ReadAllBlank(rstrConditionExpress, ref dwStart);
					dwEnd = dwStart - 1U;
					cConditionStatement.SetOperatorName(text);
					if (!cConditionStatement.CheckExpLegal())
					{
						return null;
					}
					cConditionStatement.SetLineNum(dwLineNum);
					cConditionStatement.SetStatementString(rstrConditionExpress.Substring((int)num, (int)dwEnd + 1 - (int)num));
					return cConditionStatement;
				}
				break;
			}
			return null;
		}

		/// <summary>
		/// Peeks for "and" or "or" after blanks, case-insensitively, and sets rnEnd to the
		/// operator's last character. No match returns an empty string and leaves rnEnd untouched.
		/// </summary>
		private string _ReadOperator(string rstrConditionExpress, int nStart, ref int rnEnd)
		{
			int i;
			for (i = nStart; i < rstrConditionExpress.Length; i++)
			{
				if (!this._IsBlankChar(rstrConditionExpress[i]))
				{
					break;
				}
			}
			string result;
			if (i == rstrConditionExpress.Length)
			{
				result = "";
			}
			else
			{
				if (i + 2 < rstrConditionExpress.Length)
				{
					if (rstrConditionExpress[i] == 'a' || rstrConditionExpress[i] == 'A')
					{
						if (rstrConditionExpress[i + 1] == 'n' || rstrConditionExpress[i + 1] == 'N')
						{
							if (rstrConditionExpress[i + 2] == 'd' || rstrConditionExpress[i + 2] == 'D')
							{
								rnEnd = i + 2;
								return "and";
							}
						}
					}
				}
				if (i + 1 < rstrConditionExpress.Length)
				{
					if (rstrConditionExpress[i] == 'o' || rstrConditionExpress[i] == 'O')
					{
						if (rstrConditionExpress[i + 1] == 'r' || rstrConditionExpress[i + 1] == 'R')
						{
							rnEnd = i + 1;
							return "or";
						}
					}
				}
				result = "";
			}
			return result;
		}

		/// <summary>
		/// Matches "not" only as a whole word: a following letter, digit, '_', '-' or '.' rejects
		/// it, so "nothing" is read as an operand. rnEnd is set to the index of the 't'.
		/// </summary>
		private bool _ReadNotOperator(string rstrConditionExpress, int nStart, ref int rnEnd)
		{
			int i;
			for (i = nStart; i < rstrConditionExpress.Length; i++)
			{
				if (!this._IsBlankChar(rstrConditionExpress[i]))
				{
					break;
				}
			}
			bool result;
			if (i == rstrConditionExpress.Length)
			{
				result = false;
			}
			else if (i + 2 >= rstrConditionExpress.Length)
			{
				result = false;
			}
			else
			{
				if (rstrConditionExpress[i] == 'n' || rstrConditionExpress[i] == 'N')
				{
					if (rstrConditionExpress[i + 1] == 'o' || rstrConditionExpress[i + 1] == 'O')
					{
						if ((rstrConditionExpress[i + 2] == 't' || rstrConditionExpress[i + 2] == 'T') && (i + 3 >= rstrConditionExpress.Length || !(char.IsLetterOrDigit(rstrConditionExpress[i + 3]) || rstrConditionExpress[i + 3] == '_' || rstrConditionExpress[i + 3] == '-' || rstrConditionExpress[i + 3] == '.')))
						{
							rnEnd = i + 2;
							result = true;
							return result;
						}
					}
				}
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Turns condition text into an expression tree. Operands are leaf conditions or
		/// parenthesised subexpressions, each with an optional "not". Operators are and/or, with
		/// and binding tighter. Parsing stops at a ')' or the end of the text, and rnEnd reports
		/// where.
		/// </summary>
		private CConditionExpression _ReadExpressCondition(uint dwLineNum, string rstrConditionExpress, int nStart, ref int rnEnd, CVariableDeclareTree pVariableDeclareTree)
		{
			CConditionExpression result;
			// An empty condition, used by else, becomes a leaf holding a copy of the condition
			// manager's entry for the empty name, with no variables.
			if (rstrConditionExpress == "")
			{
				CConditionBase condition = this.m_pConditionMgr.GetCondition("");
				CConditionBase cConditionBase = null;
				cConditionBase = condition.CreateCopy();
				cConditionBase.m_strConditionName = condition.GetConditionName();
				CConditionStatement cConditionStatement = new CConditionStatement(this.m_pOperatorProcessor, this.m_dwNextStatementSeq++);
				cConditionStatement.SetCondition(cConditionBase);
				CConditionExpression cConditionExpression = new CConditionExpression(null, null, "", cConditionStatement, null, this.m_pOperatorProcessor);
				result = cConditionExpression;
			}
			else
			{
				int num = nStart;
				// flag means an operand is expected next, and flag2 holds a pending "not" for that
				// operand.
				bool flag = true;
				bool flag2 = false;
				List<CConditionExpression> list = new List<CConditionExpression>();
				List<string> list2 = new List<string>();
				while (num < rstrConditionExpress.Length)
				{
					while (num < rstrConditionExpress.Length && this._IsBlankChar(rstrConditionExpress[num]))
					{
						num++;
					}
					if (num == rstrConditionExpress.Length || rstrConditionExpress[num] == ')')
					{
						break;
					}
					if (rstrConditionExpress[num] == '(')
					{
						num++;
						int num2 = 0;
						// The recursive call starts just past '(' and returns at its matching ')'.
						// The ')' is then required and consumed here.
						CConditionExpression cConditionExpression = this._ReadExpressCondition(dwLineNum, rstrConditionExpress, num, ref num2, pVariableDeclareTree);
						if (cConditionExpression == null)
						{
							result = null;
							return result;
						}
						num = num2;
						if (num >= rstrConditionExpress.Length || rstrConditionExpress[num] != ')')
						{
							result = null;
							return result;
						}
						num++;
						string text = "";
						if (flag2)
						{
							text = "not";
						}
						// Each parenthesised group is wrapped in a unary node carrying "not" or an
						// empty operator.
						cConditionExpression = new CConditionExpression(cConditionExpression, null, text, null, null, this.m_pOperatorProcessor);
						list.Add(cConditionExpression);
						flag2 = false;
						flag = false;
					}
					else
					{
						if (flag)
						{
							int num3 = 0;
							if (!flag2)
							{
								// Only one "not" is taken per operand. In "not not A", the second
								// "not" is handed to _ReadCondition as an ordinary operand.
								flag2 = this._ReadNotOperator(rstrConditionExpress, num, ref num3);
								if (flag2)
								{
									num = num3 + 1;
									continue;
								}
							}
							if ('(' == rstrConditionExpress[num])
							{
								continue;
							}
							uint num4 = 0U;
							CConditionStatement cConditionStatement2 = this._ReadCondition(dwLineNum, rstrConditionExpress, (uint)num, ref num4, pVariableDeclareTree);
							if (cConditionStatement2 == null)
							{
								CLogProcessor.Instance().LOG_CRI("{0}, format error", new object[]
								{
									rstrConditionExpress
								});
								result = null;
								return result;
							}
							// The leaf reports the index before the next token, so parsing resumes
							// one past it.
							num = (int)num4 + 1;
							string text2 = "";
							if (flag2)
							{
								text2 = "not";
							}
							CConditionExpression cConditionExpression2 = new CConditionExpression(null, null, text2, cConditionStatement2, null, this.m_pOperatorProcessor);
							list.Add(cConditionExpression2);
							flag = false;
							flag2 = false;
						}
						else
						{
							int num5 = 0;
							// In operator position, anything other than and/or fails the whole
							// expression.
							string operator2 = this._ReadOperator(rstrConditionExpress, num, ref num5);
							if (operator2 == "")
							{
								CLogProcessor.Instance().LOG_CRI("{0}, format error", new object[]
								{
									rstrConditionExpress
								});
								result = null;
								return result;
							}
							if (operator2.ToLower() == "and")
							{
								operator2 = "and";
							}
							else
							{
								if (!(operator2.ToLower() == "or"))
								{
									CLogProcessor.Instance().LOG_CRI("{0}, format error", new object[]
									{
										rstrConditionExpress
									});
									result = null;
									return result;
								}
								operator2 = "or";
							}
							num = num5 + 1;
							list2.Add(operator2);
							flag = true;
						}
					}
					// Whenever three operands are collected, two are merged so at most two remain.
					// If the first operator is and, or both are or, the left pair merges. For "or"
					// then "and", the right pair merges, so "A or B and C" becomes A or (B and C),
					// and "A and B or C" becomes (A and B) or C.
					if (list.Count == 3)
					{
						List<CConditionExpression> list3 = new List<CConditionExpression>();
						List<string> list4 = new List<string>();
						if (list2[0] == "and" || (list2[0] == "or" && list2[1] == "or"))
						{
							CConditionExpression item = new CConditionExpression(list[0], list[1], list2[0], null, null, this.m_pOperatorProcessor);
							list3.Add(item);
							list3.Add(list[2]);
							list4.Add(list2[1]);
						}
						else
						{
							CConditionExpression item2 = new CConditionExpression(list[1], list[2], list2[1], null, null, this.m_pOperatorProcessor);
							list3.Add(list[0]);
							list3.Add(item2);
							list4.Add(list2[0]);
						}
						// The lists are swapped so the reduced pair and its remaining operator
						// carry on as the working lists.
						List<string> list5 = list4;
						list4 = list2;
						list2 = list5;
						List<CConditionExpression> list6 = list3;
						list3 = list;
						list = list6;
					}
				}
				rnEnd = num;
				// No operands fails. Two operands need exactly one operator. A single operand must
				// have no leftover operator, so "A and" with nothing after it fails.
				if (list.Count == 0)
				{
					result = null;
				}
				else if (list.Count == 2)
				{
					if (list2.Count != 1)
					{
						result = null;
					}
					else
					{
						CConditionExpression cConditionExpression2 = new CConditionExpression(list[0], list[1], list2[0], null, null, this.m_pOperatorProcessor);
						result = cConditionExpression2;
					}
				}
				else if (list2.Count != 0)
				{
					result = null;
				}
				else
				{
					result = list[0];
				}
			}
			return result;
		}

		/// <summary>
		/// Machine-wide scope, and the father of every state's scope tree.
		/// </summary>
		private CVariableDeclareTree m_pVariableDeclareTree;

		/// <summary>
		/// Registered states keyed by trimmed name, filled in Load's first pass.
		/// </summary>
		private SortedDictionary<string, CAiState> m_oMapState = new SortedDictionary<string, CAiState>();

		private CVariableDeclareMgr m_oVariableDeclareMgr = new CVariableDeclareMgr();

		private string m_strName;

		private string m_strInitStateName;

		private CActionMgr m_pActionMgr;

		private CConditionMgr m_pConditionMgr;

		/// <summary>
		/// Statements registered through AddStatement, keyed by line number.
		/// </summary>
		private SortedDictionary<uint, CStatement> m_oMapLineNum2Statement = new SortedDictionary<uint, CStatement>();

		/// <summary>
		/// Next line number. It is shared by while and if headers, exp and action statements, and
		/// if-branch condition expressions.
		/// </summary>
		private uint m_dwNextLineNum;

		/// <summary>
		/// Next sequence number. It is shared by every statement kind, including leaf condition
		/// statements.
		/// </summary>
		private uint m_dwNextStatementSeq;

		private uint m_dwNextSeqStatementBlockID;

		/// <summary>
		/// Collects the text of every string constant met while reading operands.
		/// </summary>
		private CStringTable m_oStringTable = new CStringTable();

		private IFileReader m_pFileReader;

		private COperatorProcessor m_pOperatorProcessor;
	}
}
