// Stand-in for the EasySocial plugin, as on a device with a Twitter account: a post is logged with its text and image and reports success on a later frame.
using System;
using DG.Tweening;
using UnityEngine;

public enum SocialResult { Success }

public static class EasySocial
{
	public static event Action<SocialResult> twitterPostEvent;

	public static bool CanPostToTwitter() { return true; }

	public static void PostToTwitter(string message, string imagePath, string url)
	{
		Debug.Log("EasySocial: posted to Twitter: " + message + " [" + imagePath + "]");
		DOVirtual.DelayedCall(0.1f, () => twitterPostEvent?.Invoke(SocialResult.Success));
	}
}
