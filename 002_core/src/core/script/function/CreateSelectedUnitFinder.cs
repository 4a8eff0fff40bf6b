/*
 * Creates a finder around a single unit. Execute reads the unit and wraps it in a
 * SelectedUnitFinder, which Value returns.
 */
using core.script.expression;
using core.script.statement;
using OBBENOR;
using GameCore;
using core.unit;
using core.skill;
namespace core.script.function
{
	[Document(Name = "CreateSelectedUnitFinder", Prototype = "CreateSelectedUnitFinder(var $unit)",
		Description = "创建AI选中对象查找器",	Return = "查找器对象",
		Example = "CreateSelectedUnitFinder($caster)")]
	public class CreateSelectedUnitFinder : IFunction
	{
		private IExpression[] parameters;
		private IUnitFinder finder;

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 1)
			{
				return false;
			}

			this.parameters = parameters;

			return true;
		}

		public void Execute(Runtime rt)
		{
			CUnit unit;
			rt.GetParam(parameters[0], out unit);
			
			// Unlike CreateSceneUnitFinder, the unit itself is handed to the finder rather than
			// its scene.
			this.finder = new SelectedUnitFinder(unit);
		}

		#region IExpression Members

		public object Value
		{
			get { return this.finder; }
		}

		#endregion
	}
}
