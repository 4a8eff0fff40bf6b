namespace core.script.statement
{
	/// <summary>
	/// 真正意义的脚本
	/// </summary>
	public interface IStatement
	{
		/// <summary>
		/// Runs against the given runtime, which holds the state the script reads and changes.
		/// </summary>
		void Execute(Runtime rt);
	}
}
