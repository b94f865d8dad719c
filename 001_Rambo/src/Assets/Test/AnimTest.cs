/*
 * Plays each animation state of the legacy Animation component in turn, looping forever. Start
 * collects the names and plays the first one, Update notices when it stops and advances the index
 * with wraparound, and a coroutine plays the next one after a pause.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Test
{
    public class AnimTest : MonoBehaviour
    {
        private int _curAnimNum;
        private int _animCount;
        private List<string> _animNames;
        [SerializeField]
        private float _crossFadeLength = 0.3f;
        [SerializeField]
        private float _animChangePause = 1f;
        /// <summary>
        /// Holds -1 until the first play; when it matches _curAnimNum, the current index has
        /// started playing.
        /// </summary>
        private Int32 _lastAnimPlayed = -1;

        // Use this for initialization
        private void Start()
        {
            _animNames = new List<string>();
            foreach (AnimationState animationState in animation)
            {
                _animNames.Add(animationState.name);
            }


            _animCount = _animNames.Count;

            Debug.Log("Clip count : " + _animCount);

            PlayCurAnim();
        }

        // Update is called once per frame
        private void Update()
        {
            // The index match stops Update from advancing again while the pause coroutine waits,
            // because _curAnimNum has already moved past _lastAnimPlayed.
            if (!animation.isPlaying && _lastAnimPlayed == _curAnimNum)
            {
                _curAnimNum++;
                if (_curAnimNum >= _animCount)
                {
                    _curAnimNum = 0;
                }

                StartCoroutine(PlayCurAnimAfterPause(_animChangePause));
            }
        }

        private IEnumerator PlayCurAnimAfterPause(float pause)
        {
            yield return new WaitForSeconds(pause);
            PlayCurAnim();
        }

        private void PlayCurAnim()
        {
            Debug.Log("PlayCurAnim : " + _curAnimNum);
            // Once makes the clip stop at its end, so isPlaying turns false and Update can
            // advance.
            animation[_animNames[_curAnimNum]].wrapMode = WrapMode.Once;
            animation.CrossFade(_animNames[_curAnimNum], _crossFadeLength);
            _lastAnimPlayed = _curAnimNum;
        }
    }
}
