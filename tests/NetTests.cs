/*
 * Starts a loopback CGameServer, writes a server list that points at its port into a temporary
 * resource folder, and runs the core's init enumerator to the end, so that every test begins with
 * an initialised core and no link. Each test logs in through _Login and then drives the core with
 * Pump until a reply handler or the TestCallBack records shows the expected state. The server's
 * frame handler fills m_oServerSeqs from the server side while the test thread reads it, so both
 * sides take its lock. Dispose stops the server before deleting the folder its port was written
 * into.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using GameCore;
using GameServer;
using OBBENOR;
using Xunit;
using static TestSupport;

/// <summary>
/// The client's network path through CCore (small-client mode: networking and the server list
/// only; replies are observed through the core's protocol and RPC handler delegates) against the
/// game-server stand-in on loopback.
/// </summary>
public class NetTests : IDisposable
{
    /// <summary>
    /// Start(0) leaves the port choice to the OS, so the server list can only be written after
    /// Start, from Port.
    /// </summary>
    private readonly CGameServer m_oServer = new CGameServer();
    private readonly TestCallBack m_oCallBack = new TestCallBack();
    private readonly CCore m_oCore = new CCore();
    private readonly string m_strResDir;
    /// <summary>
    /// Holds the sequence number of each game frame the server receives, in arrival order; the
    /// login test expects exactly { 1 }.
    /// </summary>
    private readonly List<uint> m_oServerSeqs = new List<uint>();

    public NetTests()
    {
        m_oServer.Log = s => { };
        // This handler runs for the server, so it adds under the same lock that the login test
        // holds while it reads the list.
        m_oServer.OnGameFrame += (qwSessionID, dwProtocolID, dwSeq) => { lock (m_oServerSeqs) { m_oServerSeqs.Add(dwSeq); } };
        m_oServer.Start(0);

        // The shipped server list, pointed at the stand-in's port.
        m_strResDir = Path.Combine(Path.GetTempPath(), "nettests-" + Guid.NewGuid().ToString("N")) + "/";
        WriteServerList(m_strResDir, m_oServer.Port);

        CSecTime.Init();
        // Init yields while it loads; stepping MoveNext until it returns false finishes the whole
        // load before any test sends.
        IEnumerator oInit = m_oCore.Init(null, m_strResDir, m_oCallBack, (uint)Environment.TickCount, true);
        while (oInit.MoveNext())
        {
        }
    }

    public void Dispose()
    {
        m_oServer.Stop();
        Directory.Delete(m_strResDir, true);
    }

    private PtcR2CAck_Login _Login(string strUserIdentity)
    {
        PtcR2CAck_Login oAck = null;
        m_oCore.AddProtocolHandlerDelegate(PtcR2CAck_Login.PROTOCOL_TYPE, (id, o, e) => oAck = (PtcR2CAck_Login)o);
        // Zone 1 here comes back as the account's m_wSrcZoneID, which the login test checks
        // against (ushort)1.
        Assert.True(m_oCore.LoginAccount(1, strUserIdentity, "token", string.Empty, "pc", "mac", 0));
        Assert.True(Pump(m_oCore, () => oAck != null), "no login reply");
        return oAck;
    }

    /// <summary>
    /// The handler must be registered before the request that it answers is sent, because acks that
    /// arrive earlier are not collected.
    /// </summary>
    private List<string> _CollectGMAcks()
    {
        List<string> oAcks = new List<string>();
        m_oCore.AddProtocolHandlerDelegate(PtcX2CAck_GMMessage.PROTOCOL_TYPE, (id, o, e) => oAcks.Add(((PtcX2CAck_GMMessage)o).m_strMessage));
        return oAcks;
    }

    [Fact]
    public void ConnectAndLoginGetsTheAccountBuiltFromTheLogin()
    {
        PtcR2CAck_Login oAck = _Login("tester");

        Assert.Single(m_oCallBack.m_oSessionConnects);
        Assert.NotEqual(0UL, m_oCallBack.m_oSessionConnects[0]);
        Assert.Equal(ECliRetCode.ECRC_SUCCESS, oAck.m_oLoginRes.m_eCliRetCode);
        Assert.NotEqual(0UL, oAck.m_oLoginRes.m_oAccountInfo.m_qwAccountID);
        Assert.Equal("tester", oAck.m_oLoginRes.m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_strName);
        Assert.Equal((ushort)1, oAck.m_oLoginRes.m_oAccountInfo.m_oAccountSummary.m_oAccountSummaryInfo.m_wSrcZoneID);
        // The login goes out before the session binds and again after it: the stand-in sees seq 1 once.
        lock (m_oServerSeqs)
        {
            Assert.Equal(new List<uint> { 1 }, m_oServerSeqs);
        }
    }

    [Fact]
    public void DroppedLinkReconnectsIntoTheSameSessionAndResendsTheUnackedRequest()
    {
        _Login("tester");
        ulong qwSessionID = m_oCallBack.m_oSessionConnects[0];
        List<string> oAcks = _CollectGMAcks();

        m_oServer.DropAllLinks();
        // The drop has to be seen (one close) before the GM command, so that the command finds no
        // link and is only queued.
        Assert.True(Pump(m_oCore, () => m_oCallBack.m_nCloses == 1), "drop not seen");
        m_oCore.SendGMCmd("!sent while down");   // no link: only queued, with seq 2

        Assert.True(Pump(m_oCore, () => oAcks.Count == 1), "request not resent after reconnect");
        Assert.Equal("sent while down", oAcks[0]);
        // One connect with the original session id and still one session connect shows that the
        // reconnect reused the session and did not start a new one.
        Assert.Equal(new List<ulong> { qwSessionID }, m_oCallBack.m_oConnects);
        Assert.Single(m_oCallBack.m_oSessionConnects);
        // The login was seq 1, so 2 as the last received seq means the queued GM command arrived
        // after the reconnect.
        Assert.Equal(2u, m_oServer.GetLastRecvSeq(qwSessionID));
    }

    [Fact]
    public void ReconnectRefusedByTheServerClosesTheSession()
    {
        _Login("tester");
        ulong qwSessionID = m_oCallBack.m_oSessionConnects[0];

        // Once the server has forgotten its sessions, the reconnect after the drop has no session
        // to rejoin, and the core closes the session instead.
        m_oServer.ForgetSessions();
        m_oServer.DropAllLinks();

        Assert.True(Pump(m_oCore, () => m_oCallBack.m_oSessionCloses.Count > 0), "session not closed");
        Assert.Equal(new List<ulong> { qwSessionID }, m_oCallBack.m_oSessionCloses);
        Assert.Empty(m_oCallBack.m_oConnects);
    }

    [Fact]
    public void LongFrameReadsBackBothWays()
    {
        _Login("tester");
        List<string> oAcks = _CollectGMAcks();
        // The text is 30010 characters; the leading "!" sent at the next step is absent from the
        // ack, which must match strText exactly.
        string strText = "begin " + new string('x', 30000) + " end";

        m_oCore.SendGMCmd("!" + strText);

        Assert.True(Pump(m_oCore, () => oAcks.Count == 1), "no GM ack");
        Assert.Equal(strText, oAcks[0]);
    }

    [Fact]
    public void PingRpcGetsItsReply()
    {
        _Login("tester");
        int nReplies = 0;
        m_oCore.AddRpcHandlerDelegate(RpcC2GReq_Ping.PROTOCOL_TYPE, (id, oArg, oRes, oExt) => ++nReplies);

        Assert.True(m_oCore.CallPingRpc(12345));

        Assert.True(Pump(m_oCore, () => nReplies == 1), "no ping reply");
    }

    [Fact]
    public void CallTimingOutAfterAReconnectLeavesTheNewLinksPendingCalls()
    {
        _Login("tester");
        uint dwTimeout = RpcC2GReq_Ping.sm_dwTimeout;
        // sm_dwTimeout is static, so the finally block restores it for other tests.
        RpcC2GReq_Ping.sm_dwTimeout = 3000;   // times out after the reconnect, about a second after the drop
        try
        {
            // The ping is withheld from any answer, so it can only leave the pending set by timing
            // out.
            m_oServer.Withhold.Add(RpcC2GReq_Ping.PROTOCOL_TYPE);
            Assert.True(m_oCore.CallPingRpc(12345));
            // Seq 2 follows the login's seq 1, so the ping has reached the server before the link
            // is dropped.
            Assert.True(Pump(m_oCore, () => m_oServer.GetLastRecvSeq(m_oCallBack.m_oSessionConnects[0]) == 2), "ping not received");
            m_oServer.DropAllLinks();
            Assert.True(Pump(m_oCore, () => m_oCallBack.m_oConnects.Count == 1), "no reconnect");
            // The link id changes on reconnect; it is read after the reconnect so that the timers
            // of the new link are inspected.
            uint dwTcpLinkID = (uint)Get(m_oCore, "m_dwTcpLinkID");
            Dictionary<uint, CRpcTimer> oPending = ((CNetServerProcessor)m_oCore.NetServerProcessor).GetPeerLink(dwTcpLinkID).GetProtocolProcessor().RpcTimerMgr;
            Assert.Single(oPending);   // the ping, carried over to the new link
            Assert.True(Pump(m_oCore, () => oPending.Count == 0), "the timed-out ping is still pending");
        }
        finally
        {
            RpcC2GReq_Ping.sm_dwTimeout = dwTimeout;
        }
    }
}
