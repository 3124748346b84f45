// Stand-in for the acquisition server (a device server not in this repository): the frame loop
// that every stand-in acquisition runs on a thread of its own.
namespace AcquisitionServer
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.ServiceModel;
    using System.Threading;

    using NORVOLOR.Mustang.Acquisition.CommonData.E2H;

    /// <summary>
    /// Runs the frames of one acquisition on a thread: each frame takes a fixed time, a pause
    /// holds the run between frames, and a stop ends it at once or after the frame in progress.
    /// </summary>
    public sealed class AcquisitionRun
    {
        private readonly object sync = new object();
        private readonly int frameCount;
        private readonly int frameMilliseconds;
        private readonly Action<int> frameDone;
        private readonly Action paused;
        private readonly Action resumed;
        private readonly Action<bool> finished;
        private readonly Thread thread;
        private bool pauseRequested;
        private bool pausePending;
        private StopMode? stopMode;

        /// <summary>
        /// Initialises a new instance of the <see cref="AcquisitionRun" /> class.
        /// </summary>
        /// <param name="frameCount">The number of frames; 0 runs until stopped.</param>
        /// <param name="frameMilliseconds">How long a frame takes.</param>
        /// <param name="frameDone">Called with the frame number at the end of each frame.</param>
        /// <param name="paused">Called when the run holds for a pause.</param>
        /// <param name="resumed">Called when the run goes on after a pause.</param>
        /// <param name="finished">Called last, with true when every frame, or the frame in progress at a Finish stop, completed.</param>
        public AcquisitionRun(int frameCount, int frameMilliseconds, Action<int> frameDone, Action paused, Action resumed, Action<bool> finished)
        {
            this.frameCount = frameCount;
            this.frameMilliseconds = frameMilliseconds;
            this.frameDone = frameDone;
            this.paused = paused;
            this.resumed = resumed;
            this.finished = finished;
            thread = new Thread(Run) { IsBackground = true };
        }

        /// <summary>
        /// Gets a value indicating whether the run holds, or is about to hold, for a pause.
        /// </summary>
        public bool IsPaused
        {
            get
            {
                lock (sync)
                {
                    return pauseRequested;
                }
            }
        }

        /// <summary>
        /// Starts the frames.
        /// </summary>
        public void Begin()
        {
            thread.Start();
        }

        /// <summary>
        /// Holds the run at the next frame boundary.
        /// </summary>
        public void Pause()
        {
            lock (sync)
            {
                pauseRequested = true;
                pausePending = true;
            }
        }

        /// <summary>
        /// Lets a held run go on.
        /// </summary>
        public void Resume()
        {
            lock (sync)
            {
                pauseRequested = false;
                Monitor.PulseAll(sync);
            }
        }

        /// <summary>
        /// Stops the run a service holds, or throws when it holds none. The service's lock is
        /// held only to read the run: the run's last callback takes it while Stop waits.
        /// </summary>
        /// <typeparam name="TFault">The fault the contract's Stop declares for no run in progress.</typeparam>
        /// <param name="sync">The service's lock.</param>
        /// <param name="run">The service's run, null when none is in progress.</param>
        /// <param name="mode">Immediate abandons the frame in progress; Finish completes it first.</param>
        /// <param name="noRun">The fault's reason when no run is in progress.</param>
        public static void Stop<TFault>(object sync, ref AcquisitionRun run, StopMode mode, string noRun)
            where TFault : new()
        {
            AcquisitionRun running;
            lock (sync)
            {
                running = run ?? throw Faults.Of<TFault>(noRun);
            }

            running.Stop(mode);
        }

        /// <summary>
        /// Stops the run and waits until it has finished.
        /// </summary>
        /// <param name="mode">Immediate abandons the frame in progress; Finish completes it first.</param>
        public void Stop(StopMode mode)
        {
            lock (sync)
            {
                stopMode = stopMode ?? mode;
                Monitor.PulseAll(sync);
            }

            if (Thread.CurrentThread != thread)
            {
                thread.Join();
            }
        }

        private void Run()
        {
            var completed = true;
            try
            {
                for (var frame = 1; frameCount == 0 || frame <= frameCount; frame++)
                {
                    if (HoldForPause())
                    {
                        completed = false;
                        break;
                    }

                    lock (sync)
                    {
                        if (stopMode == StopMode.Finish)
                        {
                            break;
                        }
                    }

                    if (WaitFrame())
                    {
                        completed = false;
                        break;
                    }

                    frameDone(frame);
                }

                finished(completed);
            }
            catch (CommunicationException)
            {
                // The client has gone; nobody is left to notify.
            }
            catch (ObjectDisposedException)
            {
                // The client's channel has been closed.
            }
            catch (TimeoutException)
            {
                // The client stopped reading.
            }
            catch (IOException)
            {
                // The client's side channel has closed.
            }
        }

        /// <summary>
        /// Holds while paused; any stop ends the hold.
        /// </summary>
        /// <returns>true when the run is stopped immediately.</returns>
        private bool HoldForPause()
        {
            lock (sync)
            {
                if (!pausePending)
                {
                    return stopMode == StopMode.Immediate;
                }

                pausePending = false;
            }

            paused();
            lock (sync)
            {
                while (pauseRequested && stopMode == null)
                {
                    Monitor.Wait(sync);
                }

                if (stopMode != null)
                {
                    return stopMode == StopMode.Immediate;
                }
            }

            resumed();
            return false;
        }

        /// <summary>
        /// Waits out one frame.
        /// </summary>
        /// <returns>true when the run is stopped immediately during the frame.</returns>
        private bool WaitFrame()
        {
            var clock = Stopwatch.StartNew();
            lock (sync)
            {
                while (stopMode != StopMode.Immediate && clock.ElapsedMilliseconds < frameMilliseconds)
                {
                    Monitor.Wait(sync, frameMilliseconds - (int)clock.ElapsedMilliseconds);
                }

                return stopMode == StopMode.Immediate;
            }
        }
    }
}
