using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the player does, on a save folder of the test's own.</summary>
public static class Game
{
	public static string NewSaveFolder()
	{
		string path = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(path);
		return path;
	}

	/// <summary>Builds the Base scene and runs its start-up; a restart when the folder is given.</summary>
	public static Base Boot(string saveFolder = null)
	{
		PlayerLoop.Reset();
		Application.persistentDataPath = saveFolder ?? NewSaveFolder();
		Main.mMainStartFlag = false;
		Base baseScript = Scenes.BuildBase();
		PlayerLoop.Run(0.2f);
		return baseScript;
	}

	/// <summary>Boots and enters Main through the illustration, as a player does; a save that has not
	/// watched the prologue plays it first and comes back to Main.</summary>
	public static Main BootToMain(string saveFolder = null)
	{
		Base baseScript = Boot(saveFolder);
		PlayerLoop.Run(3f);
		baseScript.OnClickIllust();
		PlayerLoop.Run(1f);
		if (!Save.isWatchedPrologue)
		{
			PassPrologue();
		}
		return (Main)BCSceneManager.Instance.CurrentScene();
	}

	/// <summary>Plays the prologue that Main enters as a player does: taps its lines (and the message
	/// alarm), closes (or accepts) Choice's review popup and presses Next, back to Main.</summary>
	public static void PassPrologue(bool acceptReview = false)
	{
		PlayerLoop.RunUntil(() => BCSceneManager.Instance.CurrentScene() is Story, 10f);
		PlayerLoop.Run(2f);
		StoryManager story = ((Story)BCSceneManager.Instance.CurrentScene()).storyManager;
		for (int i = 0; i < 10 && BCSceneManager.Instance.CurrentScene() is Story; i++)
		{
			if (story.arrivalAlarm.alarmObj.activeSelf)
			{
				story.arrivalAlarm.OnClick();
			}
			else
			{
				story.storyboxManager.OnClickStoryBox();
			}
			PlayerLoop.Run(1f);
		}
		ChoiceScene choice = (ChoiceScene)BCSceneManager.Instance.CurrentScene();
		if (choice.popupReviewObj.activeSelf)
		{
			choice.popupReviewObj.GetComponent<BCLayer>().EndLayer(acceptReview ? PopupRespond.YES : PopupRespond.CANCEL);
		}
		PlayerLoop.Run(0.5f);
		choice.OnClickBtNext();
		PlayerLoop.Run(1f);
	}

	/// <summary>Closes the coin offer that Main's premium buttons open on a visit, as a player would.</summary>
	public static void CloseCoinOffer()
	{
		Popups.popupPremiumCoinObj.GetComponent<BCLayer>().EndLayer();
		PlayerLoop.Run(0.5f);
	}

	public static PopupManager_Base Popups
	{
		get { return Singleton<BaseSingleton>.Instance.popupManager; }
	}

	public static SaveData Save
	{
		get { return Singleton<SaveData>.Instance; }
	}

	/// <summary>Runs the steps as on a phone whose locale has changed to the given one (de-DE: decimal
	/// comma, day before month), then puts the test's own locale back.</summary>
	public static void InCulture(string name, Action steps)
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo(name);
		try
		{
			steps();
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	public static void NoExceptions()
	{
		Assert.Empty(Debug.exceptions);
	}
}
