/*
 * Schedules processes in two groups: one advanced by the time the caller passes to Update, the
 * other by real time measured between Update calls. New processes and the children of finished
 * ones wait in a next list and join after the current pass. This avoids changing a list while it
 * is being iterated and means they first run on the next Update. Each pass inits Ready processes,
 * updates Running ones, attaches the children of those that succeeded, then drops dead processes.
 * RunImmediately runs a process right away, outside the pass.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace core.process
{
    public class ProcessManager
    {
        public ProcessManager()
        {
        }

        /// <summary>
        /// 计算实际帧时间(ms)
        /// </summary>
        private uint _RealDeltaTime()
        {
            // Returns the milliseconds since the previous call and restarts the measurement, so it
            // must be called exactly once per Update.
            uint dwFrameTime = 0;
            if (Stopwatch.IsHighResolution)
            {
                dwFrameTime = (uint)watch.ElapsedMilliseconds;
                watch.Stop();
                watch.Reset();
                watch.Start();
            }
            else
            {
                // Without a high-resolution stopwatch, the difference in the system tick count is
                // used instead.
                int tick = Environment.TickCount;

                dwFrameTime = (uint)(tick - lastTickCount);
                lastTickCount = tick;
            }
            return dwFrameTime;
        }

        /// <summary>
        /// The process is queued for the game-time group and is picked up at the end of the current
        /// Update.
        /// </summary>
        public void Attach(Process process)
        {
            nextProcesses.Add(process);
        }

        /// <summary>
        /// Same as Attach, but for the group driven by measured real time.
        /// </summary>
        public void AttachRealTime(Process process)
        {
            nextRealTimeProcesses.Add(process);
        }


        public void Update(uint elapsedMS)
        {
            // The real time is measured on every Update, even when there are no real-time
            // processes, so it never spans more than one frame.
            uint dwRealFrameTime = _RealDeltaTime();
            foreach (var process in currentProcesses)
            {
                _UpdateProcess(elapsedMS, process, Attach);
            }
            foreach (var process in currentRealTimeProcesses)
            {
                _UpdateProcess(dwRealFrameTime, process, AttachRealTime);
            }

            // Cleared so that CurrentProcess is null between passes.
            currentProcess = null;
            // Dead processes are removed only after both loops, so a process killed during the
            // pass still gets to finish its step.
            currentProcesses.RemoveAll(p => p.IsDead);
            currentProcesses.AddRange(nextProcesses);
            nextProcesses.Clear();

            currentRealTimeProcesses.RemoveAll(p => p.IsDead);
            currentRealTimeProcesses.AddRange(nextRealTimeProcesses);
            nextRealTimeProcesses.Clear();
        }

        /// <summary>
        /// The attach delegate sends a succeeded process's child to the same group as its parent.
        /// </summary>
        private void _UpdateProcess(uint elapsedMS, Process process, Action<Process> attach)
        {
            currentProcess = process;
            uint actualElapsedMS = elapsedMS;
            // A Ready process is initialized and then updated with 0 ms, so the first frame's time
            // is not counted against it.
            if (process.State == ProcessState.Ready)
            {
                process.Init();
                actualElapsedMS = 0;
            }

            if (process.State == ProcessState.Running)
            {
                process.Update(actualElapsedMS);
            }

            // The child is cleared after it is queued, so it is attached only once.
            if (process.State == ProcessState.Succeeded)
            {
                if (process.Child != null)
                {
                    attach(process.Child);
                    process.Child = null;
                }
            }
        }

        /// <summary>
        /// Runs a process right away with a zero-ms update. A process still alive afterward always
        /// joins the game-time group.
        /// </summary>
        public void RunImmediately(Process process)
        {
            // Saving and restoring CurrentProcess lets this be called from inside another
            // process's update.
            var lastProcess = currentProcess;
            currentProcess = process;

            if (process.State == ProcessState.Ready)
            {
                process.Init();
            }
            if (process.State == ProcessState.Running)
            {
                process.Update(0u);
            }
            // A dead process is not kept; only the child of a process that succeeded carries on.
            if (!process.IsDead)
            {
                Attach(process);
            }
            else
            {
                if (process.State == ProcessState.Succeeded && process.Child != null)
                {
                    Attach(process.Child);
                    process.Child = null;
                }
            }

            currentProcess = lastProcess;
        }

        public Process CurrentProcess
        {
            get { return currentProcess; }
        }

        private Process currentProcess;
        /// <summary>
        /// Iterated during Update and changed only after the loop.
        /// </summary>
        private List<Process> currentProcesses = new List<Process>();
        private List<Process> nextProcesses = new List<Process>();
        private List<Process> currentRealTimeProcesses = new List<Process>();
        private List<Process> nextRealTimeProcesses = new List<Process>();

        /// <summary>
        /// The baseline is the construction time, so the first fallback measurement covers the time
        /// since then.
        /// </summary>
        private int lastTickCount = Environment.TickCount; 
        System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
    }
}
