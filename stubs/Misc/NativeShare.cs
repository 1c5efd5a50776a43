// Stand-in for the NativeShare plugin: the share sheet is logged.
using System.IO;
using UnityEngine;

public class NativeShare
{
	public static NativeShare _instance = new NativeShare();

	public void Share(string body, string filePath, string url, string subject)
	{
		Debug.Log("Share: " + subject + " | " + body + " | " + url + " | " + filePath + (File.Exists(filePath) ? "" : " (missing)"));
	}
}
