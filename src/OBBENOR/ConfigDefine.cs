/*
 * Static network settings: the compression algorithm name, the receive buffer size, the send
 * buffer bounds (up to 200 MiB) and the maximum protocol length (100 MiB).
 */
namespace OBBENOR
{
    public class ConfigDefine
    {
        //压缩算法
        public static string NETWORK_COMPRESS_ALGRITHM = "lz4";

        //接收缓存大小
        public static uint RECV_BUF_SIZE = 4096;

        //最小发送缓存大小  
        public static uint MIN_SEND_BUF_SIZE = 4096;

        //最大发送缓存大小
        public static uint MAX_SEND_BUF_SIZE = 200 * 1024 * 1024;

        //最大协议长度，防止包过大发送，这儿设为100M
        public static uint MAX_PROTOCOL_LEN = 100 * 1024 * 1024;
  
    }
}
