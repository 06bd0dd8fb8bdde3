/*
 * Frames outgoing protocol messages and splits incoming bytes back into whole messages for a
 * CProtocolProcessor. The session-id Send overloads write an 8-byte header into one reused stream:
 * an id word with flag bits, then a length word. The body follows, and the frame goes to the
 * stream-level Send, which checks size, compresses the body, encrypts the whole frame and hands it
 * to the network processor. _OnRecv does the reverse: it buffers bytes across calls in the
 * processor's receive stream until a header and its full body are present, then decompresses,
 * strips the session id and sequence, and dispatches to a protocol, RPC or Lua handler. Stream
 * links instead use a bare 4-byte length prefix and deliver raw payloads.
 */
using System;
using System.Collections.Generic;

namespace OBBENOR
{
	/// <summary>
	/// 协议格式处理器.
	/// </summary>
	internal class CProtocolFormatProcessor : IProtocolFormatProcessor
	{
		/// <summary>
		/// Created on first use from the caller's net server processor, then cleared and reused by
		/// every Send on this instance, so a frame must be fully sent before the next Send starts
		/// building.
		/// </summary>
		private IOctetsStream m_oSendStream = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="OBBENOR.CProtocolFormatProcessor"/> class.
		/// </summary>
		public CProtocolFormatProcessor()
		{

		}

		/// <summary>
		/// Send the specified qwSessionID, pProtocolProcessor, dwProtocolID, roOctetsStream and dwPtcSeq.
		/// </summary>
		/// <param name="qwSessionID">Qw session I.</param>
		/// <param name="pProtocolProcessor">协议处理器.</param>
		/// <param name="dwProtocolID">协议号.</param>
		/// <param name="roOctetsStream">发送缓冲区.</param>
		/// <param name="dwPtcSeq">协议发送序列.</param>
		public bool Send(UInt64 qwSessionID, CProtocolProcessor pProtocolProcessor, UInt32 dwProtocolID, IOctetsStream roOctetsStream, UInt32 dwPtcSeq)
		{
			if (m_oSendStream == null)
			{
				m_oSendStream = pProtocolProcessor.GetNetServerProcessor().CreateOctetsStream();
			}
            // Drops the previous frame; without it the old bytes would precede the new header.
            m_oSendStream.Clear();
		
			// marshal ptcid
			UInt32 dwCodeProtocolID = dwProtocolID;
			if (0 != qwSessionID){
				// The high bit tells the receiver that an 8-byte session id starts the body, and
				// 0x20000000 that a 4-byte sequence follows it; e.g. id 0x105 with both set is
				// sent as 0xA0000105, and _OnRecv strips both bits again.
				dwCodeProtocolID |= 0x80000000;
			}
			if(0 != dwPtcSeq){
				dwCodeProtocolID |= 0x20000000;
			}
			m_oSendStream.Marshal(dwCodeProtocolID);
	
			// mashal len
			UInt32 dwLenPos = m_oSendStream.Size();
			// A zero placeholder at offset 4 reserves the length word, which is patched once the
			// body size is known.
			UInt32 dwLenValue = 0;
			m_oSendStream.Marshal(dwLenValue);

			// marshal data
			UInt32 dwCurStreamSize = m_oSendStream.Size();

            // Session id then sequence, in this order, because _OnRecv reads them back in the same
            // order before the payload.
            if (0 != qwSessionID) {
                m_oSendStream.Marshal(qwSessionID);
            }
			if(0 != dwPtcSeq){
				m_oSendStream.Marshal(dwPtcSeq);
			}
			m_oSendStream.PushBack(roOctetsStream.Data(), roOctetsStream.Size());

			// set len
            dwLenValue = m_oSendStream.Size() - dwCurStreamSize;
			// The length counts only bytes after the 8-byte header; e.g. session id, sequence and
			// a 20-byte payload give 8 + 4 + 20 = 32.
			bool bRes = m_oSendStream.Set(dwLenPos, dwLenValue);
			
			// send
			return Send(pProtocolProcessor, m_oSendStream);
		}

