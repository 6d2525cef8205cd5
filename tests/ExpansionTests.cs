/*
 * Starts scene 0 under different storage setups and checks when level 1, the title, loads. The
 * setups are passed through the GPD_ANDROID, GPD_STORAGE and GPD_STORE environment variables. Each
 * test gets fresh temporary storage and store folders, and the main file is looked for under
 * storage/Android/obb.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ExpansionTests : Game
{
	readonly string storage = Directory.CreateTempSubdirectory("storage").FullName;
	readonly string store = Directory.CreateTempSubdirectory("store").FullName;
	string Obb { get { return Path.Combine(storage, "Android", "obb"); } }

	void Settings(bool android, bool withStorage)
	{
		Environment.SetEnvironmentVariable("GPD_ANDROID", android ? "1" : "0");
		// A null value removes the variable, so the storage setting from an earlier test does not
		// carry over.
		Environment.SetEnvironmentVariable("GPD_STORAGE", withStorage ? storage : null);
		Environment.SetEnvironmentVariable("GPD_STORE", store);
	}

	[Fact]
	public void AMissingMainFileIsFetchedThenTheTitleLoads()
	{
		Settings(true, true);
		File.WriteAllText(Path.Combine(store, "main.3.com.example.game.obb"), "data");
		Scenes.Start(0);
		Assert.True(player.RunUntil(() => Application.loadedLevel == 1, 5f));
	}

	[Fact]
	public void APresentMainFileLoadsTheTitleWithoutAFetch()
	{
		Settings(true, true);
		Directory.CreateDirectory(Obb);
		File.WriteAllText(Path.Combine(Obb, "main.3.com.example.game.obb"), "data");
		Scenes.Start(0);
		Assert.True(player.RunUntil(() => Application.loadedLevel == 1, 5f));
		Assert.Single(Directory.GetFiles(Obb));
	}

	[Fact]
	public void AnUnreadableMainFileShowsTheErrorText()
	{
		Settings(true, true);
		Directory.CreateDirectory(Obb);
		// A link to a path that does not exist leaves a main file name in the obb folder that
		// cannot be read.
		File.CreateSymbolicLink(Path.Combine(Obb, "main.3.com.example.game.obb"), Path.Combine(storage, "gone"));
		Scenes.Start(0);
		player.Run(3f);
		Assert.Equal(0, Application.loadedLevel);
		GUIText error = Player.Find("Error Text").guiText;
		Assert.True(error.enabled);
		Assert.NotEqual("", error.text);
	}

	[Fact]
	public void WithoutStorageOrOffAndroidALabelSaysSo()
	{
		Settings(true, false);
		Scenes.Start(0);
		player.Run(1f);
		Assert.Contains("External storage is not available!", Host.Drawn);
		Settings(false, true);
		player.Run(1f);
		Assert.Contains("Use GooglePlayDownloader only on Android device!", Host.Drawn);
		Assert.Equal(0, Application.loadedLevel);
	}
}
