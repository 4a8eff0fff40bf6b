/*
 * Creates a unit finder scoped to a unit's scene. Execute reads the unit and builds a
 * SceneUnitFinder over unit.Scene, which Value returns.
 */
using core.script.expression;
using core.script.statement;
using OBBENOR;
using GameCore;
using core.unit;
using core.skill;
namespace core.script.function
{
	[Document(Name = "CreateSceneUnitFinder", Prototype = "CreateSceneUnitFinder(var $unit)",
		Description = "创建场景查找器",	Return = "查找器对象",
		Example = "CreateSceneUnitFinder($caster)")]
	public class CreateSceneUnitFinder : IFunction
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
			
			// Only the unit's Scene is used; the unit itself is not passed to the finder.
			this.finder = new SceneUnitFinder(unit.Scene);
		}

		#region IExpression Members

		public object Value
		{
			get { return this.finder; }
		}

		#endregion
	}
}
