/*
 * Keeps the client's view of quest progress: a sorted map of current tasks by ID, and a persisted
 * data block holding finished-task bit sets and daily activity box state. Init must run first,
 * because the core and the persisted block are set only there. Server updates arrive through
 * OnTaskStateChange and OnTaskDataChange. Finishing or deleting a task removes it from both the
 * live map and the persisted current-task map, and finishing also sets the task's finish bit.
 * Requests leave through the core as a posted message, an RPC or a protocol send.
 */
using System;
using System.Collections.Generic;
using core;
using System.Linq;
/*
 * 任务背包,负责任务逻辑
 */

namespace GameCore
{
    public class CTaskBag
    {
        private CCore m_pCore;
        /// <summary>
        /// Persisted block shared by reference with the caller of Init; the finish bit sets, the
        /// activity total and the box-received mask are all read and written here.
        /// </summary>
        private TaskBagDBData m_oTaskBagDBData;
        /// <summary>
        /// Live task map. SetCurTasks replaces it by reference, and GetTasks and TaskListMessage
        /// hand out this same instance, so edits made through any of them are shared.
        /// </summary>
        private SortedDictionary<ushort, TaskShowData> m_oCurTask = new SortedDictionary<ushort, TaskShowData>();

        public CTaskBag()
        {
        }

        ~CTaskBag()
        {
        }

        //初始化
        public bool Init(TaskBagDBData stTaskBagData, CCore pCore)
        {
            // Only references are stored; nothing is copied into m_oCurTask here, and the method
            // returns true in every case.
            m_pCore = pCore;
            m_oTaskBagDBData = stTaskBagData;

            return true;
        }

        public void SetCurTasks(SortedDictionary<ushort, TaskShowData> roMapCurTasks)
        {
            m_oCurTask = roMapCurTasks;
        }

        public TaskShowData GetTaskByTaskID(ushort wTaskID)
        {
            if (!m_oCurTask.ContainsKey(wTaskID))
            {
                return null;
            }
            return m_oCurTask[wTaskID];
        }

        public SortedDictionary<ushort, TaskShowData> GetTasks()
        {
            return m_oCurTask;
        }

        public void OnTaskStateChange(ushort wTaskID, ETaskState eTaskState)
        {
            // An ID that is not yet tracked is added with whatever state arrives, even end or
            // delete, and no finish bit is set for it; only a task already in the map goes through
            // the branches below.
            if (!m_oCurTask.ContainsKey(wTaskID))
            {
                TaskShowData curTaskData = new TaskShowData();
                curTaskData.m_eTaskState = eTaskState;
                m_oCurTask.Add(wTaskID, curTaskData);
                return;
            }

            // End removes the task and records it as finished; delete removes it without a finish
            // bit; any other state updates the stored entry in place.
            if (eTaskState == ETaskState.TASK_STATE_END)
            {
                _OnTaskFinish(wTaskID);
            }
            else if (eTaskState == ETaskState.TASK_STATE_DELETE)
            {
                _OnTaskDelete(wTaskID);
            }
            else
            {
                m_oCurTask[wTaskID].m_eTaskState = eTaskState;
            }
        }

        public void OnTaskDataChange(ushort wTaskID, TaskShowData stTaskDataInfo)
        {
            // Replaces the whole entry rather than single fields, and only in the live map; the
            // persisted current-task map is left as it is.
            if (m_oCurTask.ContainsKey(wTaskID))
            {
                m_oCurTask[wTaskID] = stTaskDataInfo;
            }
            else
            {
                m_oCurTask.Add(wTaskID, stTaskDataInfo);
            }
        }

        private void _OnTaskFinish(ushort wTaskID)
        {

            _OnTaskDelete(wTaskID);

            // Finished IDs are packed 64 per bucket: the bucket is ID / 64 and the bit is (ID %
            // 64) - 1, with a remainder of 0 using bit 63. For example, ID 65 gives bucket 1, bit
            // 0; ID 64 gives bucket 1, bit 63; ID 1 gives bucket 0, bit 0.
            byte btUIDIdx = (byte)(wTaskID / 64);
            byte btIdx = (byte)(wTaskID % 64);

            if (btIdx >= 1)
            {
                btIdx--;
            }
            else
            {
                btIdx = 63;
            }
            UInt64 uiPosVal = 1;
            UInt64 uiOneID = uiPosVal << btIdx;

            // A missing bucket starts at zero before the bit is OR-ed in, so bits already set in
            // that bucket are kept.
            if (!m_oTaskBagDBData.m_oTaskFinishState.ContainsKey(btUIDIdx))
            {
                m_oTaskBagDBData.m_oTaskFinishState.Add(btUIDIdx, 0);
            }
            m_oTaskBagDBData.m_oTaskFinishState[btUIDIdx] = m_oTaskBagDBData.m_oTaskFinishState[btUIDIdx] | uiOneID;
        }

