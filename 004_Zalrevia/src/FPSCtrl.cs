using System;
using System.Diagnostics;
using System.Threading;

namespace FPSControl
{
    /// <summary>
    /// Holds the frame rate: Update() at the start of each frame, Wait() at its end. FPS is the
    /// rate measured over each run of pSample frames.
    /// </summary>
    public class FPSCtrl
    {
        private int fFps;
        private int fSample;
        private int fCount;
        private long fStartTime;
        private double fNextTime;
        private double fMeasured;
        private Stopwatch oWatch = Stopwatch.StartNew();

        public FPSCtrl(int pFps, int pSample)
        {
            fFps = pFps;
            fSample = pSample;
        }
        public void Update()
        {
            if (fCount == fSample)
            {
                fMeasured = 1000.0 * fSample / (oWatch.ElapsedMilliseconds - fStartTime);
                fCount = 0;
            }
            if (fCount == 0)
            {
                fStartTime = oWatch.ElapsedMilliseconds;
            }
            fCount++;
        }
        public void Wait()
        {
            // Each frame ends 1 / fFps seconds after the one before; a late frame is not made up
            // for by shorter ones.
            double wNow = oWatch.Elapsed.TotalMilliseconds;
            fNextTime = Math.Max(fNextTime + 1000.0 / fFps, wNow);
            Thread.Sleep((int)(fNextTime - wNow));
        }
        public void All()
        {
            Update();
            Wait();
        }
        public double FPS
        {
            get { return fMeasured; }
        }
    }
}
