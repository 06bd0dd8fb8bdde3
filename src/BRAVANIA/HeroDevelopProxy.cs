/*
 * Gives the front end one hero's equipment as a list of part and data pairs, read from the current
 * account's hero info.
 */
using System.Collections.Generic;
using GameCore;
using System.Security.Cryptography;
using UnityEngine;
using LuaInterface;

namespace BRAVANIA
{
    public sealed class HeroDevelopProxy
    {
	    public static List<KeyValuePair<EEquipPart, EquipData>> GetEquipData(int iHeroID)
        {
            CAccount oAccount = CSingletonCore.Instance().Core.GetAccount();
            HeroInfo oHero = oAccount.GetSingleHero((uint)iHeroID);
            List<KeyValuePair<EEquipPart, EquipData>> VecAll = new List<KeyValuePair<EEquipPart, EquipData>>();
			// Only equipped parts appear, in the dictionary's enumeration order.
			foreach(KeyValuePair<EEquipPart, EquipData> kv in oHero.m_oEquipInfo)
			{
				VecAll.Add(kv);
			}
			return VecAll;
        }
    }
}
