using System;
using System.Collections.Generic;

namespace GameCore
{
    /// <summary>
    /// Skill record: the row of the skill table plus the timed sections the skill script adds
    /// (CreateSkill). Sections are kept sorted by start time.
    /// </summary>
    public class Skill
    {
        private List<SkillSection> m_oSections = new List<SkillSection>();
        private SkillSection m_oLastSection = null;

        public Skill(ushort wID)
        {
            ID = wID;
        }

        public ushort ID { get; private set; }

        /// <summary>
        /// SP needed to cast; 0 means the skill costs none.
        /// </summary>
        public uint SP { get; set; }

        /// <summary>
        /// An exclusive skill occupies the caster: only one runs at a time.
        /// </summary>
        public bool Exclusive { get; set; }

        /// <summary>
        /// Regular (normal) attack; it may be cast while silenced.
        /// </summary>
        public bool IsRegular { get; set; }

        public bool Interruptible { get; set; }

        public bool Movable { get; set; }

        /// <summary>
        /// Total run time of the skill in ms.
        /// </summary>
        public uint Duration { get; set; }

        /// <summary>
        /// Casting (charge-up) time in ms; 0 for an instant skill.
        /// </summary>
        public uint CastTime { get; set; }

        public int CoolDownID { get; set; }

        public uint SharedCoolDown { get; set; }

        public int SharedCoolDownID { get; set; }

        public bool CanBeAccelerated { get; set; }

        public bool CanChangeForward { get; set; }

        public bool CanJumpAfter { get; set; }

        /// <summary>
        /// Whether the caster's status (stun, silence...) is checked before the cast.
        /// </summary>
        public bool CheckStatus { get; set; }

        public float AiDistance { get; set; }

        public bool AutoSteering { get; set; }

        public bool NeedToLearn { get; set; }

        public bool ShowCastSlider { get; set; }

        public int SectionCount
        {
            get { return m_oSections.Count; }
        }

        public SkillSection GetSection(int nIndex)
        {
            if (nIndex < 0 || nIndex >= m_oSections.Count)
            {
                return null;
            }
            return m_oSections[nIndex];
        }

        public void AddSection(SkillSection oSection)
        {
            m_oSections.Add(oSection);
            // A stable insertion keeps sections with the same start time in script order.
            int i = m_oSections.Count - 1;
            while (i > 0 && m_oSections[i - 1].StartTime > oSection.StartTime)
            {
                m_oSections[i] = m_oSections[i - 1];
                i--;
            }
            m_oSections[i] = oSection;
            m_oLastSection = oSection;
        }

        /// <summary>
        /// The follow-up skill belongs to the section added last (CreateSkill adds the section,
        /// then its next skills).
        /// </summary>
        public void AddNextSkill(ushort wSkillID)
        {
            if (m_oLastSection != null)
            {
                m_oLastSection.NextSkills.Add(wSkillID);
            }
        }

        /// <summary>
        /// Drops the sections the script added; the table values stay.
        /// </summary>
        public void ClearSections()
        {
            m_oSections.Clear();
            m_oLastSection = null;
        }
    }
}