		/// <summary>
		/// Send the specified qwSessionID, pProtocolProcessor, dwProtocolID, roProtocolData and dwPtcSeq.
		/// </summary>
		/// <param name="qwSessionID">Qw session I.</param>
		/// <param name="pProtocolProcessor">协议处理器.</param>
		/// <param name="dwProtocolID">协议号.</param>
		/// <param name="roProtocolData">Ro protocol data.</param>
		/// <param name="dwPtcSeq">协议发送序列.</param>
		public bool Send(UInt64 qwSessionID, CProtocolProcessor pProtocolProcessor, UInt32 dwProtocolID, CData roProtocolData, UInt32 dwPtcSeq)
		{
			if (m_oSendStream == null)
			{
				m_oSendStream = pProtocolProcessor.GetNetServerProcessor().CreateOctetsStream();
			}
			m_oSendStream.Clear();

			// marshal ptcid
			UInt32 dwCodeProtocolID = dwProtocolID;
			if (0 != qwSessionID){
				dwCodeProtocolID |= 0x80000000;
			}
			if(0 != dwPtcSeq){
				dwCodeProtocolID |= 0x20000000;
			}
			m_oSendStream.Marshal(dwCodeProtocolID);
			
			// mashal len
			UInt32 dwLenPos = m_oSendStream.Size();
			UInt32 dwLenValue = 0;
			m_oSendStream.Marshal(dwLenValue);

			// marshal data
			UInt32 dwCurStreamSize = m_oSendStream.Size();
            if (0 != qwSessionID) {
                m_oSendStream.Marshal(qwSessionID);
            }
			if(0 != dwPtcSeq){
				m_oSendStream.Marshal(dwPtcSeq);
			}
			// Same frame as the raw-bytes overload, except the body is written by the CData's own
			// marshalling.
			m_oSendStream.Marshal(roProtocolData);

			// set len
            dwLenValue = m_oSendStream.Size() - dwCurStreamSize;
			bool bRes = m_oSendStream.Set(dwLenPos, dwLenValue);
			
			// send
			return Send(pProtocolProcessor, m_oSendStream);
		}

		/// <summary>
		/// Send the specified pProtocolProcessor and strStream.
		/// </summary>
		/// <param name="pProtocolProcessor">Protocol processor.</param>
		/// <param name="strStream">String stream.</param>
		public bool Send(CProtocolProcessor pProtocolProcessor, Byte[] strStream)
		{
			if (m_oSendStream == null)
			{
				m_oSendStream = pProtocolProcessor.GetNetServerProcessor().CreateOctetsStream();
			}
			m_oSendStream.Clear();
			// Only a 4-byte length prefix and payload, matching the stream-link branch of _OnRecv;
			// this path skips compression, encryption and the size limit and goes straight to the
			// network.
			m_oSendStream.Marshal((UInt32)strStream.Length);
			m_oSendStream.PushBack(strStream);
			return pProtocolProcessor.m_pNetServerProcessor.Send(pProtocolProcessor.m_pPeerLink.GetTcpLinkID(), m_oSendStream.Data(), (Int32)m_oSendStream.Size());
		}

