namespace core.script.expression
{
	/// <summary>
	/// An expression whose Value is a bool.
	/// </summary>
	public interface IBoolExpr : IExpression
	{
	}
}
