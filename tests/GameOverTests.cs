/*
 * Drives the game-over, lite game-over and monkey level-up windows through the MenuScene harness.
 * Each test builds the window managers, opens one window with its params and lets frames run. It
 * then taps buttons and checks labels, currencies, achievements, the captured console log and the
 * loaded level. The constructor resets the host, client sign-in and log first, so flags and game
 * mode set by one test start fresh in the next.
 */
using UnityEngine;
using GamenetAPI;
using Xunit;

public class GameOverTests
{
	public GameOverTests() { MenuScene.Reset(); }
	
	// In the "Game" scene the match controller opens the window by name.
	static T Open<T>(Window2Params p, System.Action<T> scene = null) where T : Window2
	{
		GameObject main = MenuScene.Managers();
		T window = MenuScene.Window<T>(main, typeof(T).Name);
		// The scene callback runs after the window is laid out but before the managers start. A
		// test can therefore change the window, such as hiding its medals, before OpenWindow and
		// the first second of frames act on it.
		if (scene != null) scene(window);
		MenuScene.Start(main, null);
		// The window is opened by name with params through WindowManager2, as the match controller
		// does. The simulated second afterwards lets it finish its opening work before the caller
		// asserts.
		WindowManager2.GetInstance().OpenWindow(typeof(T).Name, p);
		MenuScene.Run(1);
		return window;
	}
	
	[Fact]
	public void ServerGameOverRewardsSharesAndReplays()
	{
		PlayerProfile profile = PlayerProfile.GetInstance();
		// Energy is zeroed so the first play-again tap hits the not-enough-energy alert. The
		// expected coins are read before opening because the window itself adds the 10 coins from
		// its params.
		MenuScene.SetAmount(profile.energy, 0);
		int coins = profile.coins.GetAmount() + 10;
		GamePlayer.me = new GamePlayer(0);
		GameModeSettings.mode = GameMode.SERVER;
		// Position 1 in server mode is a win. The asserts tie it to the "WELL DONE!" label,
		// FIRST_WIN and UNTOUCHABLE, and, with streak 5, HOT_STREAK_2 but not HOT_STREAK_3.
		GameOverMenu menu = Open<GameOverMenu>(new GameOverMenuParams() { gameMode = GameMode.SERVER, pos = 1, coins = 10, streak = 5 });
		
		Assert.Equal("WELL DONE!", menu.infoLabel1.text);
		Assert.Equal(coins, profile.coins.GetAmount());
		Assert.Equal("0", menu.energyAmount.text);
		// With no user signed in, the unregistered multiplayer panel shows and the share button
		// stays hidden.
		Assert.True(menu.gamenetMultiUnreg.gameObject.active && !menu.facebookShareButton.gameObject.active);
		foreach (string s in new string[] { "Disconnect", "TAPJOY_GAME_WIN_ACTION_ID", "interaction 2 params SERVER,,,,,1," })
			Assert.Contains(s, MenuScene.log.ToString());
		foreach (AchievementType a in new AchievementType[] { AchievementType.FIRST_WIN, AchievementType.UNTOUCHABLE, AchievementType.HOT_STREAK_2 })
			Assert.True(AchievementManager.GetInstance().IsRecorded(a));
		Assert.False(AchievementManager.GetInstance().IsRecorded(AchievementType.HOT_STREAK_3));
		
		GamenetClientAPI.SignIn("fb7");
		FacebookWrapper.signedIn = true;
		// After sign-in the same window is reopened with a loss from 1200 to 1188. It must swap to
		// the logged-in panel and show 1188 − 1200 = −12.
		WindowManager2.GetInstance().OpenWindow("GameOverMenu", new GameOverMenuParams() { gameMode = GameMode.SERVER, pos = 2, oldRating = 1200, newRating = 1188 });
		MenuScene.Run(1);
		Assert.True(menu.gamenetMultiLoggedIn.gameObject.active && !menu.gamenetMultiUnreg.gameObject.active);
		Assert.Equal("-12", menu.gamenetMultiLoggedIn.changeLabel.text);
		MenuScene.Tap(menu.facebookShareButton);
		Assert.Contains("ShowWallPostDialog", MenuScene.log.ToString());
		
		MenuScene.Tap(menu.playAgainButton);
		// Accepting the energy alert loads "Cave" and records GetEnergyMenu as the window to open
		// there. It is cleared so it cannot affect the later play-again taps.
		MenuScene.Tap(GameObject.Find("AlertNotEnoughEnergyMenu").GetComponent<AlertMenu>().yesButton);
		Assert.Equal("GetEnergyMenu", GameModeSettings.overrideStartWindow);
		GameModeSettings.overrideStartWindow = null;
		Assert.Equal("Cave", Application.loadedLevelName);
		
		profile.energy.AddAmount(1);
		MenuScene.Tap(menu.playAgainButton);
		Assert.Equal("Game", Application.loadedLevelName);
		MenuScene.Tap(menu.mainMenuButton);
		Assert.Equal("Cave", Application.loadedLevelName);
	}
	
	[Fact]
	public void LiteGameOverReplaysOnlyWithEnergy()
	{
		MenuScene.SetAmount(PlayerProfile.GetInstance().energy, 0);
		GameOverLiteMenu menu = Open<GameOverLiteMenu>(new GameOverMenuParams() { gameMode = GameMode.LOCAL, pos = 2 },
			m => { foreach (tk2dSprite medal in m.medals) medal.gameObject.active = false; });
		Assert.True(menu.medals[1].gameObject.active && !menu.medals[0].gameObject.active);
		Assert.Equal("NOT BAD!", menu.infoLabel1.text);
		
		MenuScene.Tap(menu.playAgainButton);
		// With zero energy the tap loads no level, so the loaded level name stays empty.
		Assert.Equal("", Application.loadedLevelName);
		PlayerProfile.GetInstance().energy.AddAmount(1);
		MenuScene.Tap(menu.playAgainButton);
		Assert.Equal("Game", Application.loadedLevelName);
	}
	
	[Fact]
	public void LevelUpCelebratesUntilOk()
	{
		BMonkey monkey = Host.Layout<BMonkey>("Monkey", 1);
		// The monkey starts off the origin so the test can see the window reparent it under
		// monkeyHolder, zero its local position and move it to the UI layer.
		monkey.transform.localPosition = Vector3.one;
		int called = 0;
		MonkeyLevelUpMenu menu = Open<MonkeyLevelUpMenu>(new MonkeyLevelUpMenuParams() { monkey = monkey, okFunc = () => called++ });
		Assert.Same(menu.monkeyHolder.transform, monkey.transform.parent);
		Assert.Equal(Vector3.zero, monkey.transform.localPosition);
		Assert.Equal(LayerMask.NameToLayer("UI"), monkey.gameObject.layer);
		
		// A wry mouth set before three seconds of frames must end as a smile.
		monkey.face.ChangeExpression(EyeType.DEFAULT, MouthType.WRY);
		MenuScene.Run(3);
		Assert.Equal(MouthType.SMILE, monkey.face.mouth);
		
		// OK disables the window and calls okFunc exactly once.
		MenuScene.Tap(menu.okButton);
		Assert.False(menu.enabled);
		Assert.Equal(1, called);
	}
}
