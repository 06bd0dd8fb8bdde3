// Payment: PaymentPlugin.RequestCharge asks the server for an order serial, then hands the order
// to the payment SDK (the stand-in in stubs/Android, which leaves it unpaid).
using System.Collections.Generic;
using AndroidBridge;
using BRAVANIA;
using GameCore;
using Xunit;

[Collection("Engine")]
public class PaymentTests
{
    [Fact]
    public void RequestChargeGetsASerialAndTheOrderStaysUnpaid()
    {
        GameActivity.Reset();
        using (LoggedInClient client = new LoggedInClient())
        {
            CCore core = CoreProxy.GetGameCore();
            ulong chargeFen = core.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_qwChargeFen;

            PaymentPlugin.RequestCharge(ERMBChargeType.ECT_YUANBAO, 600, 0);

            List<GameActivity.Call> orders = null;
            Assert.True(client.RunUntil(() => (orders = GameActivity.Orders).Count > 0, 300), client.Log);
            GameActivity.Call order = orders[0];
            Assert.Equal(600, order.Args[0]);
            Assert.StartsWith(core.GetAccount().GetAccountID() + "_", (string)order.Args[1]);
            Assert.Equal("钻石包", order.Args[2]);
            Assert.Equal("600", order.Args[6]);

            // Nobody pays: no goods, no charge on the account.
            client.RunFor(300);
            Assert.Single(GameActivity.Orders);
            Assert.Equal(chargeFen, core.Account.AccountInfo.m_oAccountSummary.m_oChargeInfo.m_qwChargeFen);
            Assert.False(core.Account.CanGiveChargePackage());
        }
    }

    [Fact]
    public void SerialOfAnotherAccountStartsNoPayment()
    {
        GameActivity.Reset();
        using (LoggedInClient client = new LoggedInClient())
        {
            CoreCallBack.Instance.OnGetChargeSn((CoreProxy.GetGameCore().GetAccount().GetAccountID() + 1) + "_0_0_1");
            Assert.Empty(GameActivity.Orders);
        }
    }

    [Fact]
    public void PaymentReportedByTheSdkReachesThePlugin()
    {
        GameActivity.Reset();
        using (LoggedInClient client = new LoggedInClient())
        {
            PaymentPlugin.ChargeState = 1;
            // The SDK's answer, as its Java side sends it to the client's object.
            GameActivity.UnitySendMessage("Client", "CallBack_PaySucceeded", "1_0_0_1");
            Assert.Equal(0, PaymentPlugin.ChargeState);
        }
    }
}
