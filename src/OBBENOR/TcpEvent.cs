/*
 * Holds one TCP event: its type, its link ID, and a receive buffer with size and used counts.
 */
using System;

namespace OBBENOR
{
  /**
   * @brief TCP事件类
   */
  class CTcpEvent
  {
    public ETcpEventType m_eTcpEventType;
    public uint m_dwTcpLinkID;
    public Byte[] m_RecvBuf;
    public uint m_dwRecvSize;
    public uint m_dwRecvUsed;
  }
}
