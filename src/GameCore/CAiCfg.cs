/*
 * Holds one AI configuration: range, pause and timing values as public fields, nested skill-group
 * id lists and a list of CAiTimeInfo entries, keyed by an id fixed at construction.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameCore
{
    public class CAiCfg
    {
        /// <summary>
        /// Set only by the constructor and read through AiID, so the id cannot change after
        /// creation.
        /// </summary>
        private uint m_dwAiID = 0;

        public float m_fHuntRange = 0.0f;               // 巡敌范围
        public float m_fWanderRange = 0.0f;             // 运动范围

        public uint m_dwMoveNappRate = 0;               // 移动小憩几率
        public uint m_dwCheckMoveNappIntervalTime = 0;  // 移动小憩判定间隔时间
        public uint m_dwMoveNappTime = 0;               // 移动小憩持续时间

        public uint m_dwSkillNappRate = 0;              // 技能间隔几率
        public uint m_dwSkillNappTime = 0;              // 技能间隔持续时间
        public uint m_dwCheckConditionIntervalTime = 0; // 条件成功验证的间隔时间（第1次填0表示秒进） 【老的】

        public List<List<uint>> m_oVecMainSkillList = new List<List<uint>>();        // 主技能组id

        public List<CAiTimeInfo> m_oVecAiTimeInfo = new List<CAiTimeInfo>();


        public CAiCfg(uint dwAiID)
        {
            m_dwAiID = dwAiID;
        }

        public uint AiID
        {
            get { return m_dwAiID; }
        }
    }
}
