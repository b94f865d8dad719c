/*
 * Drives a loading screen's progress bar from a LoadingQueue, mirrors the queue's loading label
 * and rotates localized tips. SetProgressProvider stores the queue and its current weight as the
 * full range. Each Update then maps the remaining weight into a fill between the start value and
 * 1. Between those points it either interpolates the queue's reported task progress or, when none
 * is reported, animates toward the next point over a time scaled by the running weight. OnDestroy
 * stops that animation, clears the first-session preference and raises Closed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Elravan.Gui;
using Rambo.Initialization;
using Rambo.Models;
using Rambo.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class ScreenLoading : GuiController
    {
        [SerializeField]
        private RectTransform _background;
        [SerializeField]
        private Image _progressBar;
        [SerializeField]
        private Text _loadingText;
        [SerializeField]
        private Text _infoText;
        [SerializeField]
        private float _infoTextDuration = 7f;
        [SerializeField]
        private List<string> _infoTextsList;
        [SerializeField]
        private List<string> _firstSessionInfoTextsList;

        private LoadingQueue _queue;
        private int _maxTaskWeight;

        private float _startAt;
        /// <summary>
        /// Starts at -1 so the first Update after a queue is set always takes the progress-increase
        /// branch.
        /// </summary>
        private float _progressCurrent = -1f;
        private float _fakeProgressAnimationTotalTime = 40f;

        private float _lastInfoTextTime;

        private string _loadingTextDefaultLocale;

        private bool _isFirstSession;

        private float _queueProgress;
        private float _queueProgressNormalized;
        private float _progressNext;

        private IEnumerator _fakeProgressAnimation;

        public event Action Closed;

        private void Awake()
        {
            const float ratio = 1.5f;
            // Long and short screen sides whatever the orientation, so currentRatio is never below
            // 1.
            float parentedWidthOrHeight = Screen.width <= Screen.height ? Screen.height : Screen.width;
            float parentedHeightOrWidth = Screen.height >= Screen.width ? Screen.width : Screen.height;
            float currentRatio = parentedWidthOrHeight / parentedHeightOrWidth;

            if (currentRatio < ratio)
            {
                // Because long/short equals currentRatio, this works out to 960 * 1.5 = 1440 for
                // any ratio below 1.5; e.g. 1024x768 gives 960/768*1024 = 1280, then
                // 1280*1.5/1.333 = 1440.
                float wallpaperWidth = 960f / parentedHeightOrWidth * parentedWidthOrHeight * ratio / currentRatio;
                _background.sizeDelta = new Vector2(wallpaperWidth, _background.sizeDelta.y);
            }

            _loadingTextDefaultLocale = Elravan.Locale.Locale.TryGet("loading_label");
            _loadingText.text = _loadingTextDefaultLocale;

            // Read here, before OnDestroy sets the preference to false, so this screen draws from
            // one tip list throughout.
            _isFirstSession = Preferences.IsFirstSession;

            InitInfoTexts();
            InitCurInfoText();
        }
        private void OnDestroy()
        {
            StopFakeProgressAnimate();

            Preferences.IsFirstSession = false;

            if (Closed != null)
                Closed();
        }

        public void SetProgressProvider(LoadingQueue queue, bool keepProgress = false)
        {
            // With keepProgress the bar continues from its current fill and GetProgress squeezes
            // the rest into start..1; otherwise it restarts from 0.
            _startAt = keepProgress ? _progressBar.fillAmount : 0;

            _queue = queue;
            // The queue's weight at this moment is the 100% reference for all later progress.
            _maxTaskWeight = _queue.Weight;
            
            _progressBar.fillAmount = _startAt;
        }

        private void Update()
        {
            if (_queue == null)
                return;

            float currentProgressTasks = _queue.ProgressCurrentTasks;
            var newProgressCurrent = GetProgress(_queue.Weight);

            // Only advances when remaining weight drops, so the target and any fake animation are
            // recomputed then rather than every frame.
            if (newProgressCurrent > _progressCurrent)
            {
                _progressCurrent = newProgressCurrent;

                // Fill reached once only WeightQueued remains; the gap from _progressCurrent is
                // what the running weight covers.
                _progressNext = GetProgress(_queue.WeightQueued);

                if (currentProgressTasks < 0)
                {
                    // Duration is the running weight's share of the total times 40 s; e.g. total
                    // 10 and running weight 2 give 2/10*40 = 8 s.
                    float animationTime = ((float) (_queue.Weight - _queue.WeightQueued) / _maxTaskWeight) * _fakeProgressAnimationTotalTime;
                    FakeProgressAnimate(_progressCurrent, _progressNext, animationTime);
                }

                _progressBar.fillAmount = _progressCurrent;
            }

            // e.g. current 0.4, next 0.6 and task progress 0.5 give a fill of 0.5, rewritten every
            // frame.
            if (currentProgressTasks >= 0)
            {
                //. Interpolate real progress
                _progressBar.fillAmount = _progressCurrent + (_progressNext - _progressCurrent)*currentProgressTasks;
            }

            // The queue's label wins while non-null; otherwise the default localized label is
            // restored each frame.
            string loadingTextLocale = _queue.LoadingText;
            if (loadingTextLocale != null)
            {
                _loadingText.text = loadingTextLocale;
            }
            else
            {
                _loadingText.text = _loadingTextDefaultLocale;
            }

            if (Time.time - _lastInfoTextTime > _infoTextDuration)
            {
                InitCurInfoText();
            }
        }

        private float GetProgress(float weight)
        {
            // e.g. start 0.2, total 10, weight 4: (10-4)/10 = 0.6, then 0.8*0.6 = 0.48, result
            // 0.68.
            _queueProgress = (_maxTaskWeight - weight)/_maxTaskWeight;
            _queueProgressNormalized = (1f - _startAt)*_queueProgress;

            return _startAt + _queueProgressNormalized;
        }

        private void FakeProgressAnimate(float from, float to, float time)
        {
            StopFakeProgressAnimate();

            _fakeProgressAnimation = FakeProgressAnimation(from, to, time);
            StartCoroutine(_fakeProgressAnimation);
        }
        
        private void StopFakeProgressAnimate()
        {
            if (_fakeProgressAnimation != null)
            {
                StopCoroutine(_fakeProgressAnimation);
                _fakeProgressAnimation = null;
            }
        }

        private IEnumerator FakeProgressAnimation(float from, float to, float time)
        {
            // A zero or negative time skips the loop and sets the target at once.
            for (float timePass = 0f; timePass < time; timePass += Time.deltaTime)
            {
                _progressBar.fillAmount = Mathf.Lerp(from, to, timePass / time);
                yield return null;
            }

            _progressBar.fillAmount = to;
        }

        private float ClampValue(float value)
        {
            return Mathf.Clamp(value, 0f, 1f);
        }

        private void InitInfoTexts()
        {
            int count = _infoTextsList.Count;
            for (int i = 0; i < count; i++)
            {
                // Replaces each key in place with its localized text, so it must run once per
                // instance before InitCurInfoText reads the lists.
                _infoTextsList[i] = Elravan.Locale.Locale.TryGet(_infoTextsList[i]);
            }

            count = _firstSessionInfoTextsList.Count;
            for (int i = 0; i < count; i++)
            {
                _firstSessionInfoTextsList[i] = Elravan.Locale.Locale.TryGet(_firstSessionInfoTextsList[i]);
            }
        }

        private void InitCurInfoText()
        {
            _lastInfoTextTime = Time.time;

            var infoTextsList = _isFirstSession ? _firstSessionInfoTextsList : _infoTextsList;
            if (infoTextsList.Count > 0)
            {
                int index = UnityEngine.Random.Range(0, infoTextsList.Count);
                _infoText.text = infoTextsList[index];
                // Removing the shown tip prevents repeats; once the list is empty the last tip
                // simply stays on screen.
                infoTextsList.RemoveAt(index);
            }
        }
    }
}
