// Stand-in for the Screenshot plugin: a capture is a blank 1x1 PNG written to a file in the temp folder.
using System;
using System.IO;
using UnityEngine;

public class Screenshot
{
	const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR42mP4DwABAQEAHLCMmQAAAABJRU5ErkJggg==";

	public static Screenshot Instance { get; } = new Screenshot();

	public void takeNow() { Debug.Log("Screenshot: frame captured (blank)"); }

	public void saveAsFile()
	{
		File.WriteAllBytes(getPath(), Convert.FromBase64String(BlankPng));
		Debug.Log("Screenshot: saved " + getPath());
	}

	public string getPath() { return Path.Combine(Path.GetTempPath(), "screenshot.png"); }
}
