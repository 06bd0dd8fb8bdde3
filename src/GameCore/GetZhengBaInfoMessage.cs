/*
 * Carries the ZhengBa panel state in one GetZhengBaInfo message: the boss's info and ID, its
 * current and maximum HP, the player's two damage ranks, and four per-hero lists. Every value is
 * set once in the constructor and afterwards only read through getters.
 */
using System.Collections.Generic;
using core.message;

namespace GameCore
{
    public class GetZhengBaInfoMessage : Message
    {
        BossInfo m_oBossInfo;   //Boss信息
        uint m_dwBossCurHP;     //Boss当前血量
        uint m_dwBossMaxHP;     //Boss最大血量
        uint m_dwMaxDamageRank; //个人最大单次伤害排名
        uint m_dwAllDamageRank; //个人总伤害排名
        uint m_dwCurBoss;       //Boss ID
        /// <summary>
        /// The four lists are kept as the caller's List instances, not copied. Nothing checks that
        /// their lengths match.
        /// </summary>
        List<uint> m_oHeroIDs;  //英雄实例ID列表
        List<ushort> m_oLevels; //英雄等级列表
        List<ushort> m_oStarLevels; //英雄星级列表
        List<uint> m_oHeroMaxHP;    //英雄最大血量列表
        /// <summary>
        /// Values are stored without validation, so, for example, a current HP above the maximum is
        /// passed through as given.
        /// </summary>
        public GetZhengBaInfoMessage(	
            BossInfo oBossInfo,
            uint dwBossCurHP,
            uint dwBossMaxHP,
            uint dwMaxDamageRank,
            uint dwAllDamageRank,
            uint dwCurBoss,
            List<uint> oHeroIDs, 
            List<ushort> oLevels,
            List<ushort> oStarLevels,
            List<uint> oHeroMaxHP) : base(MessageType.GetZhengBaInfo)
        {
            m_oBossInfo = oBossInfo;
            m_dwBossCurHP = dwBossCurHP;
            m_dwBossMaxHP = dwBossMaxHP;
            m_dwMaxDamageRank = dwMaxDamageRank;
            m_dwAllDamageRank = dwAllDamageRank;
            m_dwCurBoss = dwCurBoss;

            m_oHeroIDs = oHeroIDs;
            m_oLevels = oLevels;
            m_oStarLevels = oStarLevels;
            m_oHeroMaxHP = oHeroMaxHP;
        }

        public BossInfo BossInfo
        {
            get
            {
                return m_oBossInfo;
            }
        }

        public uint BossCurHP
        {
            get
            {
                return m_dwBossCurHP;
            }
        }

        /// <summary>
        /// Unsigned and unchecked. A ratio of BossCurHP to this value needs its own guard for 0.
        /// </summary>
        public uint BossMaxHP
        {
            get
            {
                return m_dwBossMaxHP;
            }
        }

        public uint MaxDamageRank
        {
            get
            {
                return m_dwMaxDamageRank;
            }
        }

        public uint AllDamageRank
        {
            get
            {
                return m_dwAllDamageRank;
            }
        }

        public uint CurBoss
        {
            get
            {
                return m_dwCurBoss;
            }
        }

        /// <summary>
        /// Returns the stored list itself. A receiver that modifies it changes the list that every
        /// other holder of this message sees.
        /// </summary>
        public List<uint> HeroIDs
        {
            get
            {
                return m_oHeroIDs;
            }
        }

        public List<ushort> Levels
        {
            get
            {
                return m_oLevels;
            }
        }

        public List<ushort> StarLevels
        {
            get
            {
                return m_oStarLevels;
            }
        }

        public List<uint> HeroMaxHP
        {
            get
            {
                return m_oHeroMaxHP;
            }
        }
    }
}
