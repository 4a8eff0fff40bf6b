/*
 * Log levels are distinct bits 1, 2, 4 and 8, so they can be combined.
 */
namespace OBBENOR
{
    public enum ELogLevel
    {
	    // 日志
	    ELL_BEGIN = 0,
	    ELL_DBG = 0x1,
	    ELL_INF = 0x2,
	    ELL_WRN = 0x4,
	    ELL_CRI = 0x8,
	    ELL_COUNT = 9
    };

    public enum ELogType
    {
        ELType_COMMON = 0x1
    }
}
