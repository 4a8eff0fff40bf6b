/*
 * Represents a script variable by scope, offset and depth, and reads or writes its value through
 * the Runtime captured when the expression executes; NamedVarExpr adds a name, while the base
 * always reports an empty one.
 */
namespace core.script.expression
{
	/// <summary>
	/// A wrapper expression that wraps any expression used whether as a L value or R value
	/// </summary>
	public class VarExpr : IExpression, statement.IStatement, ILValueExpr
	{
		public Runtime.EVarScope Scope { get; private set;}

		public int Offset { get; set; }

		public int Depth { get; set; }

		public Runtime Runtime { get; private set; }
		
		public VarExpr(Runtime.EVarScope scope, int offset, int depth)
		{
			Scope = scope;

			Offset = offset;

			Depth = depth;
		}

		public void Execute(Runtime rt)
		{
			// Value goes through this stored runtime, so Execute must run before Value is read or
			// written.
			Runtime = rt;
		}

		public virtual object Value
		{ 
			get
			{
				return Runtime.GetVar(this);
			}
			set
			{
				Runtime.SetVar(this, value);
			}
		}

		public virtual string Name 
		{ 
			get
			{
				return string.Empty;
			}
			protected set
			{

			}
		}
	}

	public class NamedVarExpr : VarExpr
	{
		public override string Name 
		{ 
			get;
			protected set;
		}

		public NamedVarExpr(string name, Runtime.EVarScope scope, int offset, int depth) : base(scope, offset, depth)
		{
			Name = name;
		}
	}
}
