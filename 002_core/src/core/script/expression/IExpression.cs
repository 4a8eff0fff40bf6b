/*
 * Declares expressions, which are statements with a readable Value, and write-only ILValueExpr
 * targets.
 */
using System;

namespace core.script.expression
{
	public interface IExpression :
		statement.IStatement
	{
		Object Value { get; }
	}

	public interface ILValueExpr
	{
		Object Value { set; }
	}
}
