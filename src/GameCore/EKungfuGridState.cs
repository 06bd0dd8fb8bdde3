/*
 * Enumerates kungfu grid states with explicit values; KUNGFU_GRID_NONE (0) and KUNGFU_GRID_END (7)
 * bracket the real states 1 to 6.
 */
using LuaInterface;
using GameCore;
using core;

using OBBENOR;

namespace GameCore
{
    public enum EKungfuGridState
    {
        KUNGFU_GRID_NONE        = 0,
        KUNGFU_GRID_NO_KUNGFU   = 1,//2选1武功中两个都为0，表示无武功可选择.
        KUNGFU_GRID_NO_EQUIP    = 2,//有武功未装备或者没有武功背包中无装备.
        KUNGFU_GRID_NO_EQUIP1   = 3,//只有已装备武功，，背包中无可装备的武功.
        KUNGFU_GRID_CAN_COMPOUND = 4,//可合成.
        KUNGFU_GRID_CAN_COMPOUND1 = 5,//不可合成.
        KUNGFU_GRID_HAS_EQUIP   = 6,//背包有可以装备的武功.
        KUNGFU_GRID_END         = 7,
    }
}
