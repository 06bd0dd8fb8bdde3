/*
 * Console command "ResetSaoDang <mapID>": it resets the SaoDang count of one map through the
 * campaign, then reads the maximum reset count, and returns true with an empty reply.
 */
using System;
using GameCore;

public class GM_ResetSaoDang : OBBENOR.CGMFunc
{
    private ushort m_wMapID;
    public GM_ResetSaoDang()
    {
        m_wMapID = 0;
    }
    public override string GetGMFuncName()
    {
        return "ResetSaoDang";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_wMapID);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt16", "m_wMapID");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;

        pCore.GetCampaign().ResetSaoDangCount(m_wMapID);

        pCore.GetCampaign().GetMaxResetSaoDangCount();
        return true;
    }
}
