/*
 * Shared constants and contracts for the OBBENOR namespace: kinds of statement, control step,
 * operator and variable, a header read state, a file reading interface, and a delegate for
 * creating cache objects.
 */
namespace OBBENOR
{
	public enum EStatementType
	{
		EST_EXP = 0,
		EST_IF,
		EST_WHILE,
		EST_ACTION,
		EST_CONDITION,
		/// <summary>
		/// EST_TOTAL equals the number of statement kinds before it, which is 5.
		/// </summary>
		EST_TOTAL,
	};

	public enum ECtrlStatementType
	{
		ECST_GENERNAL = 0,
		ECST_RETURN,
		ECST_BREAK,
		ECST_CONTINUE,
		ECST_SWITCHSTATE,
		ECST_SYNCSLEEP,
		ECST_ASYNCSLEEP,
		ECST_SYNCWAIT,
		ECST_ASYNCWAIT,
		ECST_TOTAL,
	};

	public enum EOperatorID
	{
		EO_INVALID = 0,

		EO_ADD = 1,
		EO_SUB = 2,
		EO_MULTIPLY = 3,
		EO_DIV = 4,
		EO_MOD = 5,
		EO_AND = 6,
		EO_OR = 7,
		EO_NOT = 8,
		EO_GREATER = 9,
		EO_GREATER_OR_EQUAL = 10,
		EO_LESS = 11,
		EO_LESS_OR_EQUAL = 12,
		EO_EQUAL = 13,
		EO_NOT_EQUAL = 14,
		EO_ASSIGN = 15,
		/// <summary>
		/// EO_INVALID takes 0, so valid operator IDs run from 1 to 15, and EO_COUNT is 16.
		/// </summary>
		EO_COUNT = 16,
	};

	public enum EVariableType
	{
		EVT_NUMBER = 0,
		EVT_STRING,
		EVT_COUNT,
	}

	internal enum EReadHeader
	{
		ERH_UNREAD = 0,
		ERH_READING = 1,
		ERH_READED = 2,
	}

	public interface IFileReader
	{
		string ReadFile(string strPath);
		bool ReadOctetsFile(string strFilePath, IOctetsStream roOctetsStream);
		System.IO.FileStream OpenFile(string strFilePath);
		int ReadFile(System.IO.FileStream oFile,int nOffset, byte[] aBuf, int nFrom, int nLen);
		void CloseFile(System.IO.FileStream oFile);
	}

	public delegate object CreateCacheObj();
}
