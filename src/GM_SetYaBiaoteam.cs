/*
 * GM command "SetYaBiaoteam" that takes up to four Int32 hero IDs, builds a hero list from them
 * and hands it to YaBiaoProcessor.SetRobTeams. The four fields are declared and parsed in the same
 * order. The raw argument count, not the field values, decides how many IDs enter the list.
 */
using System;
using OBBENOR;
using GameCore;
using core.unit;

public class GM_SetYaBiaoteam : CGMFunc
{
    private int m_nhero1;
    private int m_nhero2;
    private int m_nhero3;
    private int m_nhero4;

    public GM_SetYaBiaoteam()
        : base()
    {
        m_nhero1 = 0;
        m_nhero2 = 0;
        m_nhero3 = 0;
        m_nhero4 = 0;
    }

    override public string GetGMFuncName()
    {
        return "SetYaBiaoteam";
    }

    override protected bool _ParseParam()
    {
        PARSE_PARAM(out m_nhero1);
        PARSE_PARAM(out m_nhero2);
        PARSE_PARAM(out m_nhero3);
        PARSE_PARAM(out m_nhero4);
        return true;
    }

    override protected void _DefineParam()
    {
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

        // With no arguments at all the command fails; a single argument is enough.
        if (oVecStringParam.Length < 1)
        {
            return false;
        }

        // For example, arguments "11 12" add 11 and 12 only. A parsed zero is still added here,
        // unlike StartEnChou, StartTowers and StartWuShuang, which skip zero IDs.
        if (oVecStringParam.Length > 0)
        {
            curTeam.m_oHeros.Add((uint)m_nhero1);
        }
        if (oVecStringParam.Length > 1)
        {
            curTeam.m_oHeros.Add((uint)m_nhero2);
        }
        if (oVecStringParam.Length > 2)
        {
            curTeam.m_oHeros.Add((uint)m_nhero3);
        }
        if (oVecStringParam.Length > 3)
        {
            curTeam.m_oHeros.Add((uint)m_nhero4);
        }
        // Only the hero list is passed on, not the HeroTeamInfo that holds it.
        yaBiao.SetRobTeams(curTeam.m_oHeros);

        return true;
    }
}
