/*
 * Defines two serializable records: a player's mailbox (MailBagDBData) and one mail inside it
 * (MailDataInfo). The mailbox maps mail IDs to MailDataInfo entries and keeps a separate
 * highest-ID value next to that map. Both classes use the same CData pattern. Clear resets the
 * fields in place, CreateData returns a blank instance, and Clone round-trips through a new
 * COctetsStream. Marshal and UnMarshal for each class list the fields in one fixed, matching
 * order, and that order is the encoding.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using GameCore;

/// <summary>
/// 邮箱的DBData
/// </summary>
public class MailBagDBData : CData
{
    /// <summary>
    /// SortedDictionary enumerates its keys in ascending order, so the mails come out sorted by ID.
    /// Because the key is the mail ID, one ID can hold only one mail.
    /// </summary>
    public SortedDictionary<uint, MailDataInfo> m_oMailList = new SortedDictionary<uint, MailDataInfo>();        // 玩家自己的邮件列表key:邮件id  value:MailDataInfo
    /// <summary>
    /// This value is stored on its own and is not computed from the list. Removing mails from the
    /// list leaves it unchanged.
    /// </summary>
    public uint m_dwMaxMailID;         // 玩家自己的邮件ID 最大的ID如果落地服务器无最大ID记录，此ID只增不减

    /// <summary>
    /// Empties the existing dictionary instance and sets the max ID back to 0.
    /// </summary>
    public override void Clear()
    {
        m_oMailList.Clear();
        m_dwMaxMailID = 0;
    }
    public override CData CreateData()
    {
        return new MailBagDBData();
    }
    public override CData Clone()
    {
        COctetsStream OctetStream = new COctetsStream();
        CData NewData = this.CreateData();

        OctetStream.Marshal(this);
        OctetStream.UnMarshal(NewData);
        return NewData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream OctetStream = (COctetsStream)os;
        // The mail list is written first and the max ID second. UnMarshal reads them back in that
        // same order.
        OctetStream.Marshal(m_oMailList);
        OctetStream.Marshal(m_dwMaxMailID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream OctetStream = (COctetsStream)os;
        // The dictionary is passed without ref, so it is filled through the existing instance and
        // the field keeps pointing to the same object.
        OctetStream.UnMarshal(m_oMailList);
        OctetStream.UnMarshal(ref m_dwMaxMailID);
        return os;
    }
}

/// <summary>
/// 邮件DBData的Info数据结构
/// </summary>
public class MailDataInfo : CData
{
    public uint m_dwMailID;                     // 探知的邮件 服务器产生
    public string m_strMailName;               // 邮件的标题
    public string m_strSenderName;             // 邮件的发信人
    public string m_strMailContent;        // 邮件的具体内容
    public uint m_dwSendTime;                  // 发送时间 系统产生
    public byte m_btIsRead;
    public byte m_btCanDelete;
    /// <summary>
    /// Each item ID maps to one ushort count, so a single item type holds at most 65535. A repeated
    /// item ID overwrites the earlier count instead of adding to it.
    /// </summary>
    public SortedDictionary<uint, ushort> m_oAttachment = new SortedDictionary<uint, ushort>(); // 附件信息 <ItemID,ItemCount> 物品和绑定物品逻辑复杂,不再将绑定与否区分ID而存在一处
    /// <summary>
    /// 附件的铜币信息
    /// </summary>
    public int m_nGold;
    /// <summary>
    /// This is a 64-bit unsigned amount, while m_nGold is a signed int.
    /// </summary>
    public ulong m_qwYuanBao;
    public uint m_dwTili;
    public ushort m_wZhengBaTimes;
    public byte m_btAutoReceive;
    public byte m_btNotAdd;
    /// <summary>
    /// 奖池唯一ID，全球邮件领取判重用
    /// 是全球邮件才会有值，否则为0
    /// </summary>
    public uint m_dwGlobalMailIndex; 

    public uint m_dwGuildContribution;

    /// <summary>
    /// Sets the strings to String.Empty rather than null, and gives the attachment map a new empty
    /// instance.
    /// </summary>
    public MailDataInfo()
    {
        m_dwMailID=0;
        m_strMailName = String.Empty;;
        m_strSenderName = String.Empty;;
        m_strMailContent = String.Empty;;
        m_dwSendTime=0;
        m_btIsRead = 0;
        m_btCanDelete = 0;
        m_oAttachment = new SortedDictionary<uint, ushort>();
        m_nGold = 0;
        m_qwYuanBao = 0;
        m_dwTili = 0;
        m_wZhengBaTimes = 0;
        m_btAutoReceive = 0;
        m_btNotAdd = 0;
        m_dwGlobalMailIndex = 0;
        m_dwGuildContribution = 0;
    }

    public override void Clear()
    {
        m_dwMailID=0;
        m_strMailName = String.Empty;
        m_strSenderName = String.Empty;
        m_strMailContent = String.Empty;
        m_dwSendTime=0;
        m_btIsRead = 0;
        m_btCanDelete = 0;
        // Empties the attachment map in place rather than creating a new one.
        m_oAttachment.Clear();
        m_nGold = 0;
        m_qwYuanBao = 0;
        m_dwTili = 0;
        m_wZhengBaTimes = 0;
        m_btAutoReceive = 0;
        m_btNotAdd = 0;
        m_dwGlobalMailIndex = 0;
        m_dwGuildContribution = 0;
    }

    public override CData CreateData()
    {
        return new MailDataInfo();
    }

    public override CData Clone()
    {
        COctetsStream OctetStream = new COctetsStream();
        CData NewData = this.CreateData();

        OctetStream.Marshal(this);
        OctetStream.UnMarshal(NewData);
        return NewData;
    }
    /// <summary>
    /// Writes sixteen fields in a fixed order, with the attachment map between the two flag bytes
    /// and m_nGold. UnMarshal must match this order and each field's type exactly.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream OctetStream = (COctetsStream)os;
        OctetStream.Marshal(m_dwMailID);
        OctetStream.Marshal(m_strMailName);
        OctetStream.Marshal(m_strSenderName);
        OctetStream.Marshal(m_strMailContent);
        OctetStream.Marshal(m_dwSendTime);
        OctetStream.Marshal(m_btIsRead);
        OctetStream.Marshal(m_btCanDelete);
        OctetStream.Marshal(m_oAttachment);
        OctetStream.Marshal(m_nGold);
        OctetStream.Marshal(m_qwYuanBao);
        OctetStream.Marshal(m_dwTili);
        OctetStream.Marshal(m_wZhengBaTimes);
        OctetStream.Marshal(m_btAutoReceive);
        OctetStream.Marshal(m_btNotAdd);
        OctetStream.Marshal(m_dwGlobalMailIndex);
        OctetStream.Marshal(m_dwGuildContribution);

        return os;
    }

    /// <summary>
    /// Mirrors Marshal field by field. The attachment map is filled through the existing instance,
    /// and every other value is read by ref into its field.
    /// </summary>
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream OctetStream = (COctetsStream)os;
        OctetStream.UnMarshal(ref m_dwMailID);
        OctetStream.UnMarshal(ref m_strMailName);
        OctetStream.UnMarshal(ref m_strSenderName);
        OctetStream.UnMarshal(ref m_strMailContent);
        OctetStream.UnMarshal(ref m_dwSendTime);
        OctetStream.UnMarshal(ref m_btIsRead);
        OctetStream.UnMarshal(ref m_btCanDelete);
        OctetStream.UnMarshal(m_oAttachment);
        OctetStream.UnMarshal(ref m_nGold);
        OctetStream.UnMarshal(ref m_qwYuanBao);
        OctetStream.UnMarshal(ref m_dwTili);
        OctetStream.UnMarshal(ref m_wZhengBaTimes);
        OctetStream.UnMarshal(ref m_btAutoReceive);
        OctetStream.UnMarshal(ref m_btNotAdd);
        OctetStream.UnMarshal(ref m_dwGlobalMailIndex);
        OctetStream.UnMarshal(ref m_dwGuildContribution);

        return os;
    }

}
