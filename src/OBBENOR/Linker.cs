/*
 * Drives one outbound TCP link per CTcpLinker through three reusable SocketAsyncEventArgs for
 * connect, receive and send, and reports events to the owning CTcpProcessor by link ID. Init
 * optionally arms a connect timer and starts an asynchronous connect. On success the processor is
 * told, a receive loop starts and queued data is flushed. The receive loop re-posts after each
 * chunk until it gets zero bytes or an error, which reports OnClose and closes the socket. Send
 * queues bytes in a pipe and, once connected, keeps at most one send in flight, guarded by
 * m_bSending. Each send completion discards the sent bytes and posts again while more remain.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace OBBENOR
{
  /**
   * @brief TCP连接超时的定时器
   */
  class CConnectTimer : CTimer
  {
    private CTcpProcessor m_pTcpProcessor;
    private uint m_dwTcpLinkID;

    public CConnectTimer(CTcpProcessor pTcpProcessor, uint dwTcpLinkID)
    {
      m_pTcpProcessor = pTcpProcessor;
      m_dwTcpLinkID = dwTcpLinkID;
    }

    public override void OnTimer()
    {
      // Closes through the processor by link ID rather than touching the linker directly.
      m_pTcpProcessor.Close(m_dwTcpLinkID, false);
    }
  }

  /**
   * @brief 关闭TCP连接的定时器
   */
  class CCloseTcpLinkTimer : CTimer
  {
    public uint m_dwTcpLinkID;
    public CTcpProcessor m_pTcpProcessor;

    public CCloseTcpLinkTimer()
    {
      m_dwTcpLinkID = 0;
      m_pTcpProcessor = null;
    }

    public override void OnTimer()
    {
      // Below 10 triggers the close is requested with false; from the tenth trigger on, it is
      // requested with true.
      if (GetTriggerCount() >= 10)
      {
        m_pTcpProcessor.Close(m_dwTcpLinkID, true);
      }
      else
      {
        m_pTcpProcessor.Close(m_dwTcpLinkID, false);
      }
    }
  }

  /**
   * @brief TCP连接器
   */
  class CTcpLinker
  {
    private uint m_dwTcpLinkID;
    private CThreadLock m_pSocketLock;
    private IPEndPoint m_oRemotePoint;
    private Socket m_oSocket;
    private bool m_bConnected;
    private CSafeMemPipe m_oSendBuf;
    private SocketAsyncEventArgs m_stRecvSocketAsyncEventArg;
    private SocketAsyncEventArgs m_stSendSocketAsyncEventArg;
    private SocketAsyncEventArgs m_stConnectSocketAsyncEventArg;
    private byte[] m_pRecvBuf;
    private CThreadLock m_pReadSendBufLock;

    private CTcpProcessor m_pTcpProcessor;

    public CCloseTcpLinkTimer m_pCloseTcpLinkTimer;
    /// <summary>
    /// True while a SendAsync is outstanding. _PostSend tests and sets it under m_pReadSendBufLock,
    /// and _OnSend clears it.
    /// </summary>
    public bool m_bSending;

    private CConnectTimer m_pConnectTimer;

    public CTcpLinker()
    {

    }

    public bool Init(CTcpProcessor pTcpProcessor, uint dwTcpLinkID, uint dwRemoteIP, ushort wRemotePort, uint dwMsecTimerOut)
    {
      try
      {
        m_pCloseTcpLinkTimer = null;
        // The long IPEndPoint constructor builds an IPv4 address, so the socket created next is
        // IPv4.
        m_oRemotePoint = new IPEndPoint((long)dwRemoteIP, wRemotePort);
        m_oSocket = new Socket(m_oRemotePoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
        m_bConnected = false;

        m_oSendBuf = new CSafeMemPipe();
        m_oSendBuf.Init(ConfigDefine.MIN_SEND_BUF_SIZE, ConfigDefine.MAX_SEND_BUF_SIZE, true);
        m_pReadSendBufLock = new CThreadLock();

        m_pSocketLock = new CThreadLock();

        m_bSending = false;

        m_stRecvSocketAsyncEventArg = new SocketAsyncEventArgs();
        m_stRecvSocketAsyncEventArg.Completed += IO_Completed;
        // Each args object is reused for every operation of its kind, and IO_Completed matches
        // them by identity, so the three must stay separate objects.
        m_stRecvSocketAsyncEventArg.UserToken = this;

        m_stSendSocketAsyncEventArg = new SocketAsyncEventArgs();
        m_stSendSocketAsyncEventArg.Completed += IO_Completed;
        m_stSendSocketAsyncEventArg.UserToken = this;

        m_stConnectSocketAsyncEventArg = new SocketAsyncEventArgs();
        m_stConnectSocketAsyncEventArg.Completed += IO_Completed;
        m_stConnectSocketAsyncEventArg.UserToken = this;
        m_stConnectSocketAsyncEventArg.RemoteEndPoint = new System.Net.IPEndPoint((long)dwRemoteIP, wRemotePort); ;

        m_pTcpProcessor = pTcpProcessor;
        m_pRecvBuf = new byte[ConfigDefine.RECV_BUF_SIZE];
        m_dwTcpLinkID = dwTcpLinkID;
        m_pConnectTimer = null;

        // UInt32.MaxValue means no connect timeout. Otherwise the timer is armed before
        // connecting, so a connect that never completes still gets closed through the processor.
        if (dwMsecTimerOut != UInt32.MaxValue)
        {
          m_pConnectTimer = new CConnectTimer(m_pTcpProcessor, m_dwTcpLinkID);
          m_pTcpProcessor.GetTimerMgr().SetTimer(m_pConnectTimer, "connect timer", dwMsecTimerOut, 1, 0);
        }

        m_pSocketLock.Lock();

        // A false return means the connect finished synchronously and Completed will not be
        // raised, so _OnConnect is called directly once the lock is released.
        if (m_oSocket.ConnectAsync(m_stConnectSocketAsyncEventArg) == false)
        {
          m_pSocketLock.UnLock();
          _OnConnect();
        }
        else
        {
          m_pSocketLock.UnLock();
        }
      }
      catch (Exception)
      {
        return false;
      }

      return true;
    }

    public int SendBufRemain()
    {
      return m_oSendBuf.Size();
    }

    private void IO_Completed(object sender, SocketAsyncEventArgs e)
    {
      // Runs on the completion thread. A completion is handled only when it comes from the
      // matching args object, and any other operation throws.
      switch (e.LastOperation)
      {
        case SocketAsyncOperation.Receive:
          if (e == m_stRecvSocketAsyncEventArg)
          {
            _OnReceive();
          }
          break;

        case SocketAsyncOperation.Send:
          if (e == m_stSendSocketAsyncEventArg)
          {
            _OnSend();
          }
          break;

        case SocketAsyncOperation.Connect:
          if (e == m_stConnectSocketAsyncEventArg)
          {
            _OnConnect();
          }
          break;

        default:
          throw new ArgumentException("The last operation completed on the socket was not a receive or send");
      }
    }

    public void UnInit()
    {
      // Both timers are killed before the socket is closed.
      m_pTcpProcessor.GetTimerMgr().KillTimer(m_pCloseTcpLinkTimer);
      m_pTcpProcessor.GetTimerMgr().KillTimer(m_pConnectTimer);

      m_pConnectTimer = null;

      _Close();
    }

    private void _PostSend()
    {
      m_pReadSendBufLock.Lock();
      // If a send is already outstanding, its completion in _OnSend posts whatever has been queued
      // since.
      if (true == m_bSending)
      {
        m_pReadSendBufLock.UnLock();
        return;
      }

      // Bytes leave the pipe only through Discard in _OnSend, after the socket reports how many
      // went out.
      ArraySegment<byte> SendArray = m_oSendBuf.TryFirstSerialRead();

      if (SendArray.Count == 0 || SendArray.Array == null)
      {
        m_pReadSendBufLock.UnLock();
        return;
      }

      // The flag is set before the lock is released, so a concurrent Send cannot start a second
      // send on the same args object.
      m_bSending = true;
      m_pReadSendBufLock.UnLock();

      m_pSocketLock.Lock();
      if (m_oSocket != null)
      {
        m_stSendSocketAsyncEventArg.SetBuffer(SendArray.Array, SendArray.Offset, SendArray.Count);

        bool willRaiseEvent = m_oSocket.SendAsync(m_stSendSocketAsyncEventArg);
        m_pSocketLock.UnLock();
        if (!willRaiseEvent)
        {
          this._OnSend();
        }
      }
      else
      {
        m_pSocketLock.UnLock();
      }
    }

    private void _PostRecv()
    {
      // The whole receive buffer is offered each time.
      m_stRecvSocketAsyncEventArg.SetBuffer(m_pRecvBuf, 0, m_pRecvBuf.Length);

      m_pSocketLock.Lock();
      if (m_oSocket != null)
      {
        bool willRaiseEvent = m_oSocket.ReceiveAsync(m_stRecvSocketAsyncEventArg);
        m_pSocketLock.UnLock();
        if (!willRaiseEvent)
        {
          this._OnReceive();
        }
      }
      else
      {
        m_pSocketLock.UnLock();
      }
    }

    private void _Dispose()
    {
      _Close();
    }

    private void _OnReceive()
    {
      // Zero bytes means the peer closed the connection. Either that or an error reports OnClose
      // and closes the socket, which ends the receive loop.
      if (m_stRecvSocketAsyncEventArg.BytesTransferred == 0 || m_stRecvSocketAsyncEventArg.SocketError != SocketError.Success)
      {
        m_pTcpProcessor.OnClose(m_dwTcpLinkID);
        _Dispose();

        return;
      }
      else
      {
        m_pTcpProcessor.OnRecv(m_dwTcpLinkID, m_pRecvBuf, m_stRecvSocketAsyncEventArg.BytesTransferred);
        // Re-posting only after OnRecv returns keeps m_pRecvBuf from being overwritten while the
        // processor reads it. A synchronous completion re-enters _OnReceive directly.
        _PostRecv();
      }
    }

    public bool Send(byte[] pData, int nLen)
    {
      if (pData == null || nLen == 0)
      {
        return false;
      }

      // Once a close timer has been attached, new data is refused.
      if (m_pCloseTcpLinkTimer != null)
	  {
        return false;
	  }

      bool bRet = m_oSendBuf.Write(pData, nLen);

      if (bRet == false)
      {
        return false;
      }

      // Before the link connects, data only queues; _OnConnect calls _PostSend to flush it.
      if (m_bConnected == true)
      {
        _PostSend();
      }

      return true;
    }

    private void _OnSend()
    {
      if (m_stSendSocketAsyncEventArg.SocketError != SocketError.Success)
      {
        m_pTcpProcessor.OnClose(m_dwTcpLinkID);
        _Dispose();

        return;
      }

      bool bDiscardRet = m_oSendBuf.Discard(m_stSendSocketAsyncEventArg.BytesTransferred);
      m_bSending = false;

      if (m_oSendBuf.TryFirstSerialRead().Count > 0)
      {
        _PostSend();
      }
    }

    private bool _Close()
    {
      m_pSocketLock.Lock();
      if (m_oSocket != null)
      {
        try
        {
          m_oSocket.Close();
        }
        catch (Exception)
        {
        }
        // Close exceptions are ignored. Nulling the field makes later posts and closes do nothing.
        m_oSocket = null;
      }
      m_pSocketLock.UnLock();

      return true;
    }

    private void _OnConnect()
    {
      if (m_stConnectSocketAsyncEventArg.SocketError == SocketError.Success)
      {
        // OnConnect is reported before receiving starts, so the processor learns of the link
        // before any OnRecv for it.
        m_pTcpProcessor.OnConnect(m_dwTcpLinkID);

        m_bConnected = true;
        _PostRecv();
        _PostSend();
      }
      else
      {
        m_pTcpProcessor.OnClose(m_dwTcpLinkID);
        _Dispose();
      }
    }

    public uint TcpLinkID
    {
      get { return m_dwTcpLinkID; }
    }

    public IPEndPoint RemotePoint
    {
      get { return m_oRemotePoint; }
    }

    public CConnectTimer ConnectTimer
    {
      get { return m_pConnectTimer; }
      set { m_pConnectTimer = value; }
    }
  }
}
