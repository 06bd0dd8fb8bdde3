/*
 * Carries one boss-attack report as an AttackBoss message: the attacker's name, the hero used, the
 * damage, and the boss's ID and current HP. All five values are set once in the constructor and
 * then exposed read-only. ZhengBaProcessor builds these from its AttackBoss records and posts them
 * through the core's message dispatcher.
 */
using core.message;

namespace GameCore
{
    public class AttackBossMessage : Message
    {
        string m_strName;
        uint m_dwHeroID;
        uint m_dwDamageValue;
        uint m_dwCurBoss;
        uint m_dwBossCurHP;

        /// <summary>
        /// Fixes the message type to AttackBoss. No member changes the values after this.
        /// </summary>
        public AttackBossMessage(string strName, uint dwHeroID, uint dwDamageValue, uint dwCurBoss, uint dwBossCurHP) 
            : base(MessageType.AttackBoss)
        {
            m_strName = strName;
            m_dwHeroID = dwHeroID;
            m_dwDamageValue = dwDamageValue;
            m_dwCurBoss = dwCurBoss;
            m_dwBossCurHP = dwBossCurHP;
        }

        public string Name
        {
            get
            {
                return m_strName;
            }
        }

        public uint dwHeroID
        {
            get
            {
                return m_dwHeroID;
            }
        }

        public uint DamageValue
        {
            get
            {
                return m_dwDamageValue;
            }
        }

        public uint CurBoss
        {
            get
            {
                return m_dwCurBoss;
            }
        }

        public uint BossCurHP
        {
            get
            {
                return m_dwBossCurHP;
            }
        }
    }
}
