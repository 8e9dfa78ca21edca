/*
 * Picks which of several configured logo layouts to show for a given screen size and places its
 * texture. Awake runs once, lazily from each public method, hiding every alternative logo and
 * scaling it relative to defualtLogo. CalcResolution then chooses CurLogo, which SetActive and
 * CalcAxis act on, so for a given screen it should run before those two.
 */
using System;
using UnityEngine;

public class SplashLogo : MonoBehaviour
{
	[System.Serializable]
	public class LogoInfo
	{
		public UITexture texture;
		public Color color;
		public Vector2 screen;
		public Vector2 size;
		public Vector2 axis;
		public bool isCalcAxis;
	}

	public LogoInfo[] logos;
	public LogoInfo defualtLogo;
	public bool isCalcResolution;

	private bool isAwake;

	public LogoInfo CurLogo
	{
		get;
		set;
	}

	void Awake()
	{
		// The guard keeps the hiding and scaling to a single pass, even when a public method calls
		// Awake before Unity does.
		if (isAwake)
			return;

		CurLogo = defualtLogo;

		for (int i = 0; i < logos.Length; ++i)
		{
			logos[i].texture.gameObject.SetActive(false);

			// Scale is the default size over this logo's size, e.g. a default 1280 wide and a logo
			// 1920 wide give scaleX of about 0.667.
			float scaleX = defualtLogo.size.x / logos[i].size.x;
			float scaleY = defualtLogo.size.y / logos[i].size.y;
			logos[i].texture.transform.localScale = new Vector3(scaleX, scaleY, 1f);
		}

		isAwake = true;
	}

	public void SetActive(bool isActive)
	{
		if (!isAwake)
			Awake();

		CurLogo.texture.gameObject.SetActive(isActive);
	}

	public void CalcAxis(int width, int height)
	{
		if (!isAwake)
			Awake();

		if (CurLogo.isCalcAxis)
		{
			Vector2 halfScreen = new Vector2();
			halfScreen.x = CurLogo.screen.x * 0.5f;
			halfScreen.y = CurLogo.screen.y * 0.5f;

			Vector2 logoCenter = new Vector2();
			logoCenter.x = CurLogo.axis.x + CurLogo.size.x * 0.5f;
			logoCenter.y = CurLogo.axis.y + CurLogo.size.y * 0.5f;

			Vector2 position = new Vector2();
			position.x = 0f;
			// x stays 0 and y is half the layout height minus the logo centre, e.g. screen.y 720,
			// axis.y 100 and size.y 200 give 360 - 200 = 160.
			position.y = halfScreen.y - logoCenter.y;

			CurLogo.texture.transform.localPosition = position;
		}
	}

	public void CalcResolution(int _width, int _height)
	{
		if (!isAwake)
			Awake();

		// Resetting to the default first keeps an earlier pick from lingering when resolution
		// matching is off or finds nothing.
		CurLogo = defualtLogo;

		if (!isCalcResolution)
			return;

		int screenWidth = 0;
		int screenHeight = 0;
		// Width and height are matched separately, each ending as the last entry in array order
		// that fits, e.g. entries 1280x720 and 1920x1080 with a 1600x900 screen give 1280 and 720.
		for (int i = 0; i < logos.Length; ++i)
		{
			if (logos[i].screen.x <= _width)
				screenWidth = (int)logos[i].screen.x;

			if (logos[i].screen.y <= _height)
				screenHeight = (int)logos[i].screen.y;
		}

		if (screenWidth == 0 || screenHeight == 0)
			return;

		// Only an entry matching both picked values replaces the default, otherwise CurLogo stays
		// defualtLogo.
		for (int i = 0; i < logos.Length; ++i)
		{
			if (logos[i].screen.x == screenWidth && logos[i].screen.y == screenHeight)
			{
				CurLogo = logos[i];
				return;
			}
		}
	}
}
