/*
 * Console command "AutoAddKungfu <hero id>": sends the hero id stored by _ParseParam to the
 * account's HeroDevelop.AutoAddKungfuReq and returns true. The raw argument array is not read, and
 * no result of the request is checked here.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_AutoAddKungfu : CGMFunc
{

    UInt32 m_dwHeroID;

    public GM_AutoAddKungfu()
    {
        m_dwHeroID = 0;
    }

    public override string GetGMFuncName()
    {
        return "AutoAddKungfu";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_dwHeroID);

        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwHeroID");
    }

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pkCore = pUserData as CCore;


        pkCore.GetAccount().HeroDevelop.AutoAddKungfuReq(m_dwHeroID);

        return true;
    }
}
