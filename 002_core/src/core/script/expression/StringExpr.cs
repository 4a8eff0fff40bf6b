/*
 * Literal string node: Execute does nothing, Value returns the stored text, and IsIDString carries
 * the flag given at construction. Two StringExpr instances are equal when their text is equal, and
 * the hash code comes from the text, so they work by content as dictionary keys.
 */
using System;

namespace core.script.expression
{
    public class StringExpr : IExpression, IEquatable<StringExpr>
    {
        private string value;

        public bool IsIDString { get; private set; }

        public StringExpr(string value, bool isID = false)
        {
            this.value = value;
            this.IsIDString = isID;
        }

        public object Value { get { return value; } }

        public void Execute(Runtime rt)
        {
        }

        public override string ToString()
        {
            return value;
        }

        public bool Equals(StringExpr other)
        {
            return this.value == other.value;
        }

        public override bool Equals(object obj)
        {
            return obj is StringExpr && Equals(obj as StringExpr);
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }
    }
}
