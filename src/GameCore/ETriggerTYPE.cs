/*
 * Enumerates trigger conditions with explicit values, where 0 marks an invalid trigger and 1 to 4
 * name the conditions.
 */
using LuaInterface;
using GameCore;
using core;

using OBBENOR;

namespace GameCore
{
    public enum ETriggerTYPE
    {
        TRIGGER_TYPE_INVALID = 0,
        TRIGGER_TYPE_GOLD = 1,      //达到x金钱.
        TRIGGER_TYPE_EQUIP = 2,     //穿戴x装备.
        TRIGGER_TYPE_KUNGFU = 3,    //获取x武功.
        TRIGGER_TYPE_HERO_SOUL = 4, //英雄达到x灵魂境界.
    }
}
