/*
 * Steps two groups of processes each frame: game-time processes get the caller's elapsed
 * milliseconds, while real-time processes get wall-clock time measured here. Newly attached
 * processes and the children of succeeded ones go into next lists. Those lists join the current
 * lists only after both loops finish, and dead processes are removed at the same point.
 * CurrentProcess exposes the process being stepped, for code that runs inside a process update.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace core.process
{
    public class ProcessManager
    {
        private List<Process> currentProcesses = new List<Process>();
        private List<Process> nextProcesses = new List<Process>();
        private List<Process> currentRealTimeProcesses = new List<Process>();
        private List<Process> nextRealTimeProcesses = new List<Process>();
        private int lastTickCount = Environment.TickCount;
        private Stopwatch watch = Stopwatch.StartNew();
        private long nsPerTick = 1000000000L / Stopwatch.Frequency;
        private long lastNS;
        private Process currentProcess;

        /// <summary>
        /// The process joins the list at the end of Update and is first stepped on the following
        /// call, starting with Init.
        /// </summary>
        public void Attach(Process process)
        {
            this.nextProcesses.Add(process);
        }

        /// <summary>
        /// Steps the process at once with zero delta, then queues it if it is still alive; its
        /// children are handled the same way. currentProcess is saved and restored because this can
        /// be called from inside another process's step.
        /// </summary>
        public void AttachRealTime(Process process)
        {
            Process previousProcess = this.currentProcess;
            this._UpdateProcess(0, process, new Action<Process>(this._AttachRealTime));
            if (!process.IsDead)
            {
                this._AttachRealTime(process);
            }
            this.currentProcess = previousProcess;
        }

        private void _AttachRealTime(Process process)
        {
            this.nextRealTimeProcesses.Add(process);
        }

        public void Update(uint elapsedMS)
        {
            uint realDelta = this._RealDeltaTime();
            for (int i = 0; i < this.currentProcesses.Count; i++)
            {
                Process process = this.currentProcesses[i];
                this._UpdateProcess(elapsedMS, process, new Action<Process>(this.Attach));
            }
            int j = 0;
            while (j < this.currentRealTimeProcesses.Count)
            {
                Process realTimeProcess = this.currentRealTimeProcesses[j];
                // Real-time children run immediately through AttachRealTime, whereas game-time
                // children are only queued through Attach.
                this._UpdateProcess(realDelta, realTimeProcess, new Action<Process>(this.AttachRealTime));
                j++;
            }
            // The lists change only here, after iteration, so attaching during a loop never alters
            // the list being walked.
            this.currentProcess = null;
            this.currentProcesses.RemoveAll(p => p.IsDead);
            this.currentProcesses.AddRange(this.nextProcesses);
            this.nextProcesses.Clear();
            this.currentRealTimeProcesses.RemoveAll(p => p.IsDead);
            this.currentRealTimeProcesses.AddRange(this.nextRealTimeProcesses);
            this.nextRealTimeProcesses.Clear();
        }

        /// <summary>
        /// A Ready process is initialised and, if it is then Running, updated in the same call with
        /// delta 0. A succeeded process hands its Child to attach and drops the reference, so the
        /// child is attached only once.
        /// </summary>
        private void _UpdateProcess(uint elapsedMS, Process process, Action<Process> attach)
        {
            this.currentProcess = process;
            uint delta = elapsedMS;
            if (process.State == ProcessState.Ready)
            {
                process.Init();
                delta = 0;
            }
            if (process.State == ProcessState.Running)
            {
                process.Update(delta);
            }
            if ((process.State == ProcessState.Succeeded) && (process.Child != null))
            {
                attach(process.Child);
                process.Child = null;
            }
        }

        /// <summary>
        /// Returns the whole milliseconds elapsed since the last nonzero result.
        /// </summary>
        private uint _RealDeltaTime()
        {
            uint delta = 0;
            if (Stopwatch.IsHighResolution)
            {
                // nsPerTick comes from integer division: a 10 MHz Stopwatch gives 100 ns per tick.
                long nowNS = this.watch.ElapsedTicks * this.nsPerTick;
                long deltaNS = nowNS - this.lastNS;
                delta = (uint)(deltaNS / 1000000L);
                // lastNS moves only on a nonzero result, so sub-millisecond frames add up. At 0.6
                // ms the call returns 0; at 1.2 ms it returns 1 and drops the 0.2 ms remainder.
                if (delta > 0)
                {
                    this.lastNS = nowNS;
                }
                return delta;
            }
            // The fallback uses millisecond tick counts; the first call measures from
            // construction.
            int tickCount = Environment.TickCount;
            delta = (uint)(tickCount - this.lastTickCount);
            this.lastTickCount = tickCount;
            return delta;
        }

        /// <summary>
        /// Game-time counterpart of AttachRealTime: it runs Init and a zero-delta update now, then
        /// queues the process if it is still alive.
        /// </summary>
        public void RunImmediately(Process process)
        {
            Process previousProcess = this.currentProcess;
            this._UpdateProcess(0, process, new Action<Process>(this.Attach));
            if (!process.IsDead)
            {
                this.Attach(process);
            }
            this.currentProcess = previousProcess;
        }

        public Process CurrentProcess
        {
            get
            {
                return this.currentProcess;
            }
        }
    }
}
