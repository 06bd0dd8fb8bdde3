/*
 * GM command "Shubiao" that parses a slot and an event slot and fetches the matching HuBiaoEvent
 * from YaBiaoProcessor. It logs the string that MakeHuBiaoString builds for that event.
 */
using System;
using OBBENOR;
using GameCore;
using core.unit;

public class GM_Shubiao : CGMFunc
{
    private int m_nslot;
    private int m_neventslot;

    public GM_Shubiao()
        : base()
    {
        m_nslot = 0;
        m_neventslot = 0;
    }

    override public string GetGMFuncName()
    {
        return "Shubiao";
    }

    override protected bool _ParseParam()
    {
        PARSE_PARAM(out m_nslot);
        PARSE_PARAM(out m_neventslot);

        return true;
    }

    override protected void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nslot");
        DEFINE_PARAM("Int32", "m_neventslot");
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;

        YaBiaoProcessor yaBiao = core.GetYaBiao();

        // The slot is cast from int to byte, so in the default unchecked context only its low
        // eight bits are used: 258 becomes 2.
        HuBiaoEvent curEvent = yaBiao.GetHuBiaoEvent((byte)m_nslot,m_neventslot);
        // A missing event is the only case this command reports as failure: it is logged, and the
        // command returns false.
        if (curEvent == null)
        {
            CLogProcessor.Instance().LOG_INF("get HuBiaoEvent wrong");
            return false;
        }

        string result = yaBiao.MakeHuBiaoString(curEvent);
        CLogProcessor.Instance().LOG_INF("{0}",result);
        return true;
    }
}
