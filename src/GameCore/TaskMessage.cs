/*
 * Defines four message types for task events, each fixing its message type in the base constructor
 * and exposing its values only through getters. Within this code, CTaskBag.SendTaskListReq
 * constructs TaskListMessage and posts it to the core's dispatcher. The list message holds the
 * dictionary it was given rather than a copy, so receivers share the task bag's live map.
 */
#region

using System.Collections.Generic;
using core.message;

#endregion

namespace GameCore
{
    public class TaskListMessage : Message
    {
        /// <summary>
        /// Same instance that was passed in; nothing here copies or locks it.
        /// </summary>
        private SortedDictionary<ushort, TaskShowData> m_oMapCurTasks;

        public TaskListMessage(SortedDictionary<ushort, TaskShowData> oMapCurTasks)
            : base(MessageType.TaskList)
        {
            m_oMapCurTasks = oMapCurTasks;
        }

        public SortedDictionary<ushort, TaskShowData> CurTasks
        {
            get { return m_oMapCurTasks; }
        }
    }

    public class TaskStateChangeMessage : Message
    {
        /// <summary>
        /// Task ID and new state, typically forwarded to CTaskBag.OnTaskStateChange, where end and
        /// delete remove the task.
        /// </summary>
        private ushort m_wTaskID;
        private ETaskState m_eTaskState;

        public TaskStateChangeMessage(ushort wTaskID, ETaskState eTaskState)
            : base(MessageType.TaskStateChange)
        {
            m_wTaskID = wTaskID;
            m_eTaskState = eTaskState;
        }

        public ushort TaskID
        {
            get { return m_wTaskID; }
        }

        public ETaskState TaskState
        {
            get { return m_eTaskState; }
        }
    }

    public class TaskDataChangeMessage : Message
    {
        private ushort m_wTaskID;
        /// <summary>
        /// Whole replacement entry, matching how CTaskBag.OnTaskDataChange overwrites the entry
        /// rather than merging fields.
        /// </summary>
        private TaskShowData m_stTaskData;

        public TaskDataChangeMessage(ushort wTaskID, TaskShowData stTaskData)
            : base(MessageType.TaskDataChange)
        {
            m_wTaskID = wTaskID;
            m_stTaskData = stTaskData;
        }

        public ushort TaskID
        {
            get { return m_wTaskID; }
        }

        public TaskShowData TaskData
        {
            get { return m_stTaskData; }
        }
    }

    public class TaskDrawPrizeResultMsg : Message
    {
        private ushort m_wTaskID;
        /// <summary>
        /// Result code for a prize draw of this task ID, as requested by
        /// CTaskBag.SendDrawTaskPrizeReq.
        /// </summary>
        private ECliRetCode m_eErrCode;

        public TaskDrawPrizeResultMsg(ushort wTaskID, ECliRetCode eErrCode)
            : base(MessageType.TaskDrawPrizeResult)
        {
            m_wTaskID = wTaskID;
            m_eErrCode = eErrCode;
        }

        public ushort TaskID
        {
            get { return m_wTaskID; }
        }

        public ECliRetCode ErrCode
        {
            get { return m_eErrCode; }
        }
    }
}
