// The Lua bridge on the running client: protocols only Lua handles, Lua timers, RPC time-outs
// reaching Lua, all through the core handed to Lua as g_oCore.
using System;
using BRAVANIA;
using GameCore;
using OBBENOR;
using Xunit;

/// <summary>
/// Every class in the "Engine" collection shares one xUnit test collection, so their tests do not
/// run concurrently with each other.
/// </summary>
[Collection("Engine")]
public class LuaTests
{
    [Fact]
    public void ProtocolOnlyLuaHandlesReachesTheLuaHandler()
    {
        // Disposing the client ends the login and the engine state it set up.
        using (LoggedInClient client = new LoggedInClient())
        {
            // The GM reply comes with one more field, Lua's; Lua says it alone handles it.
            COctetsStream extend = new COctetsStream();
            extend.PushBackCompactUint32(4242);
            client.Server.Extend[PtcX2CAck_GMMessage.PROTOCOL_TYPE] = extend.Data().AsSpan(0, (int)extend.Size()).ToArray();
            // Lua is told that it alone handles the GM reply protocol.
            LuaScriptMgr.Instance.CallLuaFunction("HandleOnlyInLua", PtcX2CAck_GMMessage.PROTOCOL_TYPE);

            CoreProxy.SendGMCmd("!hello");

            string handled = string.Format("handler {0} 4242", PtcX2CAck_GMMessage.PROTOCOL_TYPE);
            // The failure message shows everything Lua recorded and the client log.
            Assert.True(client.RunUntil(() => client.LuaSeen.Contains(handled), 300), client.LuaSeen + "\n" + client.Log);
            // Lua's "process" and "handler" lines both carry 4242, the field read from the
            // appended bytes.
            Assert.Contains(string.Format("process {0} 4242", PtcX2CAck_GMMessage.PROTOCOL_TYPE), client.LuaSeen);
            // The C# side of the reply did not run.
            Assert.DoesNotContain("GM EGMMT_SERVER_DEBUG", client.Log);
        }
    }

    [Fact]
    public void ExtendedProtocolLuaDoesNotClaimRunsBothSides()
    {
        using (LoggedInClient client = new LoggedInClient())
        {
            COctetsStream extend = new COctetsStream();
            extend.PushBackCompactUint32(7);
            client.Server.Extend[PtcX2CAck_GMMessage.PROTOCOL_TYPE] = extend.Data().AsSpan(0, (int)extend.Size()).ToArray();

            CoreProxy.SendGMCmd("!hello");

            // Without HandleOnlyInLua, the C# side logs the reply and Lua still records its
            // "process" line with the extra field 7.
            Assert.True(client.RunUntil(() => client.Log.Contains("GM EGMMT_SERVER_DEBUG hello: ok"), 300), client.LuaSeen + "\n" + client.Log);
            Assert.Contains(string.Format("process {0} 7", PtcX2CAck_GMMessage.PROTOCOL_TYPE), client.LuaSeen);
        }
    }

    [Fact]
    public void LuaTimerFiresAndAKilledOneDoesNot()
    {
        using (LoggedInClient client = new LoggedInClient())
        {
            // The g_oCore that Lua sees is the very core the singleton holds.
            Assert.Same(CSingletonCore.Instance().Core, LuaScriptMgr.Instance.lua["g_oCore"]);
            LuaScriptMgr.Instance.DoString("g_oCore.LuaMgr:SetLuaTimer(7, 'LuaTest7', 100, 1, 0)");
            LuaScriptMgr.Instance.DoString("g_oCore.LuaMgr:SetLuaTimer(8, 'LuaTest8', 300, 1, 0)");
            // Timer 8 is killed before it fires, and the kill reports true.
            object[] killed = LuaScriptMgr.Instance.DoString("return g_oCore.LuaMgr:KillLuaTimer(8)");

            Assert.True(client.RunUntil(() => client.LuaSeen.Contains("timer 7"), 300), client.LuaSeen);
            Assert.Equal(true, killed[0]);
            // RunFor runs well past timer 8's 300, so a timer that was still live would have
            // fired.
            client.RunFor(600);
            Assert.DoesNotContain("timer 8", client.LuaSeen);
        }
    }

