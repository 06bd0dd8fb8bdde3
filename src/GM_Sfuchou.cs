/*
 * GM command "Sfuchou" that parses two Int32 slot numbers (slot, then rob slot) and passes them to
 * YaBiaoProcessor.StartRevenge.
 */
using System;
using OBBENOR;
using GameCore;
using core.unit;

public class GM_Sfuchou : CGMFunc
{
    private int m_nslot;
    private int m_nrobslot;

    public GM_Sfuchou()
        : base()
    {
        m_nslot = 0;
        m_nrobslot = 0;
    }

    override public string GetGMFuncName()
    {
        return "Sfuchou";
    }

    override protected bool _ParseParam()
    {
        PARSE_PARAM(out m_nslot);
        PARSE_PARAM(out m_nrobslot);
        return true;
    }

    override protected void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nslot");
        DEFINE_PARAM("Int32", "m_nrobslot");
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;

        YaBiaoProcessor yaBiao = core.GetYaBiao();

        // A false result is only logged; the command still returns true, so the caller sees
        // success either way.
        if (!yaBiao.StartRevenge(m_nslot, m_nrobslot))
        {
            CLogProcessor.Instance().LOG_INF("start fuchou wrong");
        }

        return true;
    }
}
