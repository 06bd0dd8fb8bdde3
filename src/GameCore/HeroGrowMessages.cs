/*
 * Defines immutable message objects that report the outcome of hero growth actions: learning,
 * levelling and compounding kungfu, levelling and refining equipment, hero levelling and
 * evolution, skill levelling, buying skill points, hero calling, and meridian and enchant
 * operations. Each class passes a fixed MessageType to its base constructor, and the
 * result-carrying ones also pass the ECliRetCode. Each then stores the action's identifiers in
 * private fields exposed through read-only properties. SuitAttrChangedMessage and
 * SkillPointChangedMessage derive from the plain Message base and carry no result code. Nothing
 * can be modified after construction, so a receiver reads exactly the values the sender supplied.
 */
using System;
using core.message;

namespace GameCore
{
    /// <summary>
    /// Result of a learn-kungfu action, carrying the template involved and the kungfu position
    /// alongside the return code.
    /// </summary>
    public class LearnKungfuMessage : core.message.CliRetCodeMessage
    {
        UInt32 m_dwTemplateID;
        EKungfuPos m_eKungfuPos;

        /// <summary>
        /// The return code comes last here, after the position; other constructors in this group
        /// order their parameters differently, so check each signature when creating one.
        /// </summary>
        public LearnKungfuMessage(UInt32 dwTemplateID, EKungfuPos eKungfuPos, ECliRetCode eCliRetCode)
            : base(MessageType.LearnKungfu, eCliRetCode)
        {
            m_dwTemplateID = dwTemplateID;
            m_eKungfuPos = eKungfuPos;
        }

        public UInt32 TemplateID { get { return m_dwTemplateID; } }
        public EKungfuPos KungfuPos { get { return m_eKungfuPos; } }
    }

    public class KungfuLevelupMessage : core.message.CliRetCodeMessage
    {
        UInt32 m_dwTemplateID;

        public KungfuLevelupMessage(UInt32 dwTemplateID, ECliRetCode eCliRetCode)
            : base(MessageType.KungfuLevelup, eCliRetCode)
        {
            m_dwTemplateID = dwTemplateID;
        }

        /// <summary>
        /// Named Template rather than TemplateID as in the sibling messages, though it returns the
        /// same template ID field.
        /// </summary>
        public UInt32 Template { get { return m_dwTemplateID; } }
    }

    public class KungfuCompoundMessage : core.message.CliRetCodeMessage
    {
        UInt32 m_dwKungfuID;

        /// <summary>
        /// Carries a kungfu ID rather than a template ID.
        /// </summary>
        public KungfuCompoundMessage(UInt32 dwKungfuID, ECliRetCode eCliRetCode)
            : base(MessageType.KungfuCompound, eCliRetCode)
        {
            m_dwKungfuID = dwKungfuID;
        }

        public UInt32 KungfuID { get { return m_dwKungfuID; } }
    }
    public class HeroLevelupMessage : core.message.CliRetCodeMessage
    {
        UInt32 m_dwTemplateID;

        public HeroLevelupMessage(UInt32 dwTemplateID, ECliRetCode eCliRetCode)
            : base(MessageType.HeroLevelup, eCliRetCode)
        {
            m_dwTemplateID = dwTemplateID;
        }

        public UInt32 TemplateID { get { return m_dwTemplateID; } }
    }

    public class EquipLevelupMessage : core.message.CliRetCodeMessage
    {
        UInt32 m_dwTemplateID;
        EEquipPart m_eEquipPart;
        ushort m_wLevelUpCount;
        ushort m_wBaojiCount;
        int m_nSaveGold;

        /// <summary>
        /// The five payload values come before the return code; SaveGold is the only signed
        /// payload, while the two counts are ushort.
        /// </summary>
        public EquipLevelupMessage(UInt32 dwTemplateID, EEquipPart eEquipPart, ushort wLevelUpCount, ushort wBaoJiCount, int nSaveGold, ECliRetCode eCliRetCode)
            : base(MessageType.EquipLevelup, eCliRetCode)
        {
            m_dwTemplateID = dwTemplateID;
            m_eEquipPart = eEquipPart;
            m_wLevelUpCount = wLevelUpCount;
            // The wBaoJiCount argument is stored in m_wBaojiCount and exposed as BaoJiCount.
            m_wBaojiCount = wBaoJiCount;
            m_nSaveGold = nSaveGold;
        }

        public UInt32 TemplateID { get { return m_dwTemplateID; } }
        public EEquipPart EquipPart { get { return m_eEquipPart; } }
        public ushort LevelUpCount { get { return m_wLevelUpCount; } }
        public ushort BaoJiCount { get { return m_wBaojiCount; } }
        public int SaveGold { get { return m_nSaveGold; } }
    }

    public class EquipRefiningMessage : core.message.CliRetCodeMessage
    {
        bool m_bEvolutionSuccess;
        uint m_dwTemplateID;
        EEquipPart m_eEquipPart;

