/*
 * Holds the client's mailbox as a dictionary of MailDataInfo keyed by mail ID, inside the
 * MailBagDBData passed to Init, and pairs it with outgoing requests. Methods ending in Req only
 * send a protocol through CCore and return whether the send succeeded; they leave the dictionary
 * untouched. AddMail, DeleteMail, ClearMail and ReadMail change the dictionary directly. Init must
 * run first, because every other method uses the two fields it sets.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
    public class CMailBag
	{
        
		public CMailBag()
		{
		}
		
		~CMailBag()
		{
		}
		
		/// <summary>
		/// Keeps the references passed in, then calls ClearAutoReceive, which reads the mail list
		/// and sends through the core, so both fields must be assigned before that call. Always
		/// returns true.
		/// </summary>
		public bool Init(MailBagDBData oMailBagDBData, CCore oCore)
		{
			m_oMailBagDBData = oMailBagDBData;
			m_oCore = oCore;

            ClearAutoReceive();
			return true;
		}

		public void AddMail(uint dwMaxMailID, MailDataInfo oMailDataInfo)
		{
			// The max ID is updated even when the ID is already present; a duplicate keeps the
			// stored entry and drops the new oMailDataInfo.
			m_oMailBagDBData.m_dwMaxMailID = dwMaxMailID;

			if (!m_oMailBagDBData.m_oMailList.ContainsKey(dwMaxMailID))
			{
				m_oMailBagDBData.m_oMailList.Add(dwMaxMailID, oMailDataInfo);
			}
		}

		/// <summary>
		/// Sends the delete request only; the entry stays in the local list until DeleteMail is
		/// called for it.
		/// </summary>
		public bool DeleteMailReq(uint dwMailID)
		{
			PtcC2GReq_DeleteMail oPtc = new PtcC2GReq_DeleteMail();
			oPtc.m_dwMailID = dwMailID;
			if (!m_oCore.SendProtocol(oPtc))
			{
				return false;
			}
			return true;
		}

		public void DeleteMail(uint dwMailID)
		{
			if (m_oMailBagDBData.m_oMailList.ContainsKey(dwMailID))
			{
				m_oMailBagDBData.m_oMailList.Remove(dwMailID);
			}
		}

		public void DeleteMail(List<uint> oMailIDList)
		{
			for (int i = 0; i < oMailIDList.Count; i++)
			{
				DeleteMail(oMailIDList[i]);
			}
		}

		public void ClearMail(List<uint> oMailIDList)
		{
			for (int i = 0; i < oMailIDList.Count; i++)
			{
				ClearMail(oMailIDList[i]);
			}
		}

		/// <summary>
		/// Zeroes every reward field and empties the attachments but keeps the mail itself. These
		/// are the six fields that GetAllAttachmentReq and ClearAutoReceive test, so a cleared mail
		/// is no longer picked up by either.
		/// </summary>
		public void ClearMail(uint dwMailID)
		{
			if (m_oMailBagDBData.m_oMailList.ContainsKey(dwMailID))
			{
				m_oMailBagDBData.m_oMailList[dwMailID].m_dwTili = 0;
                m_oMailBagDBData.m_oMailList[dwMailID].m_nGold = 0;
                m_oMailBagDBData.m_oMailList[dwMailID].m_qwYuanBao = 0;
                m_oMailBagDBData.m_oMailList[dwMailID].m_dwGuildContribution = 0;
				m_oMailBagDBData.m_oMailList[dwMailID].m_oAttachment.Clear();
                m_oMailBagDBData.m_oMailList[dwMailID].m_wZhengBaTimes = 0;
			}
		}

		public bool ReadMailReq(uint dwMailID)
		{
			PtcC2GReq_ReadMail oPtc = new PtcC2GReq_ReadMail();
			oPtc.m_dwMailID = dwMailID;
			if (!m_oCore.SendProtocol(oPtc))
			{
				return false;
			}
			return true;
		}

		public void ReadMail(uint dwMailID)
		{
			if (m_oMailBagDBData.m_oMailList.ContainsKey(dwMailID))
			{
				m_oMailBagDBData.m_oMailList[dwMailID].m_btIsRead = 1;
			}
		}

        public bool GetMailAttachmentReq(uint dwMailID)
        {
            List<uint> oMailIDList = new List<uint>();
            oMailIDList.Add(dwMailID);

            return GetMailAttachmentReq(oMailIDList);
        }

        // 领取本地全部邮件的附件
        public bool GetAllAttachmentReq()
        {
            List<uint> oMailIDList = new List<uint>();

            foreach (KeyValuePair<uint, MailDataInfo> kvp in m_oMailBagDBData.m_oMailList)
            {
                // A mail qualifies when any one reward field is non-zero; for example, a mail
                // holding only m_dwTili = 5 is included. When none qualify, the request is still
                // sent with an empty list.
                if ((kvp.Value.m_nGold > 0) ||
                    (kvp.Value.m_qwYuanBao > 0) ||
                    (kvp.Value.m_oAttachment.Count > 0) ||
                    (kvp.Value.m_wZhengBaTimes > 0) ||
                    (kvp.Value.m_dwTili > 0) ||
                    (kvp.Value.m_dwGuildContribution > 0))
                {
                    oMailIDList.Add(kvp.Key);
                }
            }

            return GetMailAttachmentReq(oMailIDList);
        }

		public bool GetMailAttachmentReq(List<uint> oMailIDList)
		{
			PtcC2GReq_GetMailAttachment oPtc = new PtcC2GReq_GetMailAttachment();
			oPtc.m_oMailIDList = oMailIDList;
 			if (!m_oCore.SendProtocol(oPtc))
			{
				return false;
			}
			return true;
		}

        // 删除全部的邮件
		public bool DeleteAllMail()
		{
			PtcC2GReq_DeleteAllMail oPtc = new PtcC2GReq_DeleteAllMail();
			if (!m_oCore.SendProtocol(oPtc))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Sorts by send time descending: with send times 200 and 100 it returns -1, so the mail
		/// sent at 200 comes first.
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
		/// Builds unread mails followed by read mails, each group newest first by Compare, so
		/// dictionary order does not matter. Mails with a non-zero m_btAutoReceive are left out.
		/// Equal send times may come out in either order, because List.Sort is not stable.
		/// </summary>
		public List<MailDataInfo> GetMailList()
		{
			List<MailDataInfo> oReadMailList = new List<MailDataInfo>();
			List<MailDataInfo> oUnReadMailList = new List<MailDataInfo>();

			foreach (KeyValuePair<uint, MailDataInfo> kvp in m_oMailBagDBData.m_oMailList)
			{
				if (kvp.Value.m_btAutoReceive == 0)
				{
					if (kvp.Value.m_btIsRead == 1)
					{
						oReadMailList.Add(kvp.Value);
					}
					else
					{
						oUnReadMailList.Add(kvp.Value);
					}
				}
			}

			oUnReadMailList.Sort(Compare);
			oReadMailList.Sort(Compare);

			oUnReadMailList.AddRange(oReadMailList);

			return oUnReadMailList;
		}

		public bool CanMailNotice()
		{
			foreach (KeyValuePair<uint, MailDataInfo> kvp in m_oMailBagDBData.m_oMailList)
			{
				if (kvp.Value.m_btAutoReceive == 0 && kvp.Value.m_btIsRead == 0)
				{
					return true;
				}
			}

			return false;
		}

        public ushort GetUnReadMailCount()
        {
            ushort wUnReadMailCount = 0;
            foreach (KeyValuePair<uint, MailDataInfo> kvp in m_oMailBagDBData.m_oMailList)
            {
                if (kvp.Value.m_btAutoReceive == 0 && kvp.Value.m_btIsRead == 0)
                {
                    wUnReadMailCount++;
                }
            }

            return wUnReadMailCount;
        }

		/// <summary>
		/// Gathers the mails flagged for auto-receive that still hold a reward and asks for all
		/// their attachments in one request. Nothing is sent when none qualify, and the local
		/// entries are not changed here.
		/// </summary>
		public void ClearAutoReceive()
		{
			List<uint> oMailIdList = new List<uint>();
			foreach (KeyValuePair<uint, MailDataInfo> kvp in m_oMailBagDBData.m_oMailList)
			{
				if (kvp.Value.m_qwYuanBao != 0 || kvp.Value.m_nGold != 0 || kvp.Value.m_dwTili != 0 || kvp.Value.m_oAttachment.Count != 0 || kvp.Value.m_wZhengBaTimes != 0 || kvp.Value.m_dwGuildContribution != 0)
				{
					if (kvp.Value.m_btAutoReceive > 0)
					{
						oMailIdList.Add(kvp.Key);
					}
				}
			}

			if (oMailIdList.Count > 0)
			{
				GetMailAttachmentReq(oMailIdList);
			}
		}

		private CCore m_oCore;
		private MailBagDBData m_oMailBagDBData;
	}
}