		/// <summary>
		/// Send the specified pProtocolProcessor and roSendStream.
		/// </summary>
		/// <param name="pProtocolProcessor">协议处理器.</param>
		/// <param name="roSendStream">协议缓冲区.</param>
		public bool Send(CProtocolProcessor pProtocolProcessor, IOctetsStream roSendStream)
		{
			// Anything shorter than the 8-byte header is not a frame and is refused.
			if (roSendStream.Size() < 8)
			{
				return false;
			}
            // The body limit is checked on the uncompressed size first.
            if (roSendStream.Size() - 8 > ConfigDefine.MAX_PROTOCOL_LEN)
            {
                return false;
            }

			if (pProtocolProcessor.m_bCompress == true)
			{
				// The body is copied out to the processor's send buffer because the compressed
				// output is written back into the same stream at offset 8; the buffer only grows
				// and is reused across sends.
				UInt32 dwUnCompressLen = roSendStream.Size() - 8;
                if (pProtocolProcessor.m_pSendBuf == null || pProtocolProcessor.m_pSendBuf.Length < dwUnCompressLen)
                {
                    pProtocolProcessor.m_pSendBuf = new byte[dwUnCompressLen];
                }
                System.Array.Copy(roSendStream.Data(), 8, pProtocolProcessor.m_pSendBuf, 0, dwUnCompressLen);

                // Reserves room for output larger than the input; e.g. a 100-byte body reserves
                // 700 bytes.
                UInt32 dwCompressLenEst = 2*dwUnCompressLen+500;
                roSendStream.Resize(dwCompressLenEst);
                Int32 nCompressLen = pProtocolProcessor.m_pCompressor.Compress(pProtocolProcessor.m_pSendBuf, 0, (Int32)dwUnCompressLen, roSendStream.Data(), 8);
                // Trims to header plus compressed bytes, then rewrites the length word so the
                // receiver's length counts compressed bytes.
                roSendStream.Resize((UInt32)(nCompressLen + 8));
                roSendStream.Set(4, nCompressLen);
			}

			if (pProtocolProcessor.m_bSecurity == true)
			{
				// Encryption runs after compression and covers the header too, which is why
				// _OnRecv decrypts the raw input before reading any header.
				pProtocolProcessor.m_pEncryptor.Update(roSendStream.Data(), roSendStream.Size());
			}

			// send
            if (roSendStream.Size() - 8 > ConfigDefine.MAX_PROTOCOL_LEN)
            {
                // Checked again because compression can make the body larger than it was.
                return false;
            }
			return pProtocolProcessor.m_pNetServerProcessor.Send(pProtocolProcessor.m_pPeerLink.GetTcpLinkID(), roSendStream.Data(), (Int32)roSendStream.Size());
		}
		
