/*
 * Lets a script call a reflected constructor. The wrapper is built from a ConstructorInfo and its
 * parameter types, and Init stores the argument expressions. Each Execute evaluates the arguments,
 * converts each one to its declared type, invokes the constructor and keeps the new object for
 * Value.
 */
using System;
using System.Reflection;
using core.script.expression;
using core.script.statement;
using System.Collections.Generic;

namespace core.script.function
{
	/// <summary>
	/// Wrapper around constructor function members
	/// </summary>
	public class ConstructorWrapper : IFunction
	{
		private ConstructorInfo ctor;
		private IExpression[] parameters;
		private Type[] paramTypes;
		private object result;

		/// <summary>
		/// The parameterless constructor always throws, so every instance has to be made with a
		/// ConstructorInfo.
		/// </summary>
		public ConstructorWrapper() { throw new Exception("Cannot use this directly!"); }
		public ConstructorWrapper(ConstructorInfo ctor, Type[] paramTypes)
		{
			this.ctor = ctor;
			this.paramTypes = paramTypes;
		}


		/// <summary>
		/// Initialize expression metadata
		/// </summary>
		public bool Init(IExpression[] parameters)
		{
			this.parameters = parameters;
			return true;
		}

		#region IExpression Members

		public object Value
		{
			get { return result; }
		}

		#endregion

		#region IStatement members

		/// <summary>
		/// Execute the expression
		/// </summary>
		public void Execute(Runtime rt)
		{
			List<object> realParams = new List<object>();
			// With null or empty parameters the constructor is invoked with an empty argument
			// array.
			if (parameters != null && parameters.Length > 0)
			{
				int i = 0;
				foreach (IExpression exp in parameters)
				{
					object param;
					rt.GetParam(exp, out param);
					// Argument i is converted to paramTypes[i]; for example, a script value 3.0
					// for an Int32 parameter becomes 3.
					realParams.Add(Convert.ChangeType(param, paramTypes[i++]));
				}
			}

			result = ctor.Invoke(realParams.ToArray());
		}

		#endregion
	}
}
