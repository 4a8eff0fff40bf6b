/*
 * Lists comparison operators for script expressions, numbered from LT at 0 to IN at 6.
 */
namespace core.script.expression
{
	public enum ECompareOperator
	{
		LT,
		LTEQ,
		EQ,
		NE,
		GT,
		GTEQ,
		IN,
	}
}
