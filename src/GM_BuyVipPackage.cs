/*
 * Console command "BuyVipPackage <vip level>": parses a UInt16 level and asks the account to buy
 * the package for that level. It returns true without checking the purchase.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_BuyVipPackage : CGMFunc
{
    UInt16 m_wVipLevel;

    public GM_BuyVipPackage()
    {
        m_wVipLevel = 0;
    }

    public override string GetGMFuncName()
    {
        return "BuyVipPackage";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_wVipLevel);

        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt16", "m_wVipLevel");
    }

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore pkCore = (CCore)pUserData;

        // The level is narrowed to byte, which is unchecked by default, so a value such as 300
        // arrives as 44.
        pkCore.Account.BuyVipPackage((byte)m_wVipLevel);

        return true;
    }
}
