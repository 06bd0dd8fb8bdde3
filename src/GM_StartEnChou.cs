/*
 * GM command "StartEnChou" that parses a type number and four hero IDs, then starts EnChou through
 * the EnChouProcessor from the core. It returns false only when no processor is available; the
 * outcome of StartEnChou itself is not checked.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class GM_StartEnChou : CGMFunc
{
    private uint m_dwECType;
    private uint m_dwHero1;
    private uint m_dwHero2;
    private uint m_dwHero3;
    private uint m_dwHero4;
    
    public GM_StartEnChou() : base()
    {
        m_dwECType = 0;
        m_dwHero1 = 0;
        m_dwHero2 = 0;
        m_dwHero3 = 0;
        m_dwHero4 = 0;
    }

    override public string GetGMFuncName()
    {
        return "StartEnChou";
    }

    override protected bool _ParseParam()
    {
        PARSE_PARAM(out m_dwECType);
        PARSE_PARAM(out m_dwHero1);
        PARSE_PARAM(out m_dwHero2);
        PARSE_PARAM(out m_dwHero3);
        PARSE_PARAM(out m_dwHero4);

        return true;
    }

    override protected void _DefineParam()
    {
        DEFINE_PARAM("UInt32", "m_dwECType");
        DEFINE_PARAM("UInt32", "m_dwHero1");
        DEFINE_PARAM("UInt32", "m_dwHero2");
        DEFINE_PARAM("UInt32", "m_dwHero3");
        DEFINE_PARAM("UInt32", "m_dwHero4");
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;
        EnChouProcessor proc = core.GetEnChou();
        if (proc == null)
        {
            return false;
        }

        // Zero marks an empty hero slot and is skipped, while the remaining IDs keep their order.
        // Heroes 0, 5, 0, 7 give the list [5, 7], and all zeros give an empty list.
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

        // The type is cast from uint to int, and the second argument is fixed at 0 by this
        // command.
        proc.StartEnChou((int)m_dwECType, 0, heros);

        return true;
    }
}
