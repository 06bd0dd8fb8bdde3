/*
 * GM command "SYaBiao" that starts a YaBiao run from seven declared parameters: slot, time level,
 * gold flag and up to four hero IDs. _DefineParam and _ParseParam list the fields in the same
 * order, so a change to one must be mirrored in the other. _Execute builds a HeroTeamInfo from the
 * parsed hero fields and lets the count of raw string arguments decide how many heroes to include.
 * It then hands slot, time level, gold flag and team to YaBiaoProcessor.StartYaBiao.
 */
using System;
using OBBENOR;
using GameCore;
using core.unit;

public class GM_SYaBiao : CGMFunc
{
    private byte m_btslot;
    private int m_ntimelevel;
    private bool m_bselgold;
    private int m_nhero1;
    private int m_nhero2;
    private int m_nhero3;
    private int m_nhero4;

    public GM_SYaBiao()
        : base()
    {
        m_btslot = 0;
        m_ntimelevel = 0;
        m_bselgold = false;
        m_nhero1 = 0;
        m_nhero2 = 0;
        m_nhero3 = 0;
        m_nhero4 = 0;
    }

    override public string GetGMFuncName()
    {
        return "SYaBiao";
    }

    override protected bool _ParseParam()
    {
        PARSE_PARAM(out m_btslot);
        PARSE_PARAM(out m_ntimelevel);
        PARSE_PARAM(out m_bselgold);
        PARSE_PARAM(out m_nhero1);
        PARSE_PARAM(out m_nhero2);
        PARSE_PARAM(out m_nhero3);
        PARSE_PARAM(out m_nhero4);
        return true;
    }

    override protected void _DefineParam()
    {
        DEFINE_PARAM("byte", "m_btslot");
        DEFINE_PARAM("Int32", "m_ntimelevel");
        DEFINE_PARAM("bool", "m_bselgold");
        DEFINE_PARAM("Int32", "m_nhero1");
        DEFINE_PARAM("Int32", "m_nhero2");
        DEFINE_PARAM("Int32", "m_nhero3");
        DEFINE_PARAM("Int32", "m_nhero4");
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;

        YaBiaoProcessor yaBiao = core.GetYaBiao();

        HeroTeamInfo curTeam = new HeroTeamInfo();

        // At least four strings are needed (slot, time level, gold flag and the first hero); with
        // fewer the command returns false before anything starts.
        if (oVecStringParam.Length < 4)
        {
            return false;
        }

        byte slot=m_btslot;
        int timelevel = m_ntimelevel;
        bool selgold = m_bselgold;
        // The raw argument count picks the team size: 4 strings add only hero1, 5 add hero1 and
        // hero2, and 7 or more add all four. Each int ID is cast to uint.
        if (oVecStringParam.Length > 3)
        {
            curTeam.m_oHeros.Add((uint)m_nhero1);
        }
        if (oVecStringParam.Length > 4)
        {
            curTeam.m_oHeros.Add((uint)m_nhero2);
        }
        if (oVecStringParam.Length > 5)
        {
            curTeam.m_oHeros.Add((uint)m_nhero3);
        }
        if (oVecStringParam.Length > 6)
        {
            curTeam.m_oHeros.Add((uint)m_nhero4);
        }
        yaBiao.StartYaBiao(slot, timelevel, selgold, curTeam);

        return true;
    }
}
