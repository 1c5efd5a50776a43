// Stand-in for the EasySocial plugin: there is no Twitter account here, so a post is logged and reports failure on a later frame.
using System;
using DG.Tweening;
using UnityEngine;

public enum SocialResult { Success, Failed }

public static class EasySocial
{
	public static event Action<SocialResult> twitterPostEvent;

	public static bool CanPostToTwitter() { return false; }

	public static void PostToTwitter(string message, string imagePath, string url)
	{
		Debug.Log("EasySocial: no Twitter account, not posted: " + message + " [" + imagePath + "]");
		DOVirtual.DelayedCall(0.1f, () => twitterPostEvent?.Invoke(SocialResult.Failed));
	}
}
