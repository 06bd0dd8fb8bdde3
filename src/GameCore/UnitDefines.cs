/*
 * Declares enums for unit logic: a one-member block reason, where an attribute value comes from,
 * the kinds of AI controller and the auto-play states. All use implicit numbering from 0.
 */
using System.Runtime.ConstrainedExecution;
using System.ComponentModel;

namespace GameCore
{
    internal enum EAddMouldBlockReason
    {
        EAMBR_INVALID,
    }

    [Description("属性来源")]
    public enum EAttributeFrom
    {
        [Description("来自表格")]Table,
        [Description("来自施法者")]Caster,
        [Description("拷贝施法者的属性值")]CopyFromCaster,
    }

    /// <summary>
    /// Values follow declaration order, so EAT_NPC is 0 and EAT_POINTWALK is 6.
    /// </summary>
    public enum EAiType
    {
        EAT_NPC,		//身上携带有可施放的技能的AI
        EAT_BULLET,	//子弹
        EAT_AUTOATTACK,	//自动攻击
        EAT_AUTOPLAY,	//关卡自动战斗，有技能就放，没技能就普攻
        EAT_SKILLCHARGE,//主角技能自动充能
        EAT_ARENAAUTO,    //竞技场自动战斗
        EAT_POINTWALK,  //点击路点行走
    }

    public enum EAutoPlayState
    {
        EAPS_NOAI,
        EAPS_NOSKILL,
        EAPS_WITHSKILL,
    }
}
