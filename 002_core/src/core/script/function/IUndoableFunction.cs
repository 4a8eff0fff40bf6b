using System;

namespace core.script.function
{
	/// <summary>
	/// 抽象的状态改变事件
	/// </summary>
	public interface IUndoableFunction :
		IFunction, ICloneable
	{
		/// <summary>
		/// 正向执行状态改变
		/// </summary>
		void Do(Runtime rt);

		/// <summary>
		/// 逆向执行状态改变
		/// </summary>
		void Undo(Runtime rt);
	}
}
