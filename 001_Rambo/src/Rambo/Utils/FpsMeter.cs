/*
 * Samples a frame rate each Unity frame and, every half-second window, publishes that window's
 * mean as CurFps while updating MinFps, MaxFps and a running average that Clear resets.
 */
using Elravan.Common;
using UnityEngine;

namespace Rambo.Utils
{
    public class FpsMeter : MonoBehaviour
    {
        private float _accum;
        private int _frames;
        private float _timeleft;
        private float _updateInterval = 0.5f;
        private int _accumFps;
        private int _accumFpsCnt;

        public int CurFps { get; private set; }
        public int AverageFps { get; private set; }
        public int MinFps { get; private set; }
        public int MaxFps { get; private set; }

        void Awake()
        {
            _timeleft = _updateInterval;
            MinFps = 60;
        }

        void Update()
        {
            _timeleft -= Time.deltaTime;
            // Adds this frame's rate scaled by timeScale; at timeScale 1 and deltaTime 0.02 it
            // adds 50.
            _accum += Time.timeScale/Time.deltaTime;
            ++_frames;

            if (!(_timeleft <= 0.0))
                return;
            // Mean of the window's per-frame rates, e.g. 25 frames summing 1250 give 50.
            CurFps = Mathf.RoundToInt(_accum / _frames);

            if(CurFps > MaxFps)
                MaxFps = CurFps;

            if(CurFps < MinFps)
                MinFps = CurFps;

            _timeleft = _updateInterval;
            _accum = 0;
            _frames = 0;

            _accumFps += CurFps;
            _accumFpsCnt++;
            // Averages the per-window values, not individual frames.
            AverageFps = Mathf.RoundToInt((float) _accumFps/(float)_accumFpsCnt);
        }

        public void Clear()
        {
            _accumFps = 0;
            _accumFpsCnt = 0;
            // MinFps restarts at 60, so only windows below 60 lower it.
            MinFps = 60;
            MaxFps = 0;
            AverageFps = 0;
        }
    }
}
