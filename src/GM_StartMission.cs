/*
 * GM command "StartMission" that, like StartArena, reads the raw strings rather than its parsed
 * fields. The first string is a map ID and the rest are hero IDs. All are passed to the campaign
 * processor's StartMission, whose result becomes the command's result.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class GM_StartMission : CGMFunc
{
    private ushort m_wMapID;
    private string m_strHeroList;

    public GM_StartMission():base()
    {
        m_wMapID = 0;
        m_strHeroList = string.Empty;
    }

    override public string GetGMFuncName()
    {
        return "StartMission";
    }

    override protected bool _ParseParam()
    {
        PARSE_PARAM(out m_wMapID);
        PARSE_PARAM(out m_strHeroList);

        return true;
    }

    override protected void _DefineParam()
    {
        DEFINE_PARAM("UInt16", "m_wMapID");
        DEFINE_PARAM("string", "m_strHeroList");
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;

        if (oVecStringParam.Length < 1)
        {
            return false;
        }

        // Convert.ToUInt16 throws on text that is not a number or lies outside 0 to 65535, so a
        // bad map ID raises an exception rather than returning false.
        ushort mapID = Convert.ToUInt16(oVecStringParam[0]);

        List<uint> heroids = new List<uint>();

        // For example, "12 101 102 103" starts map 12 with heroes 101, 102 and 103.
        for (int i = 1; i < oVecStringParam.Length; ++i)
        {
            heroids.Add(uint.Parse(oVecStringParam[i]));
        }

        return core.GetCampaign().StartMission(mapID, heroids);
    }
}
