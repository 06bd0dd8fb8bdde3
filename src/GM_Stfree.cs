/*
 * GM command "Stfree" that parses one float and starts a free charge on the current account's
 * hero, passing that float as the last argument. The other three arguments are fixed in the code,
 * and the command fails only when there is no current hero.
 */
using OBBENOR;
using GameCore;
using core.unit;

public class GM_Stfree : CGMFunc
{
    private float m_flen;
    
    public GM_Stfree():base()
    {
        m_flen = 0;
    }

    override public string GetGMFuncName()
    {
        return "Stfree";
    }

    override protected bool _ParseParam()
    {
        PARSE_PARAM(out m_flen);

        return true;
    }

    override protected void _DefineParam()
    {
        DEFINE_PARAM("float", "m_flen");
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;

        CUnit hero = core.Account.CurHero as CUnit;
        if (hero == null)
        {
            return false;
        }

        hero.UnitAiMgr.StartFreeCharge(1, true, 3, m_flen);

        return true;
    }
}
