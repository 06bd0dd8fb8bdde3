/*
 * Checks that COctetsStream's marshal format round-trips a structured message. A hero update is
 * filled with scalars, the largest uint32, negative numbers, a list and several maps. It is
 * marshalled, read into a fresh message and compared field by field, and the result is marshalled
 * again to check that the bytes are identical. A second test feeds truncated prefixes of the same
 * bytes and expects UnMarshal to throw.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using Xunit;

public class OctetsStreamTests
{
    private static PtcG2CNtf_UpdateHero _Message()
    {
        PtcG2CNtf_UpdateHero oPtc = new PtcG2CNtf_UpdateHero();
        HeroInfo oHero = oPtc.m_oHeroInfo;
        oHero.m_dwTemplateID = 100001;
        oHero.m_wLevel = 35;
        oHero.m_dwHeroExp = 70000;
        // 0xFFFFFFFF covers the top of the uint32 range.
        oHero.m_oKungfuInfo[EKungfuPos.KUNGFU_POS_NONE] = 0xFFFFFFFF;
        oHero.m_oSkillLevel.Add(new SkillInfo { m_wSkillGroupID = 11, m_wSkillLevel = 2 });
        oHero.m_oSkillLevel.Add(new SkillInfo { m_wSkillGroupID = 300, m_wSkillLevel = 9 });
        oHero.m_oEquipInfo[EEquipPart.EEP_WEAPON] = new EquipData { m_dwEquipID = 5001, m_wEquipLevel = 4, m_dwEquipExp = 1234567 };
        oHero.m_oEquipInfo[EEquipPart.EEP_JADEITE] = new EquipData { m_dwEquipID = 5007, m_wEquipLevel = 1, m_dwEquipExp = 0 };
        // Negative values check that signed fields keep their sign.
        oHero.m_nMeridianAir = -3;
        oHero.m_oMeridianInfo[EAttribute.ATTR_LEVEL] = -20;
        // The keys are added out of order (40000, then 7), and the value 60000 is near the top of
        // the ushort range.
        oHero.m_oYokeSkill[40000] = 3;
        oHero.m_oYokeSkill[7] = 60000;
        oHero.m_wSuitID = 12;
        oHero.m_wSublimateLevel = 5;
        return oPtc;
    }

    private static COctetsStream _Marshal(CData oData)
    {
        COctetsStream os = new COctetsStream();
        os.Marshal(oData);
        return os;
    }

    [Fact]
    public void MessageWithNestedListsAndMapsReadsBackEqual()
    {
        COctetsStream os = _Marshal(_Message());

        PtcG2CNtf_UpdateHero oRead = new PtcG2CNtf_UpdateHero();
        os.UnMarshal(oRead);

        // eos() being true shows that reading consumed every marshalled byte.
        Assert.True(os.eos());
        HeroInfo h = oRead.m_oHeroInfo;
        Assert.Equal(100001u, h.m_dwTemplateID);
        Assert.Equal((ushort)35, h.m_wLevel);
        Assert.Equal(70000u, h.m_dwHeroExp);
        Assert.Equal(0xFFFFFFFFu, h.m_oKungfuInfo[EKungfuPos.KUNGFU_POS_NONE]);
        Assert.Equal(2, h.m_oSkillLevel.Count);
        Assert.Equal((ushort)300, h.m_oSkillLevel[1].m_wSkillGroupID);
        Assert.Equal((ushort)9, h.m_oSkillLevel[1].m_wSkillLevel);
        Assert.Equal(new[] { EEquipPart.EEP_WEAPON, EEquipPart.EEP_JADEITE }, h.m_oEquipInfo.Keys);
        Assert.Equal(1234567u, h.m_oEquipInfo[EEquipPart.EEP_WEAPON].m_dwEquipExp);
        Assert.Equal((ushort)4, h.m_oEquipInfo[EEquipPart.EEP_WEAPON].m_wEquipLevel);
        Assert.Equal(5007u, h.m_oEquipInfo[EEquipPart.EEP_JADEITE].m_dwEquipID);
        Assert.Equal(-3, h.m_nMeridianAir);
        Assert.Equal(-20, h.m_oMeridianInfo[EAttribute.ATTR_LEVEL]);
        // Compared as a SortedDictionary, so only the contents matter, not the order the entries
        // were added in.
        Assert.Equal(new SortedDictionary<uint, ushort> { { 7, 60000 }, { 40000, 3 } }, h.m_oYokeSkill);
        Assert.Equal((ushort)12, h.m_wSuitID);
        Assert.Equal((ushort)5, h.m_wSublimateLevel);

        COctetsStream oAgain = _Marshal(oRead);
        // Both buffers are sliced to Size() because Data() can hold more than was written.
        Assert.Equal(os.Data()[..(int)os.Size()], oAgain.Data()[..(int)oAgain.Size()]);
    }

    [Fact]
    public void ShortDataThrowsOnUnMarshal()
    {
        COctetsStream oFull = _Marshal(_Message());
        // The prefixes are 0, 7, 14 and so on bytes long. Each is shorter than the full message,
        // so each must throw, the empty one included.
        for (uint dwLen = 0; dwLen < oFull.Size(); dwLen += 7)
        {
            COctetsStream oShort = new COctetsStream();
            // PushBack copies only the first dwLen bytes of the full buffer.
            oShort.PushBack(oFull.Data(), dwLen);
            Assert.Throws<IndexOutOfRangeException>(() => oShort.UnMarshal(new PtcG2CNtf_UpdateHero()));
        }
    }
}
