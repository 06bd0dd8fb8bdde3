/*
 * Console command "SaoDang <mapID>": it calls SaoDang on the campaign for the given 16-bit map ID
 * with a fixed second argument of 1, and returns true with an empty reply.
 */
using System;
using GameCore;

public class GM_SaoDang : OBBENOR.CGMFunc
{
    private ushort m_wMapID;
    public GM_SaoDang()
    {
        m_wMapID = 0;
    }
    public override string GetGMFuncName()
    {
        return "SaoDang";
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
        
        pCore.GetCampaign().SaoDang(m_wMapID, 1);

        return true;
    }
}
