using System;
using System.Collections.Generic;
using OBBENOR;

namespace GameCore
{
	/// <summary>
	/// 点金手: buying gold with yuanbao. Sends the DianJin request, keeps the results of the
	/// latest requests (RpcC2GReq_DianJin fills DianJinrRecord, at most m_dwDianJinMaxCount of
	/// them), and keeps the account's DianJin state the server notifies.
	/// </summary>
	public class DianJinProcessor
	{
		private CCore m_pCore;
		private List<DianJinRes> m_oDianJinRecord = new List<DianJinRes>();

		/// <summary>
		/// How many results DianJinrRecord keeps, the latest ones; enough for one request of the
		/// largest count (10). It must stay above 0: the reply handler makes room by removing
		/// from the front while the list is this long.
		/// </summary>
		public int m_dwDianJinMaxCount = 10;

		public DianJinProcessor(CCore pCore)
		{
			m_pCore = pCore;
		}

		public List<DianJinRes> DianJinrRecord
		{
			get { return m_oDianJinRecord; }
		}

		/// <summary>
		/// Asks the server to run DianJin nCount times (1, 5 or 10 on the client's screen).
		/// </summary>
		public void DianJin(int nCount)
		{
			DianJinArg oArg = new DianJinArg();
			oArg.m_dwCount = (uint)nCount;
			m_pCore.CallRpc(RpcC2GReq_DianJin.PROTOCOL_TYPE, oArg);
		}

		/// <summary>
		/// The gold the account got in its nIndex-th DianJin of the day (from 0), or 0 when there
		/// is no such entry.
		/// </summary>
		public uint GetDianJinGoldCount(int nIndex)
		{
			AccountDianJinInfo oInfo = _GetAccountDianJinInfo();
			if (oInfo == null || nIndex < 0 || nIndex >= oInfo.m_oVecDianJinInfo.Count)
			{
				return 0;
			}
			return oInfo.m_oVecDianJinInfo[nIndex].m_dwGoldCount;
		}

		/// <summary>
		/// The yuanbao the nTimes-th DianJin costs, from the system buy cost table; 0 when the
		/// table has no row for that count.
		/// </summary>
		public uint GetDianJinSpendYuanBaoCount(int nTimes)
		{
			SystemBuyCostCfg oCfg = m_pCore.TableMgr.SystemBuyCostTable.GetSystemBuyCostCfg((ushort)nTimes);
			if (oCfg == null)
			{
				return 0;
			}
			return oCfg.m_dwDianJinSpendYuanBao;
		}

		/// <summary>
		/// How many DianJin the account's VIP level allows a day.
		/// </summary>
		public int GetMaxDianJinCount()
		{
			CAccount oAccount = m_pCore.Account;
			if (oAccount == null || oAccount.AccountInfo == null)
			{
				return 0;
			}
			VipTableCfg oCfg = m_pCore.TableMgr.VipTable.GetVipTableCfg(oAccount.GetVipLevel());
			if (oCfg == null)
			{
				CLogProcessor.Instance().LOG_WRN("DianJinProcessor::GetMaxDianJinCount, no vip cfg:{0}", oAccount.GetVipLevel());
				return 0;
			}
			return (int)oCfg.m_dwDianJinCount;
		}

		public void UpdateDianJinState(AccountDianJinInfo oInfo)
		{
			CAccount oAccount = m_pCore.Account;
			if (oAccount == null || oAccount.AccountInfo == null)
			{
				return;
			}
			oAccount.AccountInfo.m_oAccountMainData.m_oAccountDianJinInfo = oInfo;
		}

		private AccountDianJinInfo _GetAccountDianJinInfo()
		{
			CAccount oAccount = m_pCore.Account;
			if (oAccount == null || oAccount.AccountInfo == null)
			{
				return null;
			}
			return oAccount.AccountInfo.m_oAccountMainData.m_oAccountDianJinInfo;
		}
	}
}
