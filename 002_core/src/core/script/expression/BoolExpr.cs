/*
 * Boolean nodes of the script expression tree: constants, short-circuit And and Or, Not, and
 * CompareExpr, which compares the raw Values of two operands. As with the arithmetic nodes, each
 * stores its outcome in a field during Execute and exposes it boxed through Value. And, Or and Not
 * evaluate operands as bools through Runtime.GetParam. CompareExpr calls Execute on its operands
 * itself and coerces both to double when both can be converted.
 */
using System;
using System.Collections.Generic;

namespace core.script.expression
{
    public class ConstBoolExpr : IBoolExpr
    {
        bool value;

        public ConstBoolExpr(bool value)
        {
            this.value = value;
        }

        public object Value { get { return value; } }
        public void Execute(Runtime rt)
        {
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }

    public class AndExpr : IBoolExpr
    {
        IExpression lhs;
        IExpression rhs;
        bool result;

        public AndExpr(IExpression lhs, IExpression rhs)
        {
            this.lhs = lhs;
            this.rhs = rhs;
        }

        public object Value { get { return result; } }

        /// <summary>
        /// The result is reset first, so when the left side is false the method returns early
        /// without evaluating the right side at all. Any side effects of the right expression are
        /// then skipped.
        /// </summary>
        public void Execute(Runtime rt)
        {
            result = false;
            bool lv;
            rt.GetParam(lhs, out lv);
            if (!lv)
                return;

            bool rv;
            rt.GetParam(rhs, out rv);
            result = lv && rv;
        }
    }

    public class OrExpr : IBoolExpr
    {
        IExpression lhs;
        IExpression rhs;
        bool result;

        public OrExpr(IExpression lhs, IExpression rhs)
        {
            this.lhs = lhs;
            this.rhs = rhs;
        }

        public object Value { get { return result; } }

        /// <summary>
        /// Mirror of AndExpr: the result starts true, and a true left side returns before the right
        /// side is evaluated.
        /// </summary>
        public void Execute(Runtime rt)
        {
            result = true;
            bool lv;
            rt.GetParam(lhs, out lv);
            if (lv)
                return;

            bool rv;
            rt.GetParam(rhs, out rv);
            result = lv || rv;
        }
    }

    public class NotExpr : IBoolExpr
    {
        IExpression value;
        bool result;

        public NotExpr(IExpression condition)
        {
            this.value = condition;
        }

        public object Value { get { return result; } }

        public void Execute(Runtime rt)
        {
            bool v;
            rt.GetParam(value, out v);
            result = !v;
        }
    }

    public class CompareExpr : IBoolExpr
    {
        IExpression lhs;
        IExpression rhs;
        ECompareOperator op;
        bool result;

        public CompareExpr(ECompareOperator op, IExpression lhs, IExpression rhs)
        {
            this.op = op;
            this.lhs = lhs;
            this.rhs = rhs;
        }

        public object Value { get { return result; } }

        private bool IsBool(object o)
        {
            return (o is bool) || ((o is IExpression) && ((o as IExpression).Value is bool));
        }

        private bool IsNumber(object o)
        {
            if (o == null)
                return false;
            try
            {
                Convert.ToDouble(o);
                return true;
            }
            catch
            { }

            if (o is IExpression)
            {
                try
                {
                    Convert.ToDouble((o as IExpression).Value);
                    return true;
                }
                catch
                { }
            }
            return false;
        }

        private bool AsBool(object o)
        {
            if (o == null)
                return false;
            if (o is bool)
                return (bool)o;
            return (bool)((o as IExpression).Value);
        }

        /// <summary>
        /// Uses the same conversion order as IsNumber; a value that converts in neither way yields
        /// 0.
        /// </summary>
        private double AsNumber(object o)
        {
            double v = 0;
            try
            {
                v = Convert.ToDouble(o);
                return v;
            }
            catch
            { }

            if (o is IExpression)
            {
                try
                {
                    v = Convert.ToDouble((o as IExpression).Value);
                    return v;
                }
                catch
                { }
            }
            return v;
        }

        /// <summary>
        /// Both operands are executed every time; there is no short circuit.
        /// </summary>
        public void Execute(Runtime rt)
        {
            lhs.Execute(rt);
            rhs.Execute(rt);
            object lv = lhs.Value;
            object rv = rhs.Value;

            // Coercion happens only when both sides convert. So "10" compared with 9 becomes 10.0
            // against 9.0 and GT is true, whereas the two strings "10" and "9" stay strings and
            // compare as text, making "10" less than "9".
            if (IsNumber(lv) && IsNumber(rv))
            {
                lv = AsNumber(lv);
                rv = AsNumber(rv);
            }

            switch (op)
            {
                case ECompareOperator.LT:
                    result = (lv as IComparable).CompareTo(rv) < 0;
                    break;
                case ECompareOperator.LTEQ:
                    result = (lv as IComparable).CompareTo(rv) <= 0;
                    break;
                // After coercion both sides are boxed doubles, so 3 and "3" are equal. Without
                // coercion, Equals follows the runtime types, and two nulls count as equal.
                case ECompareOperator.EQ:
                    result = lv == null ? rv == null : lv.Equals(rv);
                    break;
                case ECompareOperator.NE:
                    result = lv == null ? rv != null : !lv.Equals(rv);
                    break;
                case ECompareOperator.GT:
                    result = (lv as IComparable).CompareTo(rv) > 0;
                    break;
                case ECompareOperator.GTEQ:
                    result = (lv as IComparable).CompareTo(rv) >= 0;
                    break;
                // A list never passes IsNumber, so lv keeps its own type here and List.Contains
                // uses Equals. An int 3 therefore does not match a double 3.0 stored in the list.
                case ECompareOperator.IN:
                    result = (rv as List<object>).Contains(lv);
                    break;
            }
        }
    }
}
