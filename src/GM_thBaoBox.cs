/*
 * GM command "thBaoBox" that parses one Int32 level and asks the TaoHuaProcessor to pick a BaoBox
 * at that level. A failed pick is only logged as "PickBaoBox fail"; the command returns true
 * either way.
 */
using System;
using OBBENOR;
using GameCore;

public class GM_thBaoBox : CGMFunc
{
    private int m_nlevel; 

    public GM_thBaoBox():base()
    {
        m_nlevel = 0;
    }

    override public string GetGMFuncName()
    {
        return "thBaoBox";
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

        if (!taoHua.PickBaoBox(m_nlevel))
        {
            CLogProcessor.Instance().LOG_INF("PickBaoBox fail");
        }

        return true;
    }
}
