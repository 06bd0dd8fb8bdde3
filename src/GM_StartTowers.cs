/*
 * GM command "StartTowers" that parses a UInt16 map ID and four UInt32 hero IDs, then starts
 * HundredsTowers with them through the processor from the core. It returns false when the
 * processor is missing and true otherwise, without checking what StartHundredsTowers does.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class GM_StartTowers : CGMFunc
{
    private ushort m_wmapID;
    private uint m_dwHero1;
    private uint m_dwHero2;
    private uint m_dwHero3;
    private uint m_dwHero4;

    public GM_StartTowers()
        : base()
    {
        m_wmapID = 0;
        m_dwHero1 = 0;
        m_dwHero2 = 0;
        m_dwHero3 = 0;
        m_dwHero4 = 0;
    }

    override public string GetGMFuncName()
    {
        return "StartTowers";
    }

    override protected bool _ParseParam()
    {
        PARSE_PARAM(out m_wmapID);
        PARSE_PARAM(out m_dwHero1);
        PARSE_PARAM(out m_dwHero2);
        PARSE_PARAM(out m_dwHero3);
        PARSE_PARAM(out m_dwHero4);

        return true;
    }

    override protected void _DefineParam()
    {
        DEFINE_PARAM("UInt16", "m_wmapID");
        DEFINE_PARAM("UInt32", "m_dwHero1");
        DEFINE_PARAM("UInt32", "m_dwHero2");
        DEFINE_PARAM("UInt32", "m_dwHero3");
        DEFINE_PARAM("UInt32", "m_dwHero4");
    }

    override protected bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;
        HundredsTowersProcessor proc = core.GetHundredsTowers();
        if (proc == null)
        {
            return false;
        }
        // Zero means an empty slot and is left out, with order kept: 9, 0, 4, 0 gives [9, 4].
        // Unlike StartEnChou there is no type argument; the map ID is passed first.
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
        proc.StartHundredsTowers(m_wmapID, heros);

        return true;
    }
}
