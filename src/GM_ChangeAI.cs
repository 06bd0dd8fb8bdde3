/*
 * Console command "ChangeAI <state>": turns the parsed integer into an EAutoPlayState, switches
 * the current hero's auto-play to match, and records the new state on the core. Nothing changes
 * while the hero runs a skill-charge AI that has a live SkillChargeAiCtrl, or when the core
 * already holds the requested state. Both of these cases still return true.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_ChangeAI : CGMFunc
{
    int m_nState;

    public GM_ChangeAI()
    {
        m_nState = 0;
    }


    public override string GetGMFuncName()
    {
        return "ChangeAI";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_nState);

        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("Int32", "m_nState");
    }

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pkCore = (CCore)pUserData;

        CUnit pkHero = pkCore.Account.CurHero;

        EAutoPlayState state = (EAutoPlayState)m_nState;

        // Both conditions must hold to block the switch. A skill-charge AI type with a null
        // controller still lets the switch go ahead.
        if (pkHero.UnitAiMgr.AiType != EAiType.EAT_SKILLCHARGE || pkHero.UnitAiMgr.SkillChargeAiCtrl == null)
        {
            if (pkCore.GetCurAiState() == state)
            {
                return true;
            }

            // NOAI stops auto-play, NOSKILL starts it with true, and every other value starts it
            // with false; the stored state is updated after each switch.
            if (state == EAutoPlayState.EAPS_NOAI)
            {
                pkHero.UnitAiMgr.StopAutoPlay();
                pkCore.SetCurAiState(state);
            }
            else if (state == EAutoPlayState.EAPS_NOSKILL)
            {
                pkHero.UnitAiMgr.StartAutoPlay(true);
                pkCore.SetCurAiState(state);
            }
            else
            {
                pkHero.UnitAiMgr.StartAutoPlay(false);
                pkCore.SetCurAiState(state);
            }
        }
        return true;
    }
}
