using System;
using GameCore;

/// <summary>
/// Console command "MeiHuo". It parses a unit ID, and its body only returns success without acting
/// on it.
/// </summary>
public class GM_MeiHuo : OBBENOR.CGMFunc
{
    private uint m_dwUnitID;
    public GM_MeiHuo()
    {
        m_dwUnitID = 0;
    }
    public override string GetGMFuncName()
    {
        return "MeiHuo";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwUnitID);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwUnitID");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;
        return true;
    }
}
