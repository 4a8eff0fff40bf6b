namespace core.script.expression
{
	/// <summary>
	/// An expression whose Value is a number (double).
	/// </summary>
	public interface IArithExpr : IExpression
	{
	}
}
