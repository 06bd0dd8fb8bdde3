/*
 * GM command "StartWuShuang", shaped like StartEnChou: a type number plus four hero IDs, handed to
 * WuShuangProcessor.StartWuShuang. It returns false only when the core has no WuShuang processor;
 * the outcome of the start call is not checked.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class GM_StartWuShuang : CGMFunc
{
    private uint m_dwWSType;
    private uint m_dwHero1;
    private uint m_dwHero2;
    private uint m_dwHero3;
    private uint m_dwHero4;

    public GM_StartWuShuang() : base()
    {
        m_dwWSType = 0;
        m_dwHero1 = 0;
        m_dwHero2 = 0;
        m_dwHero3 = 0;
        m_dwHero4 = 0;
    }

    override public string GetGMFuncName()
    {
        return "StartWuShuang";
    }

    override protected bool _ParseParam()
    {
        PARSE_PARAM(out m_dwWSType);
        PARSE_PARAM(out m_dwHero1);
        PARSE_PARAM(out m_dwHero2);
        PARSE_PARAM(out m_dwHero3);
        PARSE_PARAM(out m_dwHero4);

        return true;
    }

    override protected void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwWSType");
        DEFINE_PARAM("UInt32", "m_dwHero1");
        DEFINE_PARAM("UInt32", "m_dwHero2");
        DEFINE_PARAM("UInt32", "m_dwHero3");
        DEFINE_PARAM("UInt32", "m_dwHero4");
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;
        WuShuangProcessor proc = core.GetWuShuang();
        if (proc == null)
        {
            return false;
        }
        // Zero IDs are skipped and the rest keep their order: 3, 0, 0, 8 gives [3, 8].
        List<uint> heros = new List<uint>();
        if (m_dwHero1 != 0)
        {
            heros.Add(m_dwHero1);
        }
        if (m_dwHero2 != 0)
        {
            heros.Add(m_dwHero2);
        }
        if (m_dwHero3 != 0)
        {
            heros.Add(m_dwHero3);
        }
        if (m_dwHero4 != 0)
        {
            heros.Add(m_dwHero4);
        }
        // The type is cast to int, and the middle argument is fixed at 0 by this command.
        proc.StartWuShuang((int)m_dwWSType, 0, heros);

        return true;
    }
}
