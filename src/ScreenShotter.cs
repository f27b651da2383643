/*
 * Saves a PNG screenshot whenever the space key goes down, in a Screenshots folder, named with the
 * current time down to ten-thousandths of a second.
 */
using System;
using UnityEngine;

public class ScreenShotter : MonoBehaviour
{
	private void TakeScreenshot()
	{
		ScreenCapture.CaptureScreenshot("Screenshots/Screenshot" + DateTime.Now.ToString("yyyyMMddHHmmssffff") + ".png");
	}
	
	private void Update()
	{
		if (Input.GetKeyDown("space"))
		{
			TakeScreenshot();
		}
	}
}