        /// <summary>
        /// Here the return code is the third argument and the evolution success flag comes after
        /// it, unlike the messages that end with the return code.
        /// </summary>
        public EquipRefiningMessage(uint dwTemplateID, EEquipPart eEquipPart, ECliRetCode eCliRetCode, bool bEvolutionSuccess)
            : base(MessageType.EquipRefining, eCliRetCode)
        {
            m_dwTemplateID = dwTemplateID;
            m_eEquipPart = eEquipPart;
            m_bEvolutionSuccess = bEvolutionSuccess;
        }

        public uint TemplateID { get { return m_dwTemplateID; } }
        public EEquipPart EquipPart { get { return m_eEquipPart; } }
        public bool EvolutionSuccess { get { return m_bEvolutionSuccess; } }
    }

    /// <summary>
    /// Derives from Message, not CliRetCodeMessage, so it carries only the suit attribute ID and no
    /// return code.
    /// </summary>
    public class SuitAttrChangedMessage : core.message.Message
    {
        UInt32 m_dwSuitAttrID;

        public SuitAttrChangedMessage(UInt32 dwSuitAttrID)
            : base(MessageType.SuitAttrChanged)
        {
            m_dwSuitAttrID = dwSuitAttrID;
        }

        public UInt32 SuitAttrID { get { return m_dwSuitAttrID; } }
    }

    public class HeroEvolutionMessage : core.message.CliRetCodeMessage
    {
        UInt32 m_dwTemplateID;

        public HeroEvolutionMessage(UInt32 dwTemplateID, ECliRetCode eCliRetCode)
            : base(MessageType.HeroEvolution, eCliRetCode)
        {
            m_dwTemplateID = dwTemplateID;
        }

        public UInt32 TemplateID { get { return m_dwTemplateID; } }
    }
    //*************Skill Message******************
    public class SkillLevelupMessage : core.message.CliRetCodeMessage
    {
        UInt32 m_dwTemplateID;
        UInt16 m_wSkillGroupID;

        /// <summary>
        /// Identifies the skill by template ID plus skill group ID.
        /// </summary>
        public SkillLevelupMessage(UInt32 dwTemplateID,UInt16 wSkillGroupID, ECliRetCode eCliRetCode)
            : base(MessageType.SkillLevelup, eCliRetCode)
        {
            m_dwTemplateID = dwTemplateID;
            m_wSkillGroupID = wSkillGroupID;
        }

        public UInt32 TemplateID { get { return m_dwTemplateID; } }
        public UInt16 SkillGroupID { get { return m_wSkillGroupID; } }
    }

    /// <summary>
    /// Carries no payload; only its MessageType distinguishes it.
    /// </summary>
    public class SkillPointChangedMessage : core.message.Message
    {

        public SkillPointChangedMessage()
            : base(MessageType.SkillPointChanged)
        {

        }
    }

    /// <summary>
    /// Only the return code is carried.
    /// </summary>
    public class BuySkillPointMessage : core.message.CliRetCodeMessage
    {
        public BuySkillPointMessage(ECliRetCode eCliRetCode)
            : base(MessageType.BuySkillPoint, eCliRetCode)
        {
        }
    }

    public class HeroCallingMessage : core.message.CliRetCodeMessage
    {
        private UInt32 m_dwRoleID;
        /// <summary>
        /// Takes the return code first and the role ID second, the reverse of the order used by
        /// most other constructors here.
        /// </summary>
        public HeroCallingMessage(ECliRetCode eCliRetCode, UInt32 dwRoleID)
            : base(MessageType.HeroCalling, eCliRetCode)
        {
            m_dwRoleID = dwRoleID;
        }


        public UInt32 RoleID { get { return m_dwRoleID; } }
    }
    public class MeridianRelatedMessage : core.message.CliRetCodeMessage
    {
        UInt32 m_dwTemplateID;

        /// <summary>
        /// Every instance uses MessageType.MeridianUp as its type.
        /// </summary>
        public MeridianRelatedMessage(UInt32 dwTemplateID, ECliRetCode eCliRetCode)
            : base(MessageType.MeridianUp, eCliRetCode)
        {
            m_dwTemplateID = dwTemplateID;
        }

        public UInt32 TemplateID { get { return m_dwTemplateID; } }
    }

    public class EnchantRelatedMessage : core.message.CliRetCodeMessage
    {
        UInt32 m_dwTemplateID;

        private EKungfuPos m_eKungfuPos;

        /// <summary>
        /// Every instance is typed MessageType.Enchant; the position is exposed through the
        /// property KunfuPos, spelled as it stands.
        /// </summary>
        public EnchantRelatedMessage(UInt32 dwTemplateID, EKungfuPos eKungfuPos ,ECliRetCode eCliRetCode)
            : base(MessageType.Enchant, eCliRetCode)
        {
            m_dwTemplateID = dwTemplateID;
            m_eKungfuPos = eKungfuPos;
        }

        public UInt32 TemplateID { get { return m_dwTemplateID; } }
        public EKungfuPos KunfuPos { get { return m_eKungfuPos; } }
    }
}
