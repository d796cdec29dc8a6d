using System;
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

	/// <summary>Boots and enters Main through the illustration, as a player does.</summary>
	public static Main BootToMain(string saveFolder = null)
	{
		Base baseScript = Boot(saveFolder);
		PlayerLoop.Run(3f);
		baseScript.OnClickIllust();
		PlayerLoop.Run(1f);
		return (Main)BCSceneManager.Instance.CurrentScene();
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

	public static void NoExceptions()
	{
		Assert.Empty(Debug.exceptions);
	}
}
