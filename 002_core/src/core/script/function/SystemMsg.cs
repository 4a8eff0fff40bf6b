/*
 * Script function that shows a text on screen through a unit's UnitAiMgr and returns that text
 * through Value. Execute resets the text to an empty string first, and isBlue starts as false
 * before the arguments are read.
 */
using core.script.expression;
using GameCore;
using core.process;
using core.unit;
using OBBENOR;

namespace core.script.function
{
    [Document(Name = "SystemMsg", Prototype = "SystemMsg(var $unit, var $text, var $isBlue)",
        Description = "让目标显示文字", Parameters = "unit: 目标, text: 需要显示的文字, isBlue: 是否显示蓝色，默认红色",
        Example = "SystemMsg($caster, \"Hello\", true)", Return = "文字字符串")]
    public class SystemMsg : IFunction
    {
		#region IFunction 成员

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 2 && parameters.Length != 3)
				return false;

			this.parameters = parameters;
			return true;
		}

		#endregion
		#region IExpression 成员

		public object Value
		{
			get { return msg; }
		}
		#endregion

		public void Execute(Runtime rt)
		{
			msg = "";

			CUnit unit = null;
			bool isBlue = false;
			rt.GetParams(parameters, ref unit, ref msg, ref isBlue);
			// A unit without a UnitAiMgr shows nothing, but Value still returns the text that was
			// read.
			if (unit != null && unit.UnitAiMgr != null)
			{
				unit.UnitAiMgr.PlayTextOnScreen(msg, isBlue);
			}
		}

		private IExpression[] parameters;
		private string msg;
    }
}
