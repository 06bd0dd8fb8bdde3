/*
 * Stores a player's block state as twelve flags, one text flag and one voice flag for each of six
 * channels, and serializes them as a flat run of booleans. Clear puts every flag back to false,
 * which is also each field's initial value, so a new instance and a cleared one marshal the same
 * way. Clone copies the flags by round-tripping them through a scratch stream.
 */
using OBBENOR;

//频道设置信息
public class ChannelBlockInfo : CData
{

    public ChannelBlockInfo()
    {
        Clear();
    }

    public override void Clear()
    {
        m_bWorldBlocked      = false;
        m_bSystemBlocked     = false;
        m_bGuildBlocked      = false;
        m_bPrivateBlocked    = false;
        m_bTeamBlocked       = false;
        m_bGroupBlocked      = false;
        m_bWorldVoiceBlocked      = false;
        m_bSystemVoiceBlocked     = false;
        m_bGuildVoiceBlocked      = false;
        m_bPrivateVoiceBlocked    = false;
        m_bTeamVoiceBlocked       = false;
        m_bGroupVoiceBlocked      = false;
    }

    
    public override CData CreateData()
    {
        return new ChannelBlockInfo();
    }
    public override CData Clone()
    {
        COctetsStream tmpStream = new COctetsStream();
        CData pData = CreateData();
        tmpStream.Marshal(this);
        tmpStream.UnMarshal(pData);

        return pData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream Stream = (COctetsStream)os;
        // The six text flags go first in the order world, system, guild, private, team, group; the
        // six voice flags follow in that same channel order.
        os.Marshal(m_bWorldBlocked);
        os.Marshal(m_bSystemBlocked);
        os.Marshal(m_bGuildBlocked);
        os.Marshal(m_bPrivateBlocked);
        os.Marshal(m_bTeamBlocked);
        os.Marshal(m_bGroupBlocked);
        os.Marshal(m_bWorldVoiceBlocked);
        os.Marshal(m_bSystemVoiceBlocked);
        os.Marshal(m_bGuildVoiceBlocked);
        os.Marshal(m_bPrivateVoiceBlocked);
        os.Marshal(m_bTeamVoiceBlocked);
        os.Marshal(m_bGroupVoiceBlocked);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream Stream = (COctetsStream)os;
        // This read order must mirror Marshal exactly. For example, adding one flag after
        // m_bGroupBlocked in Marshal only would make UnMarshal read it into m_bWorldVoiceBlocked
        // and shift every voice flag after it by one.
        os.UnMarshal(ref m_bWorldBlocked);
        os.UnMarshal(ref m_bSystemBlocked);
        os.UnMarshal(ref m_bGuildBlocked);
        os.UnMarshal(ref m_bPrivateBlocked);
        os.UnMarshal(ref m_bTeamBlocked);
        os.UnMarshal(ref m_bGroupBlocked);
        os.UnMarshal(ref m_bWorldVoiceBlocked);
        os.UnMarshal(ref m_bSystemVoiceBlocked);
        os.UnMarshal(ref m_bGuildVoiceBlocked);
        os.UnMarshal(ref m_bPrivateVoiceBlocked);
        os.UnMarshal(ref m_bTeamVoiceBlocked);
        os.UnMarshal(ref m_bGroupVoiceBlocked);
        return os;
    }
    
    public bool    m_bWorldBlocked      = false ;//true-世界频道被屏蔽 false-世界频道没有被屏蔽
    public bool    m_bSystemBlocked     = false ;//true-系统频道被屏蔽 false-系统频道没有被屏蔽
    public bool    m_bGuildBlocked      = false ;//true-帮派频道被屏蔽 false-帮派频道没有被屏蔽
    public bool    m_bPrivateBlocked    = false ;//true-【密语】被屏蔽 false-【密语没有被屏蔽】
    public bool    m_bTeamBlocked       = false ;//true-队伍被屏蔽 false-队伍没有被屏蔽
    public bool    m_bGroupBlocked      = false ;//true-组排被屏蔽 false-组排没有被屏蔽

    /// <summary>
    /// The voice flags are independent of the text flags above, so a channel can have its text
    /// blocked and its voice allowed, or the reverse.
    /// </summary>
    public bool    m_bWorldVoiceBlocked      = false ;//true-世界频道语言被屏蔽 false-世界频道语言没有被屏蔽
    public bool    m_bSystemVoiceBlocked     = false ;//true-系统频道语言被屏蔽 false-系统频道语言没有被屏蔽
    public bool    m_bGuildVoiceBlocked      = false ;//true-帮派频道语言被屏蔽 false-帮派频道语言没有被屏蔽
    public bool    m_bPrivateVoiceBlocked    = false ;//true-【密语】语言被屏蔽 false-【密语没有被屏蔽】
    public bool    m_bTeamVoiceBlocked       = false ;//true-队伍语言被屏蔽 false-队伍语言没有被屏蔽
    public bool    m_bGroupVoiceBlocked      = false ;//true-组排语言被屏蔽 false-组排语言没有被屏蔽
}
