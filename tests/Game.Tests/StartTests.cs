/*
 * Tests of start-up, the first save and mission loading. Each test starts the game in its own
 * empty save folder and drives it with the host's commands ("wait" frames and button names). It
 * then reads GameData.gameSave and the scene objects it finds by type. Restart starts the game
 * again in the same folder, so anything saved earlier is loaded again.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Start-up and the save game the menu starts with.
public class StartTests : Play
{
	[Fact]
	public void SplashShowsTheNextPictureThenLoadsTheMenu()
	{
		// After one frame the splash shows picture 0 and has already stored index 1 in splash_i,
		// so the restart below shows picture 1.
		Run("wait 1");
		Splash splash = Find<Splash>();
		Assert.Same(splash.splashPics[0], splash.splash.texture);
		Assert.Equal(1, PlayerPrefs.GetInt("splash_i"));
		// Between 151 and 320 frames after start, the splash is replaced by the menu.
		Run("wait 150");
		Assert.Null(Find<MenuControl>());
		Run("wait 170");
		Assert.NotNull(Find<MenuControl>());
		Assert.Null(Find<Splash>());

		Restart();
		Run("wait 1");
		splash = Find<Splash>();
		Assert.Same(splash.splashPics[1], splash.splash.texture);
		NoErrors();
	}

	[Fact]
	public void FirstRunBeginsANewGameThatIsSavedAndComesBack()
	{
		MenuControl menu = Menu();
		Assert.Equal(5000, GameData.gameSave.funds);
		Assert.Equal(GameData.maxFuel, GameData.gameSave.fuel);
		Assert.Equal(0, GameData.gameSave.campaignSave[0].missionState[0]);
		Assert.Equal(-1, GameData.gameSave.campaignSave[0].missionState[1]);
		Assert.Equal(1, GameData.gameSave.planeSave[0].state);
		Assert.True(menu.uiTutorial[0].gameObject.activeSelf);
		Assert.Contains("5,000", Run("texts"));
		Assert.True(File.Exists(Path.Combine(dir, "GameSave.dat")));

		GameData.gameSave.funds = 1234;
		GameData.gameSave.missionStarts = 1;
		for (int m = 0; m < 5; m++)
			GameData.gameSave.campaignSave[0].missionState[m] = 1;
		GameData.SaveGame();
		Restart();
		menu = Menu();
		Assert.Equal(1234, GameData.gameSave.funds);
		Assert.Equal(50, menu.campaignPercent[0]);
		Assert.False(menu.uiTutorial[0].gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void TheBytesOfASaveTurnBackIntoTheSameSave()
	{
		Menu();
		GameData.gameSave.diamonds = 77;
		GameData.gameSave.planeSave[3].upgradeStage[2] = 4;
		GameData.gameSave.totalDistance = 12.5;
		byte[] bytes = GameData.GameSaveToBytes();
		GameData.gameSave.diamonds = 0;
		GameData.BytesToGameSave(bytes);
		Assert.Equal(77, GameData.gameSave.diamonds);
		// Comparing a second serialization with the first checks every field, not only diamonds.
		Assert.Equal(bytes, GameData.GameSaveToBytes());
	}

	[Fact]
	public void AMissionLoadsWithThePlayerFlying()
	{
		GameControl game = Mission();
		Assert.Equal(2, game.gameState);
		Assert.NotNull(game.mission);
		Vector3 before = game.player.transform.position;
		Run("wait 50");
		Assert.True(Vector3.Distance(before, game.player.transform.position) > 10f);
		// Starting the first mission takes that mission's fuel from the full tank.
		Assert.Equal(GameData.maxFuel - GameData.campaignData[0].missionData[0].fuel, GameData.gameSave.fuel);
		NoErrors();
	}
}
