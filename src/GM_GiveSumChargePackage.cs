/*
 * Console command "GiveSumChargePackage <index>": it calls the account's GetNextChargePackageFen,
 * then GiveSumChargePackage with the parsed unsigned index, and returns true with an empty reply.
 */
using System;
using GameCore;

public class GM_GiveSumChargePackage : OBBENOR.CGMFunc
{
    private uint m_dwIndex;
    public GM_GiveSumChargePackage()
    {
        m_dwIndex = 0;
    }
    public override string GetGMFuncName()
    {
        return "GiveSumChargePackage";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwIndex);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwIndex");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;

        pCore.Account.GetNextChargePackageFen();

        pCore.Account.GiveSumChargePackage(m_dwIndex);
        return true;
    }
}