        private void _OnTaskDelete(ushort wTaskID)
        {
            m_oCurTask.Remove(wTaskID);
            m_oTaskBagDBData.m_oCurTask.Remove(wTaskID);
        }

        public void SendTaskListReq()
        {
            // The message carries the live dictionary itself rather than a copy, so listeners see
            // later changes to it.
            TaskListMessage pMessage = new TaskListMessage(m_oCurTask);
            m_pCore.MessageDispatcher.PostMessage(pMessage);
        }

        public void SendDrawTaskPrizeReq(ushort wTaskID)
        {
            DrawTaskReqArg reqArg = new DrawTaskReqArg();
            reqArg.m_wTaskID = wTaskID;
            if (!m_pCore.CallRpc(218u, reqArg))
            {
                return;
            }
        }

        // 是否有可领取的任务
        public bool CanTaskNotice(ETaskType eTaskType)
        {
            foreach (var iter in m_oCurTask)
            {
                // Tasks with no table row are skipped; the method returns true on the first task
                // of the requested type that is in the can-reward state.
                var taskData = m_pCore.TableMgr.TaskTable.GetTaskTableCfg(iter.Key);
                if (taskData != null && taskData.m_eTaskType == eTaskType && iter.Value.m_eTaskState == ETaskState.TASK_STATE_CAN_REWARD)
                {
                    return true;
                }
            }
            return false;
        }

        public bool CanDailyTaskActivityNotice()
        {
            SortedDictionary<ushort, DailyTaskActivityConf> dicActivityCfg = m_pCore.TableMgr.DailyTaskActivityTable.GetAllDailyTaskActivityConf();
            foreach (var info in dicActivityCfg)
            {
                // Bit n of the received mask marks box ID n as claimed; for example, box 2 tests
                // the value 4. A box counts only if it is unclaimed and its needed activity is at
                // most the current activity.
                if ((m_oTaskBagDBData.m_btBoxReceive & (1 << info.Key)) > 0)
                {
                    continue;
                }

                if (info.Value.m_wNeedActivity > m_oTaskBagDBData.m_wCurActivity)
                {
                    continue;
                }
                return true;
            }
            return false;
        }
        public void UpdateBoxActivity(ushort wCurActivity, byte btBoxReceive)
        {
            // Both values are overwritten with the server's; this mask is what IsBoxReceived and
            // CanDailyTaskActivityNotice test.
            m_oTaskBagDBData.m_wCurActivity = wCurActivity;
            m_oTaskBagDBData.m_btBoxReceive = btBoxReceive;
        }

        public bool DrawBoxPrizeReq(ushort wBoxID)
        {
            PtcC2GReq_DrawBoxPrize ptc = new PtcC2GReq_DrawBoxPrize();
            ptc.m_wBoxID = wBoxID;
            if (!m_pCore.SendProtocol(ptc))
            {
                return false;
            }
            return true;
        }

        public bool IsBoxReceived(ushort wBoxID)
        {
            return (m_oTaskBagDBData.m_btBoxReceive & (1 << wBoxID)) > 0;
        }

        public ushort GetMaxActivity()
        {
            SortedDictionary<ushort, DailyTaskActivityConf> dicActivityCfg = m_pCore.TableMgr.DailyTaskActivityTable.GetAllDailyTaskActivityConf();
            if (dicActivityCfg.Count > 0)
            {
                // The table is sorted by box ID, so this returns the need of the highest-numbered
                // box; an empty table gives 0.
                return dicActivityCfg.Last().Value.m_wNeedActivity;
            }
            return 0;
        }

        public bool IsTaskFinish(ushort wTaskID)
        {

            // Uses the same bucket and bit mapping as _OnTaskFinish; a bucket that was never
            // written means the task is not finished.
            byte btUIDIdx = (byte)(wTaskID / 64);
            byte btIdx = (byte)(wTaskID % 64);

            if (btIdx >= 1)
            {
                btIdx--;
            }
            else
            {
                btIdx = 63;
            }
            if (!m_oTaskBagDBData.m_oTaskFinishState.ContainsKey(btUIDIdx))
            {
                return false;
            }
            return ((((UInt64)1 << btIdx) & m_oTaskBagDBData.m_oTaskFinishState[btUIDIdx]) != 0);
        }
    }
}
