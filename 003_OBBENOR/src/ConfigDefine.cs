/*
 * Holds network limits as public static fields that are not const or readonly, so any code can
 * change them at run time; for example, MAX_SEND_BUF_SIZE is 200 * 1024 * 1024 = 209715200.
 */
namespace OBBENOR
{
    public class ConfigDefine
    {
        // 标准协议相关配置：默认使用lz4压缩方式
        public static string NETWORK_COMPRESS_ALGRITHM = "lz4";

        // 游戏网络相关配置：
        // 单次接收数据的最大值
        public static uint RECV_BUF_SIZE = (4 * 1024);

        // 单次发送数据的最大值
        public static uint MIN_SEND_BUF_SIZE = (4 * 1024);

        // 发送缓存的最大值
        public static uint MAX_SEND_BUF_SIZE = (200 * 1024 * 1024);

        // 单个协议最大值：
        public static uint MAX_PROTOCOL_LEN = (100 * 1024 * 1024);
    }
}
