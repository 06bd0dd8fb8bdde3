/*
 * GM command "StartAuto" that starts auto play on the current account's hero and returns false
 * when there is no hero. Whether only big skills are generated is read directly from the first raw
 * string argument.
 */
using OBBENOR;
using GameCore;

public class GM_StartAuto : CGMFunc
{
    private bool m_bOnlyGen;
    
    public GM_StartAuto() : base()
    {
        m_bOnlyGen = false;
    }

    override public string GetGMFuncName()
    {
        return "StartAuto";
    }

    override protected bool _ParseParam()
    {
        PARSE_PARAM(out m_bOnlyGen);

        return true;
    }

    override protected void _DefineParam()
    {
        DEFINE_PARAM("bool", "m_bOnlyGen");
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;
        CUnit hero = core.Account.CurHero;
        if (hero == null)
        {
            return false;
        }

        // The flag defaults to true when no argument is given. "0" turns it off, any other integer
        // such as "2" keeps it on, and a non-integer such as "yes" fails the command before auto
        // play starts.
        bool bOnlyGenBigSkill = true;

        if (oVecStringParam.Length > 0)
        {
            int iOnlyGenBigSkill = 0;
            if (!int.TryParse(oVecStringParam[0], out iOnlyGenBigSkill))
            {
                return false;
            }

            if (iOnlyGenBigSkill == 0)
            {
                bOnlyGenBigSkill = false;
            }
        }

        hero.UnitAiMgr.StartAutoPlay(bOnlyGenBigSkill);

        return true;
    }
}
