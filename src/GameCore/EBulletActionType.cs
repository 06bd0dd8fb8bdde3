/*
 * Enumerates bullet behaviours from 0 upward in declaration order, and each value carries a
 * Description attribute with its display text.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib;
using System.ComponentModel;

namespace GameCore
{
    [Description("子弹类型")]
    public enum EBulletActionType
    {
        [Description("朝一个点发射")]
        EBAT_POINTDIR        = 0,    //朝一个点发射.
        [Description("回到发射者")]
        EBAT_BACK,                   //回到发射者
        [Description("多次反射")]
        EBAT_REFLEX,                 //X次反射
        [Description("单一目标打了目标就消失")]
        EBAT_TARGET,                 //单一目标打了目标就消失
    }
}