    [Fact]
    public void PrizeOfAKnownTaskAndANewMailReachTheirLuaCallbacks()
    {
        using (LoggedInClient client = new LoggedInClient())
        {
            // The prize handler is registered with MessageHandler and the mail handler with
            // Player.
            MessageHandler.Instance.RegisterLuaHandler(core.message.MessageType.TaskDrawPrizeResult, LuaScriptMgr.Instance.GetLuaFunction("NotePrize"));
            Player.Instance.RegisterLuaHandler(core.message.MessageType.AddMail, LuaScriptMgr.Instance.GetLuaFunction("NoteMail"));

            // Task 99 is requested alongside task 1; only task 1 yields a prize line, "prize 1
            // gold 100".
            Player.Instance.RequesDrawTaskPrize(99);
            Player.Instance.RequesDrawTaskPrize(1);
            PtcM2CNtf_AddMail mail = new PtcM2CNtf_AddMail();
            mail.m_dwMaxMailID = 4;
            client.Server.Send(mail);

            Assert.True(client.RunUntil(() => client.LuaSeen.Contains("prize 1 gold 100") && client.LuaSeen.Contains("mail 4"), 300), client.LuaSeen + "\n" + client.Log);
            // The prize shown is the task table's: a task it lacks shows none.
            Assert.DoesNotContain("prize 99", client.LuaSeen);
        }
    }

    [Fact]
    public void BinderThatBindsAnotherForItsProtocolLeavesTheOtherBindersCalled()
    {
        using (LoggedInClient client = new LoggedInClient())
        {
            uint id = PtcM2CNtf_AddMail.PROTOCOL_TYPE;
            // The first binder binds one more name for the protocol while it is being called.
            LuaScriptMgr.Instance.DoString(string.Format(@"
                local MessageHandler = luanet.import_type('BRAVANIA.MessageHandler')
                function LateBinder(protocol, extend)
                    LuaSeen[#LuaSeen + 1] = 'late'
                end
                function FirstBinder(protocol, extend)
                    MessageHandler.Instance:BindLuaProtocol({0}, LateBinder, 'late')
                    LuaSeen[#LuaSeen + 1] = 'first'
                end
                function StayBinder(protocol, extend)
                    LuaSeen[#LuaSeen + 1] = 'stay'
                end", id));
            // Binding order is first, then stay. FirstBinder binds LateBinder during dispatch.
            MessageHandler.Instance.BindLuaProtocol(id, LuaScriptMgr.Instance.GetLuaFunction("FirstBinder"), "first");
            MessageHandler.Instance.BindLuaProtocol(id, LuaScriptMgr.Instance.GetLuaFunction("StayBinder"), "stay");

            PtcM2CNtf_AddMail mail = new PtcM2CNtf_AddMail();
            mail.m_dwMaxMailID = 4;
            client.Server.Send(mail);

            Assert.True(client.RunUntil(() => client.LuaSeen.Contains("stay"), 300), client.LuaSeen + "\n" + client.Log);
            // LuaSeen joins entries with newlines. "late" is absent: the binder added during
            // dispatch does not run for this delivery, and StayBinder still does.
            Assert.Equal("first\nstay", client.LuaSeen);
        }
    }

    [Fact]
    public void RpcTimeOutReachesLua()
    {
        // The time-out is static, so the old value is restored in finally even if the test fails.
        uint timeout = RpcC2GReq_Ping.sm_dwTimeout;
        try
        {
            using (LoggedInClient client = new LoggedInClient())
            {
                RpcC2GReq_Ping.sm_dwTimeout = 200;
                client.Server.Withhold.Add(RpcC2GReq_Ping.PROTOCOL_TYPE);
                // The LuaRpcs entry for the ping protocol is what the test expects to route its
                // time-out to Lua.
                LuaScriptMgr.Instance.DoString(string.Format("LuaRpcs[{0}] = true", RpcC2GReq_Ping.PROTOCOL_TYPE));

                Assert.True(CoreProxy.GetGameCore().CallPingRpc(0));

                string seen = string.Format("rpc timeout {0}", RpcC2GReq_Ping.PROTOCOL_TYPE);
                Assert.True(client.RunUntil(() => client.LuaSeen.Contains(seen), 300), client.LuaSeen + "\n" + client.Log);
            }
        }
        finally
        {
            RpcC2GReq_Ping.sm_dwTimeout = timeout;
        }
    }
}
