/*
 * Arithmetic nodes of the script expression tree. Each operator node holds its operand
 * expressions, and Execute asks the Runtime to evaluate them into doubles through GetParam. The
 * result is kept in a field that Value returns boxed, so reading Value before Execute gives 0.
 * Constants do no work in Execute and return their stored number directly. The parameterless
 * constructors leave both operands null.
 */
namespace core.script.expression
{
    public class ConstArithExpr : IArithExpr
    {
        private double value;

        public ConstArithExpr(double value)
        {
            this.value = value;
        }

        public object Value { get { return value; } }

        public override string ToString()
        {
            return value.ToString();
        }

        public void Execute(Runtime rt)
        {
        }
    }

    public class NegativeExpr : IArithExpr
    {
        IExpression expr;
        double result;

        public NegativeExpr(IExpression expr)
        {
            this.expr = expr;
        }

        /// <summary>
        /// Holds the result of the last Execute, not a live negation of the operand.
        /// </summary>
        public object Value { get { return result; } }

        public void Execute(Runtime rt)
        {
            double rhs;
            rt.GetParam(expr, out rhs);
            result = -rhs;
        }
    }

    public class AddExpr : IArithExpr
    {
        private IExpression lhs, rhs;
        private double result;

        public AddExpr()
        {
        }

        public AddExpr(IExpression lhs, IExpression rhs)
        {
            this.lhs = lhs;
            this.rhs = rhs;
        }

        public object Value { get { return result; } }

        public void Execute(Runtime rt)
        {
            double lhs_value, rhs_value;
            rt.GetParam(lhs, out lhs_value);
            rt.GetParam(rhs, out rhs_value);

            result = lhs_value + rhs_value;
        }
    }

    public class SubExpr : IArithExpr
    {
        private IExpression lhs, rhs;
        private double result;

        public SubExpr()
        {
        }

        public SubExpr(IExpression lhs, IExpression rhs)
        {
            this.lhs = lhs;
            this.rhs = rhs;
        }

        public object Value { get { return result; } }

        public void Execute(Runtime rt)
        {
            double lhs_value, rhs_value;
            rt.GetParam(lhs, out lhs_value);
            rt.GetParam(rhs, out rhs_value);

            result = lhs_value - rhs_value;
        }
    }

    public class MulExpr : IArithExpr
    {
        private IExpression lhs, rhs;
        private double result;

        public MulExpr()
        {
        }

        public MulExpr(IExpression lhs, IExpression rhs)
        {
            this.lhs = lhs;
            this.rhs = rhs;
        }

        public object Value { get { return result; } }

        public void Execute(Runtime rt)
        {
            double lhs_value, rhs_value;
            rt.GetParam(lhs, out lhs_value);
            rt.GetParam(rhs, out rhs_value);

            result = lhs_value * rhs_value;
        }
    }

    public class DivExpr : IArithExpr
    {
        private IExpression lhs, rhs;
        private double result;

        public DivExpr()
        {
        }

        public DivExpr(IExpression lhs, IExpression rhs)
        {
            this.lhs = lhs;
            this.rhs = rhs;
        }

        public object Value { get { return result; } }

        /// <summary>
        /// Plain double division: a zero divisor gives positive or negative infinity, or NaN for
        /// 0/0, rather than an exception.
        /// </summary>
        public void Execute(Runtime rt)
        {
            double lhs_value, rhs_value;
            rt.GetParam(lhs, out lhs_value);
            rt.GetParam(rhs, out rhs_value);

            result = lhs_value / rhs_value;
        }
    }

    public class ModExpr : IArithExpr
    {
        private IExpression lhs, rhs;
        private double result;

        public ModExpr()
        {
        }

        public ModExpr(IExpression lhs, IExpression rhs)
        {
            this.lhs = lhs;
            this.rhs = rhs;
        }

        public object Value { get { return result; } }

        /// <summary>
        /// The C# remainder on doubles keeps the sign of the left operand: 7 % 3 is 1, -7 % 3 is -1
        /// and 7.5 % 2 is 1.5. A zero divisor gives NaN.
        /// </summary>
        public void Execute(Runtime rt)
        {
            double lhs_value, rhs_value;
            rt.GetParam(lhs, out lhs_value);
            rt.GetParam(rhs, out rhs_value);

            result = lhs_value % rhs_value;
        }
    }
}
