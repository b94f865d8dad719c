/*
 * Simulates an ad provider through a GUI dialog. Two seconds after Init, it reports every content
 * option as available. Show marks the ad as used and opens a queued modal TestAdDialog. Watching
 * the ad in that dialog grants the reward, and closing it reports a close. After a reward, a
 * coroutine offers an ad again five seconds later.
 */
namespace Rambo.Ads
{
    using System.Collections;
    using System.Collections.Generic;
    using Elravan.Gui;
    using Rambo.Gui;
    using lanvetor.rambo.defData;
    using UnityEngine;

    internal class TestAdManager : AdProvider
    {
        /// <summary>
        /// Must be set before Show, because Show opens its dialog through it.
        /// </summary>
        public GuiManager GuiManager { get; set; }

        private bool _isAdAvailble;

        public TestAdManager()
        {
        }

        public override void Init()
        {
            Debug.Log("test ad provider inilized ");
            base.Init();

            IsServiceAvailable = true;
            StartCoroutine(onInitWait());
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Debug.Log("TestAd Manager Terminated");
        }

        public override bool IsAdAvailable(AdContentOptionDef args)
        {
            return _isAdAvailble;
        }

        public override void Show(AdContentOptionDef args)
        {
            Debug.Log("Showing ad");
            // Cleared before the dialog opens, so IsAdAvailable is false until a reward makes it
            // available again.
            _isAdAvailble = false;
            base.Show(args);
            var testAdDialog = GuiManager.Show<TestAdDialog>(DisplayMode.ModalQueued);
            testAdDialog.OnAdWatchedEvent += OnReward;
            testAdDialog.OnCloseEvent += OnClosed;
        }
        
        protected override void OnReward()
        {
            base.OnReward();
            // Only the reward path makes a new ad available. Closing without watching leaves the
            // flag false.
            StartCoroutine(RequestVideo());
        }

        private IEnumerator onInitWait()
        {
            yield return new WaitForSeconds(2);
            var result = new List<AdContentOptionDef>();
            result.AddRange(ContentOptions.Values);
            _isAdAvailble = true;
            OnAdAvailable(result, _isAdAvailble);

            yield return 0;
        }

        private IEnumerator RequestVideo()
        {
            yield return new WaitForSeconds(5);

            _isAdAvailble = true;
            var result = new List<AdContentOptionDef>();
            result.AddRange(ContentOptions.Values);

            OnAdAvailable(result, _isAdAvailble);

            yield return 0;
        }
    }
}
