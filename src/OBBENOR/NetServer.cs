/*
 * Static factory pair for the server processor. Destroy ignores null, calls UnInit, then clears
 * the caller's reference.
 */
namespace OBBENOR
{
  /**
   * @brief 服务器端入口单件类
   */
  public class NetServer
  {
    public NetServer()
    {                        
    }

    public static INetServerProcessor CreateNetServerProcessor()
    {
      return new CNetServerProcessor();
    }

    public static void DestroyNetServerProcessor(ref INetServerProcessor pNetServerProcessor)
    {
      if (pNetServerProcessor == null)
      {
        return;
      }
      
      pNetServerProcessor.UnInit();
      pNetServerProcessor = null;
    }
  }
}
