/*
 * Bundles an effect count and a check interval with lists of CAiCondition and CAiEffect; all
 * fields are public, and both lists start empty for callers to fill.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameCore
{
    // 一个ai配置对象下，相应一组EffectCount和CheckConditionIntervalTime下的内容
    public class CAiTimeInfo
    {
        public uint m_dwEffectCount = 0;
        public uint m_dwCheckConditionIntervalTime = 0;
        public List< CAiCondition > m_oVecAiCondition = new List<CAiCondition>();

        public List<CAiEffect> m_oVecAiEffect = new List<CAiEffect>();
    }
}
