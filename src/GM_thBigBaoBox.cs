/*
 * GM command "thBigBaoBox", with the same flow as thBaoBox but calling PickBigBaoBox. One Int32
 * level is parsed and passed on, a failure is logged as "PickBigBaoBox fail", and the command
 * itself always returns true.
 */
using System;
using OBBENOR;
using GameCore;

public class GM_thBigBaoBox : CGMFunc
{
    private int m_nlevel; 

    public GM_thBigBaoBox()
        : base()
    {
        m_nlevel = 0;
    }

    override public string GetGMFuncName()
    {
        return "thBigBaoBox";
    }

    override protected bool _ParseParam()
    {
        PARSE_PARAM(out m_nlevel);

        return true;
    }

    override protected void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nlevel");
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;

        TaoHuaProcessor taoHua = core.GetTaoHua();

        if (!taoHua.PickBigBaoBox(m_nlevel))
        {
            CLogProcessor.Instance().LOG_INF("PickBigBaoBox fail");
        }

        return true;
    }
}
