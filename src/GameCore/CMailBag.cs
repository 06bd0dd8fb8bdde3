/*
 * Keeps the client's copy of the mail bag and sends the mail protocols to the server through the
 * core. Init must run first: it stores the mail data and core that every other method uses, then
 * asks at once for the attachments of any auto-receive mail that carries a reward. Methods ending
 * in Req only send a request and report whether sending worked. The list itself changes only
 * through AddMail, DeleteMail and ReadMail. The query methods hide auto-receive mail, so the list,
 * the unread count and the notice flag all agree on which mails count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameCore;
using OBBENOR;

namespace GameCore
{
    public class CMailBag
    {
        /// <summary>
        /// Used only to send protocols, so it must be set by Init before any Req method is called.
        /// </summary>
        private CCore m_oCore;

        public CMailBag()
        {
        }

        ~CMailBag()
        {
        }
        /// <summary>
        /// Shared state for every method; its m_oMailList is keyed by mail ID.
        /// </summary>
        private MailBagDBData m_oMailBagDBData;

        public bool Init(MailBagDBData oMailBagDBData, CCore oCore)
        {
            m_oMailBagDBData = oMailBagDBData;
            m_oCore = oCore;

            // Needs m_oMailBagDBData set on the line above, because it walks the mail list.
            ClearAutoReceive();
            return true;
        }

        public void AddMail(UInt32 dwMaxMailID, MailDataInfo oMailDataInfo)
        {
            // The stored maximum ID is overwritten even when the mail is already present.
            m_oMailBagDBData.m_dwMaxMailID = dwMaxMailID;
            // A duplicate ID keeps the mail already stored and drops the new one.
            if (!m_oMailBagDBData.m_oMailList.ContainsKey(dwMaxMailID))
            {
                m_oMailBagDBData.m_oMailList.Add(dwMaxMailID, oMailDataInfo);
            }
        }

        /// <summary>
        /// Only sends the request; the local list is left as it is until DeleteMail is called.
        /// </summary>
        public bool DeleteMailReq(UInt32 dwMailID)
        {
            PtcC2GReq_DeleteMail oPtcC2GReq_DeleteMail = new PtcC2GReq_DeleteMail();
            oPtcC2GReq_DeleteMail.m_dwMailID = dwMailID;

            if (!m_oCore.SendProtocol(oPtcC2GReq_DeleteMail))
            {
                return false;
            }

            return true;
        }

        public void DeleteMail(UInt32 dwMailID)
        {
            if (m_oMailBagDBData.m_oMailList.ContainsKey(dwMailID))
            {
                m_oMailBagDBData.m_oMailList.Remove(dwMailID);
            }
        }

        /// <summary>
        /// Each ID goes through the single-ID overload, so IDs that are not in the bag are skipped
        /// without error.
        /// </summary>
        public void DeleteMail(List<UInt32> oMailIDList)
        {
            for (int i = 0; i < oMailIDList.Count; i++)
            {
                DeleteMail(oMailIDList[i]);
            }
        }

        /// <summary>
        /// Only sends the request; the local read flag is set separately by ReadMail.
        /// </summary>
        public bool ReadMailReq(UInt32 dwMailID)
        {
            PtcC2GReq_ReadMail oPtcC2GReq_ReadMail = new PtcC2GReq_ReadMail();
            oPtcC2GReq_ReadMail.m_dwMailID = dwMailID;

            if (!m_oCore.SendProtocol(oPtcC2GReq_ReadMail))
            {
                return false;
            }

            return true;
        }

        public void ReadMail(UInt32 dwMailID)
        {
            if (m_oMailBagDBData.m_oMailList.ContainsKey(dwMailID))
            {
                // A mail counts as read only when this flag equals 1.
                m_oMailBagDBData.m_oMailList[dwMailID].m_btIsRead = 1;
            }
        }

        /// <summary>
        /// Wraps the single ID in a list so that both kinds of request share one protocol.
        /// </summary>
        public bool GetMailAttachmentReq(UInt32 dwMailID)
        {
            List<UInt32> oMailIDList = new List<UInt32>();
            oMailIDList.Add(dwMailID);
            return GetMailAttachmentReq(oMailIDList);
        }

        public bool GetAllAttachmentReq()
        {
            List<UInt32> oMailIDList = new List<UInt32>();
            foreach (KeyValuePair<UInt32, MailDataInfo> key in m_oMailBagDBData.m_oMailList)
            {
                // A mail qualifies if any of the six reward fields is non-zero, and auto-receive
                // mails are included. The request is sent even when no mail qualifies, in which
                // case the list is empty.
                if (key.Value.m_nGold > 0 || key.Value.m_qwYuanBao > 0 || key.Value.m_oAttachment.Count > 0 || key.Value.m_wZhengBaTimes > 0 || key.Value.m_dwTili > 0 || key.Value.m_dwGuildContribution > 0)
                {
                    oMailIDList.Add(key.Key);
                }
            }
            return GetMailAttachmentReq(oMailIDList);
        }

        public bool GetMailAttachmentReq(List<UInt32> oMailIDList)
        {
            PtcC2GReq_GetMailAttachment oPtcC2GReq_GetMailAttachment = new PtcC2GReq_GetMailAttachment();
            oPtcC2GReq_GetMailAttachment.m_oMailIDList = oMailIDList;

            if (!m_oCore.SendProtocol(oPtcC2GReq_GetMailAttachment))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sorts newest first. For send times 200 and 100 this returns -1, so the mail sent at 200
        /// comes first.
        /// </summary>
        public static int Compare(MailDataInfo oParam1, MailDataInfo oParam2)
        {
            if (oParam1.m_dwSendTime > oParam2.m_dwSendTime)
            {
                return -1;
            }
            else if (oParam1.m_dwSendTime < oParam2.m_dwSendTime)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Builds a new list with unread mail first and read mail after it, each part sorted newest
        /// first. Auto-receive mail is left out.
        /// </summary>
        public List<MailDataInfo> GetMailList()
        {
            List<MailDataInfo> oReadList = new List<MailDataInfo>();
            List<MailDataInfo> oUnReadList = new List<MailDataInfo>();
            foreach (KeyValuePair<UInt32, MailDataInfo> key in m_oMailBagDBData.m_oMailList)
            {
                if (key.Value.m_btAutoReceive > 0)
                {
                    continue;
                }
                if (key.Value.m_btIsRead == 1)
                {
                    oReadList.Add(key.Value);
                }
                else
                {
                    oUnReadList.Add(key.Value);
                }
            }
            // List.Sort is not stable, so mails with the same send time may appear in any order.
            oUnReadList.Sort(new Comparison<MailDataInfo>(Compare));
            oReadList.Sort(new Comparison<MailDataInfo>(Compare));
            // Appending the read mails after the unread ones puts all unread mail at the top.
            oUnReadList.AddRange(oReadList);
            return oUnReadList;
        }

        /// <summary>
        /// Uses the same test as GetUnReadMailCount, but stops at the first match.
        /// </summary>
        public bool CanMailNotice()
        {
            foreach (KeyValuePair<UInt32, MailDataInfo> key in m_oMailBagDBData.m_oMailList)
            {
                if (key.Value.m_btAutoReceive == 0 && key.Value.m_btIsRead == 0)
                {
                    return true;
                }
            }
            return false;

        }

        public UInt16 GetUnReadMailCount()
        {
            UInt16 wCount = 0;
            foreach (KeyValuePair<UInt32, MailDataInfo> key in m_oMailBagDBData.m_oMailList)
            {
                if (key.Value.m_btAutoReceive == 0 && key.Value.m_btIsRead == 0)
                {
                    wCount++;
                }
            }
            return wCount;
        }

        /// <summary>
        /// Sends one attachment request covering every auto-receive mail that holds at least one
        /// reward.
        /// </summary>
        public void ClearAutoReceive()
        {
            List<UInt32> oMailIDList = new List<UInt32>();
            foreach (KeyValuePair<UInt32, MailDataInfo> key in m_oMailBagDBData.m_oMailList)
            {
                // A mail with none of the six rewards is skipped whether or not it is
                // auto-receive.
                if (key.Value.m_qwYuanBao == 0 && key.Value.m_nGold == 0 && key.Value.m_dwTili == 0 && key.Value.m_oAttachment.Count == 0 && key.Value.m_wZhengBaTimes == 0 && key.Value.m_dwGuildContribution == 0)
                {
                    continue;
                }
                if(key.Value.m_btAutoReceive > 0)
                {
                    oMailIDList.Add(key.Key);
                }
            }
            // No request is sent when nothing qualifies.
            if (oMailIDList.Count > 0)
            {
                GetMailAttachmentReq(oMailIDList);
            }
        }
    }
}