		/// <summary>
		/// Callback Recv the specified pProtocolProcessor, pData, nInputBeginIndex, nInputLen and bNeedDecrypt.
		/// </summary>
		/// <param name="pProtocolProcessor">协议处理器</param>
		/// <param name="pData">数据.</param>
		/// <param name="nInputBeginIndex">输入开始下标.</param>
		/// <param name="nInputLen">输入长度.</param>
		/// <param name="bNeedDecrypt">是否需要解密.</param>
		public void _OnRecv(CProtocolProcessor pProtocolProcessor, Byte[] pData, Int32 nInputBeginIndex, Int32 nInputLen, bool bNeedDecrypt)
	    {
			// These track the part of pData not yet consumed; both advance after each complete
			// packet so several packets in one read are handled by the loop below.
			Int32 nBeginIndex = nInputBeginIndex;
			Int32 nLenLeft = nInputLen;
			// for tcp stream
			if (!pProtocolProcessor.StreamLink)
			{
				if (bNeedDecrypt && pProtocolProcessor.m_bSecurity)
				{
					// Decrypts the whole input in place once, before parsing, since the sender
					// encrypted the headers as well.
					pProtocolProcessor.m_pDecryptor.Update(pData, (UInt32)nInputBeginIndex, (UInt32)nInputLen);
				}
				
				#region 雷区(勿删)
				//解析黏包
				while (nLenLeft > 0)
				{
					// Bytes of this input not yet moved into the receive stream; header bytes
					// taken below are subtracted from it.
					int nReqLeftToGet = nLenLeft;
					if (!pProtocolProcessor.m_bhasReadHead)
					{
						// While no header is pending, the receive stream should hold only raw
						// header bytes; a read position past zero means an earlier packet was left
						// unconsumed, so the link is closed.
						if (pProtocolProcessor.m_oRecvStream.GetCurReadPos() != 0)
						{//buffer中已经有数据了，只能关闭网络
							pProtocolProcessor.m_pNetServerProcessor.Close(pProtocolProcessor.m_pPeerLink.GetTcpLinkID());
							return;
						}
						//原来缓冲区的大小
						if (pProtocolProcessor.m_oRecvStream.Size() < 8)
						{
							// Takes only enough to complete 8 header bytes; e.g. 3 already
							// buffered and 10 arriving takes 5, leaving 5 for the body.
							int nGetLen = nLenLeft + pProtocolProcessor.m_oRecvStream.Size() >= 8
								? 8 - (int)pProtocolProcessor.m_oRecvStream.Size() : nLenLeft;
							//往缓冲区填充内容
							pProtocolProcessor.m_oRecvStream.PushBack(pData, (UInt32)nBeginIndex, (UInt32)nGetLen);
							nReqLeftToGet = nLenLeft - nGetLen;
						}
						//缓冲区里总的数据已经大于8个字节，开始解析包头
						if (pProtocolProcessor.m_oRecvStream.Size() >= 8)
						{
							// Reading the two words moves the read position to 8, so later Size
							// minus read position counts only body bytes.
							pProtocolProcessor.m_oRecvStream.UnMarshal(ref pProtocolProcessor.m_dwNextProtocolID);
							pProtocolProcessor.m_oRecvStream.UnMarshal(ref pProtocolProcessor.m_dwNextProtocolLen);

							// check session
							if ((pProtocolProcessor.m_dwNextProtocolID & (UInt32)0x80000000) > 0)
							{
								pProtocolProcessor.m_bHasNetSessionID = true;
							}
							else
							{
								pProtocolProcessor.m_bHasNetSessionID = false;//没有session
							}
							// net det, 把最高位去掉。
							pProtocolProcessor.m_dwNextProtocolID &= (UInt32)0x7FFFFFFF;
							
							// check seq
							if((pProtocolProcessor.m_dwNextProtocolID & (UInt32)0x20000000) > 0)
							{
								pProtocolProcessor.m_bHasPtcSeq = true;
							}
							else
							{
								pProtocolProcessor.m_bHasPtcSeq = false;
							}
							// net det, 把 0x20000000 位去掉
							pProtocolProcessor.m_dwNextProtocolID &= (UInt32)0xDFFFFFFF;
							
							// This flag lives on the processor, so when the body arrives in a
							// later call the header is not parsed again.
							pProtocolProcessor.m_bhasReadHead = true;
						}
						else
						{	
							// 等下一次再解析ID
							return;
						}
					}

					// 协议长度超出上限
                    if (pProtocolProcessor.m_dwNextProtocolLen > ConfigDefine.MAX_PROTOCOL_LEN)
                    {
                        // An oversized length closes the link before anything is buffered.
                        pProtocolProcessor.m_pNetServerProcessor.Close(pProtocolProcessor.m_pPeerLink.GetTcpLinkID());
                        return;
                    }

					// Header done but no bytes left in this input, so wait; a zero-length packet
					// falls through and is processed at once.
					if ((pProtocolProcessor.m_dwNextProtocolLen > 0 && nReqLeftToGet == 0) )
					{
						return;
					}

				    ///如果没有完整协议，缓存
					if ((pProtocolProcessor.m_dwNextProtocolLen > (nReqLeftToGet + (int)pProtocolProcessor.m_oRecvStream.Size() - (int) pProtocolProcessor.m_oRecvStream.GetCurReadPos())))
					{
						// Not enough for the body: every remaining byte is buffered, starting past
						// any header bytes just taken, and the next call continues.
						pProtocolProcessor.m_oRecvStream.PushBack(pData, (UInt32)(nBeginIndex + nLenLeft - nReqLeftToGet), (UInt32)(nReqLeftToGet));
						return;
					}
					else
					{//收到了一个完整的包
						IOctetsStream pRecvStream = null;

						// 去掉已经用掉的长度
						int dwTmpNextLen = nLenLeft - nReqLeftToGet;
						
						// 取协议内容
						int nProtocolContent = (int)(pProtocolProcessor.m_dwNextProtocolLen - (pProtocolProcessor.m_oRecvStream.Size() 
						                                                                       - pProtocolProcessor.m_oRecvStream.GetCurReadPos()));
						// Copies only the missing part of the body; e.g. length 20 with 6 body
						// bytes already buffered takes 14, and anything after belongs to the next
						// packet.
						pProtocolProcessor.m_oRecvStream.PushBack(pData, (UInt32)(nBeginIndex + dwTmpNextLen), (UInt32)(nProtocolContent));
						// Reset here so the next loop pass reads a fresh header.
						pProtocolProcessor.m_bhasReadHead = false;
						
						if (pProtocolProcessor.m_bCompress == true)
						{
							// This decompression stream is static on CProtocolProcessor, so all
							// processors share it.
							if (CProtocolProcessor.m_oRecvStream2 == null)
							{
								CProtocolProcessor.m_oRecvStream2 = pProtocolProcessor.GetNetServerProcessor().CreateOctetsStream();
							}
							CProtocolProcessor.m_oRecvStream2.Clear();
							// Starts at four times the buffered size, header included; e.g. 50
							// compressed bytes give 58 and 232 bytes of room.
							CProtocolProcessor.m_oRecvStream2.Resize(4 * pProtocolProcessor.m_oRecvStream.Size());
							int nResult = 0;

							// UnCompress returns a negative value while the output is too small,
							// so the buffer doubles up to MAX_PROTOCOL_LEN; failing again at that
							// size closes the link.
							while( (nResult = pProtocolProcessor.m_pCompressor.UnCompress(
								pProtocolProcessor.m_oRecvStream.Data(), 
								(int)pProtocolProcessor.m_oRecvStream.GetCurReadPos(),
								(Int32)(pProtocolProcessor.m_oRecvStream.Size() - pProtocolProcessor.m_oRecvStream.GetCurReadPos()),
								CProtocolProcessor.m_oRecvStream2.Data()
								
								) ) < 0 )
							{
                                if (CProtocolProcessor.m_oRecvStream2.Size() >= ConfigDefine.MAX_PROTOCOL_LEN)
                                {
                                    pProtocolProcessor.m_pNetServerProcessor.Close(pProtocolProcessor.m_pPeerLink.GetTcpLinkID());
                                    return;
                                }
								UInt32 dwExtLen = 2*CProtocolProcessor.m_oRecvStream2.Size();
                                if (dwExtLen > ConfigDefine.MAX_PROTOCOL_LEN)
                                {
                                    dwExtLen = ConfigDefine.MAX_PROTOCOL_LEN;
                                }
								CProtocolProcessor.m_oRecvStream2.Resize(dwExtLen);
							}
							// Trimmed to the decompressed length so handlers see exactly the body.
							CProtocolProcessor.m_oRecvStream2.Resize((UInt32)nResult);
							pRecvStream = CProtocolProcessor.m_oRecvStream2;
						}
						else
						{
							pRecvStream = pProtocolProcessor.m_oRecvStream;
						}
						
						if (pProtocolProcessor.m_bHasNetSessionID)
						{
							// The session id is read and discarded; a body too short for it closes
							// the link.
							UInt64 qwOwner = 0;
							try
							{
								pRecvStream.UnMarshal(ref qwOwner);
							}
							catch
							{
								pProtocolProcessor.m_pNetServerProcessor.Close(pProtocolProcessor.m_pPeerLink.GetTcpLinkID());
								return;
							}
						}
						// Stays 0 when no sequence was sent and is passed to CanRecvPtc either
						// way.
						UInt32 dwPtcSeq = 0;
						if(pProtocolProcessor.m_bHasPtcSeq)
						{
							try
							{
								pRecvStream.UnMarshal(ref dwPtcSeq);
							}
							catch
							{
								pProtocolProcessor.m_pNetServerProcessor.Close(pProtocolProcessor.m_pPeerLink.GetTcpLinkID());
								return;
							}
						}

						// get protocol template
						UInt32 nProtocolID = pProtocolProcessor.m_dwNextProtocolID & 0xBFFFFFFF;
						// The id used here also has 0x40000000 cleared; which of the two templates
						// exists decides the path below.
						CProtocol pProtocolTemplate = pProtocolProcessor.m_pNetServerProcessor.GetProtocolInfoMgr().GetProtocolTemplate(nProtocolID);
						CRpc pRpcTemplate = pProtocolProcessor.m_pNetServerProcessor.GetProtocolInfoMgr().GetRpcTemplate(nProtocolID);

						// call back
						pProtocolProcessor.m_pNetServerProcessor.NetworkCallBack.OnRecvPtc();

						//流量控制不让收协议。调分支
						bool bClostLink = false;
						// Three outcomes: refused without the close flag closes the link and
						// stops; with the close flag the packet is skipped unprocessed but the
						// stream is still cleared and parsing goes on; otherwise it is processed.
						bool bCanRecv = pProtocolProcessor.m_pNetServerProcessor.NetworkCallBack.CanRecvPtc(pProtocolProcessor.m_pPeerLink.GetTcpLinkID(), dwPtcSeq, out bClostLink);
						if (!bCanRecv && !bClostLink)
						{
							pProtocolProcessor.m_pNetServerProcessor.Close(pProtocolProcessor.m_pPeerLink.GetTcpLinkID());
							return;
						}
						if (!bClostLink)
						{
							// process
							bool bSucceed = false;
							if (pProtocolTemplate == null && pRpcTemplate != null)
							{			
								// Templates that cannot be cached get a fresh instance per packet;
								// cacheable ones are reused.
								if (!pRpcTemplate.IsCanCache())
								{
									pRpcTemplate = pRpcTemplate.Create();
								}
								bSucceed = pProtocolProcessor._ProcessRpc(pRecvStream, pRpcTemplate);
							}
							else if (pProtocolTemplate != null && pRpcTemplate == null)
							{
								if (!pProtocolTemplate.IsCanCache())
								{
									pProtocolTemplate = (CProtocol)pProtocolTemplate.CreateData();
								}
								    bSucceed = pProtocolProcessor._ProcessProtocol(pRecvStream, pProtocolTemplate);

							}
							else
							{
								// With neither or both templates found, Lua decides through IsRpc;
								// a missing or empty result counts as not an RPC.
								object[] objs = pProtocolProcessor.m_pNetServerProcessor.NetworkCallBack.CallLuaFunction("IsRpc", new object[]{nProtocolID});
								bool bIsRpc = false;
								if(null != objs && objs.Length >= 1)
								{
									bIsRpc = (bool)objs[0];
								}
								
								if (bIsRpc)
								{
									bSucceed = pProtocolProcessor._ProcessLuaRpc(nProtocolID, pRecvStream, null);
								}
								else
								{
									bSucceed = pProtocolProcessor._ProcessLuaProtocol(nProtocolID, pRecvStream, null, out objs);
									if(bSucceed)
									{
										// After a successful Lua protocol, each registered
										// delegate receives the second Lua return value; none are
										// called when fewer than two values came back.
										List<ProtocolHandlerDelegate> tmpProtocolHandlerDelegates = pProtocolProcessor.m_pNetServerProcessor.ProtocolCfgMgr.GetProtocolHandlerDelegate(nProtocolID);
										if(tmpProtocolHandlerDelegates != null)
										{
											for(int i=0; i < tmpProtocolHandlerDelegates.Count; i++)
											{
												if(objs != null && objs.Length > 1)
												{
													tmpProtocolHandlerDelegates[i](nProtocolID, objs[1], null);
												}
											}
										}
									}
								}
							}
							
							if (!bSucceed)
							{
								// Returning here leaves the receive stream with its read position
								// past zero and the rest of the input unparsed, so the next call
								// closes the link.
								CLogProcessor.Instance().LOG_CRI("Process Error ProtocolID:{0}", nProtocolID);
								return;
							}
						}
						// Empties the stream so the next header check sees read position 0.
						pProtocolProcessor.m_oRecvStream.Clear();
						
						// 更新外部变量
						nBeginIndex = nBeginIndex + dwTmpNextLen + nProtocolContent;
						// Moves past this packet's header and body bytes; the loop ends when none
						// remain.
						nLenLeft = nLenLeft - dwTmpNextLen - nProtocolContent;
					}
				}
				#endregion
			}
			// for stream
			else
			{
				// Stream links carry only a 4-byte length, with no id, flags, decryption or
				// decompression.
				int nLenNeedRead = nLenLeft;
				if (!pProtocolProcessor.m_bhasReadHead)
				{
					if (pProtocolProcessor.m_oRecvStream.GetCurReadPos() != 0)
					{
						pProtocolProcessor.m_pNetServerProcessor.Close(pProtocolProcessor.m_pPeerLink.GetTcpLinkID());
						return;
					}
					//原来缓冲区的大小
					if (pProtocolProcessor.m_oRecvStream.Size() < 4)
					{
						// Takes only enough to complete the 4-byte length; e.g. 1 buffered and 9
						// arriving takes 3.
						int nGetLen = nLenLeft + pProtocolProcessor.m_oRecvStream.Size() >= 4
							? 4 - (int)pProtocolProcessor.m_oRecvStream.Size() : nLenLeft;
						//往缓冲区填充内容
						pProtocolProcessor.m_oRecvStream.PushBack(pData, (UInt32)nBeginIndex, (UInt32)nGetLen);
						nLenNeedRead = nLenLeft - nGetLen;
					}
					//缓冲区里总的数据已经大于4个字节，开始解析包头
					if (pProtocolProcessor.m_oRecvStream.Size() >= 4)
					{
						// redo 一次，因为可能包头是在两次才接收全的
						pProtocolProcessor.m_oRecvStream.UnMarshal(ref pProtocolProcessor.m_dwNextProtocolLen );
						// Set so a body spread over later calls does not re-read the length.
						pProtocolProcessor.m_bhasReadHead = true;
					}
					else
					{	
						// 等下一次再解析 len
						return;
					}
				}
				
				// 协议长度超出上限
				if (pProtocolProcessor.m_dwNextProtocolLen > ConfigDefine.MAX_PROTOCOL_LEN)
				{
					pProtocolProcessor.m_pNetServerProcessor.Close(pProtocolProcessor.m_pPeerLink.GetTcpLinkID());
					return;
				}
				
				// Length known but no bytes left in this call, so wait for more.
				if ((pProtocolProcessor.m_dwNextProtocolLen > 0 && nLenNeedRead == 0) )
				{
					return;
				}
				
				///没有完整的协议，继续接 数据不够就继续缓存
				if ((pProtocolProcessor.m_dwNextProtocolLen > (nLenNeedRead + (int)pProtocolProcessor.m_oRecvStream.Size()	- pProtocolProcessor.m_oRecvStream.GetCurReadPos())))
				{
					// nInputLen equals nLenLeft in this branch, so the offset skips exactly the
					// length bytes just taken.
					pProtocolProcessor.m_oRecvStream.PushBack(pData, (UInt32)(nBeginIndex + nInputLen - nLenNeedRead), (UInt32)(nLenNeedRead));
					return;
				}
				else
				{
					// 去掉已经用掉的长度
					int dwTmpNextLen = nInputLen - nLenNeedRead;
					
					// 取协议内容
					int nProtocolContent = (int)(pProtocolProcessor.m_dwNextProtocolLen - (pProtocolProcessor.m_oRecvStream.Size() 
					                                                                       - pProtocolProcessor.m_oRecvStream.GetCurReadPos()));
					// Takes only the body bytes still missing; what follows is the next packet.
					pProtocolProcessor.m_oRecvStream.PushBack(pData, (UInt32)(nBeginIndex + dwTmpNextLen), (UInt32)(nProtocolContent));
					pProtocolProcessor.m_bhasReadHead = false;
					
					// 读取收到的所有数据，返回给客户端。
					byte[] pBuffer = new byte[pProtocolProcessor.m_oRecvStream.Size() - pProtocolProcessor.m_oRecvStream.GetCurReadPos()];
					// Copies the body, without the length prefix, into a new array handed to the
					// callback.
					pProtocolProcessor.m_oRecvStream.PopFront(pBuffer, pBuffer.Length);
					
					pProtocolProcessor.GetNetServerProcessor().NetworkCallBack.OnRecvStream(pProtocolProcessor.PeerLink.GetTcpLinkID(), pBuffer);
					pProtocolProcessor.m_oRecvStream.Clear();
					
					if ((nInputLen -dwTmpNextLen - nProtocolContent) > 0 )
					{
						// Leftover bytes are parsed by a recursive call, one level per further
						// packet in this input.
						_OnRecv(pProtocolProcessor, pData, nBeginIndex + dwTmpNextLen + nProtocolContent , nInputLen - dwTmpNextLen - nProtocolContent ,false);
					}
				}
			}
	    }
	}
}
