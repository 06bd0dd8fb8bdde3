/*
 * Creates a CTcpProcessor; destroy only clears the caller's reference and calls no teardown.
 */
namespace OBBENOR
{
  /**
   * @brief 网络模块入口单件类
   */
  public static class Network
  {
    public static ITcpProcessor CreateTcpProcessor()
    {
      return new CTcpProcessor();
    }

    public static void DestroyTcpProcessor(ref ITcpProcessor pTcpProcessor)
    {
      pTcpProcessor = null;            
    }
  }
}
