using UnityEngine;

#if UNITY_IPHONE || UNITY_ANDROID || UNITY_WP8
public interface MediaBrixAdEvents
{
	void OnStarted(string statusText);

	void OnAdRewardConfirmation(string zone);

	void OnAdUnavailable(string zone);

	void OnAdClosed(string zone);

	void OnAdReady(string zone);

	void OnAdShown(string zone);

	void OnAdClicked(string zone);
}
#endif
