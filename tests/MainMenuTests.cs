/*
 * Exercises the full and lite main menus through the MenuScene harness. Menu builds the alert and
 * main window managers and adds a bare Window2 for each listed window name, so buttons have a
 * target to open. It then lays out a Cave and starts the manager with the menu as start window.
 * Tests tap buttons and check which window is enabled, currency amounts, the selected monkey,
 * logged calls and the loaded level. Several tests lean on shared singletons such as the profile,
 * game settings and selected monkey.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using GamenetAPI;
using Xunit;

public class MainMenuTests
{
	public MainMenuTests() { MenuScene.Reset(); }
	
	/// <summary>
	/// Each name in plain gets a bare Window2 under the WindowManager object, so it can be opened
	/// and checked with IsOpen.
	/// </summary>
	static T Menu<T>(params string[] plain) where T : Window2
	{
		GameObject main = MenuScene.Managers(plain);
		T menu = MenuScene.Window<T>(main, typeof(T).Name);
		MainMenu full = menu as MainMenu;
		if (full != null)
			full.gamenetButton.gameObject.AddComponent<tk2dSprite>().spriteNames = new string[] { "GamenetIcon", "GamenetIconBGDisabled" };
		Host.Layout<Cave>("Cave", 5);
		MenuScene.Start(main, typeof(T).Name);
		return menu;
	}
	
	static MainMenu Full()
	{
		return Menu<MainMenu>("SinglePlayerChallengeMenu", "MultiplayerMenu", "OptionsMenu", "CustomiseMenu", "AchievementsMenu", "GetGemsMenu", "GetEnergyMenu");
	}
	
	/// <summary>
	/// Gives the expected monkey name label: the MonkeyType enum name in upper case, so Name(1) is
	/// MonkeyType value 1 upper-cased.
	/// </summary>
	static string Name(int id)
	{
		return ((MonkeyType)id).ToString().ToUpper();
	}
	
	[Fact]
	public void OpenShowsEnergyDetailsAndDailyBonusOnce()
	{
		PlayerCurrency coins = PlayerProfile.GetInstance().coins;
		// The expected total is computed before the menu opens because opening grants the daily
		// bonus. Reopening the menu later must leave the total unchanged, so the bonus is paid
		// once.
		int granted = coins.GetAmount() + GameSettings.instance.definition.dailyBonusCoins;
		PlayerProfile.GetInstance().energy.AddAmount(7);
		MainMenu menu = Full();
		
		// On open the main panel sits at x 0 and energy 7 is shown. The left arrow is hidden on
		// the first monkey, and the info panel names monkey 0.
		Assert.Equal(0f, menu.mainPanel.transform.localPosition.x);
		Assert.Equal("7", menu.energyAmount.text);
		Assert.False(menu.leftSelectButton.gameObject.active);
		Assert.Equal(Name(0), menu.monkeyInfoPanel.nameLabel.text);
		Assert.Equal(granted, coins.GetAmount());
		
		WindowManager2.GetInstance().OpenWindow("OptionsMenu");
		MenuScene.Run(1);
		WindowManager2.GetInstance().OpenWindow("MainMenu");
		MenuScene.Run(1);
		Assert.Equal(granted, coins.GetAmount());
	}
	
	[Fact]
	public void UnlimitedEnergyAndMultiplayerOffPanels()
	{
		// A very large energy amount hides the energy panel; the test does not pin the threshold.
		PlayerProfile.GetInstance().energy.AddAmount(100000);
		GameSettings.instance.definition.isMultiplayerEnabled = false;
		MainMenu menu = Full();
		
		Assert.False(menu.energyPanel.active);
		Assert.False(menu.multiplayerButton.gameObject.active);
		// With multiplayer off, the disable message from settings is shown upper-cased in place of
		// the button.
		Assert.Equal(GameSettings.instance.definition.multiplayerDisableMessage.ToUpper(), menu.multiplayerDisabledLabel.text);
	}
	
	[Fact]
	public void EnableTriggersTheMainMenuAlertAndRereadsOldSettings()
	{
		// The definition object is kept so the test can show it is replaced later. After 300
		// seconds of host time and a reopen, the settings are read again and the multiplayer
		// button, off in the old copy, reappears.
		GameSettingsDefinition stale = GameSettings.instance.definition;
		stale.isMultiplayerEnabled = false;
		// An alert group named MainMenu is raised when the menu is enabled, and its text reaches
		// the log as a label.
		stale.alertGroups = new AlertGroupDefinition[] { new AlertGroupDefinition() { name = "MainMenu", text = "WELCOME" } };
		MainMenu menu = Full();
		Assert.Contains("label: WELCOME", MenuScene.log.ToString());
		Assert.False(menu.multiplayerButton.gameObject.active);
		
		Host.Step(300);
		WindowManager2.GetInstance().OpenWindow("OptionsMenu");
		MenuScene.Run(1);
		WindowManager2.GetInstance().OpenWindow("MainMenu");
		MenuScene.Run(1);
		Assert.NotSame(stale, GameSettings.instance.definition);
		Assert.True(menu.multiplayerButton.gameObject.active);
	}
	
	[Fact]
	public void ArrowsBrowseMonkeys()
	{
		MainMenu menu = Full();
		// One right tap selects monkey 1 and shows the left arrow. Three more reach 4, where the
		// right arrow hides.
		MenuScene.Tap(menu.rightSelectButton);
		Assert.Equal(1, BMGameSettings.GetInstance().currentSelectedMonkey);
		Assert.True(menu.leftSelectButton.gameObject.active);
		Assert.Equal(Name(1), menu.monkeyInfoPanel.nameLabel.text);
		
		for (int i = 0; i < 3; i++) MenuScene.Tap(menu.rightSelectButton);
		Assert.Equal(4, BMGameSettings.GetInstance().currentSelectedMonkey);
		Assert.False(menu.rightSelectButton.gameObject.active);
	}
	
	[Fact]
	public void UnlockPaysTheChosenCurrencyOnlyWhenThereIsEnough()
	{
		PlayerCurrency coins = PlayerProfile.GetInstance().coins;
		MainMenu menu = Full();
		MenuScene.Tap(menu.rightSelectButton);
		int cost = Jungle.GetInstance().allMonkeySettings[1].coinCost;
		// Coins are set one short of monkey 1's coin cost. The coin button must then keep the
		// balance and the lock, and switch the label to the shortage message.
		MenuScene.SetAmount(coins, cost - 1);
		MenuScene.Tap(menu.unlockButton);
		ChoosePurchaseMenu choose = GameObject.Find("ChoosePurchaseMenu").GetComponent<ChoosePurchaseMenu>();
		Assert.Equal("UNLOCK " + Name(1) + "?", choose.label.text);
		Assert.Equal(cost.ToString(), choose.coinPriceText.label.text);
		
		MenuScene.Tap(choose.coinsButton);
		Assert.Equal(cost - 1, coins.GetAmount());
		Assert.False(BMGameSettings.GetInstance().GetMonkey(1).isUnlocked);
		Assert.Equal("NOT ENOUGH COINS!", choose.label.text);
		
		// Adding the missing coin makes the balance exactly the cost. Paying leaves 0, unlocks
		// monkey 1, hides the unlock button and logs a coins interaction for monkey 1.
		coins.AddAmount(1);
		MenuScene.Tap(choose.coinsButton);
		Assert.Equal(0, coins.GetAmount());
		Assert.True(BMGameSettings.GetInstance().GetMonkey(1).isUnlocked);
		Assert.False(menu.unlockButton.gameObject.active);
		Assert.Contains("interaction 1 params coins,,,,,1,", MenuScene.log.ToString());
		
		MenuScene.Tap(menu.rightSelectButton);
		int gemCost = Jungle.GetInstance().allMonkeySettings[2].gemCost;
		// Gems are set 3 above monkey 2's gem cost, so paying with gems must leave exactly 3.
		MenuScene.SetAmount(PlayerProfile.GetInstance().gems, gemCost + 3);
		MenuScene.Tap(menu.unlockButton);
		Assert.Equal(gemCost.ToString(), choose.gemPriceText.label.text);
		MenuScene.Tap(choose.gemsButton);
		Assert.Equal(3, PlayerProfile.GetInstance().gems.GetAmount());
		Assert.True(BMGameSettings.GetInstance().GetMonkey(2).isUnlocked);
		Assert.Contains("interaction 1 params gems,,,,,2,", MenuScene.log.ToString());
	}
	
	[Fact]
	public void PlayOnlineNeedsEnergy()
	{
		MainMenu menu = Full();
		// Energy is zeroed after the menu opens, so the multiplayer tap raises the energy alert;
		// yes opens GetEnergyMenu in the main manager.
		MenuScene.SetAmount(PlayerProfile.GetInstance().energy, 0);
		MenuScene.Tap(menu.multiplayerButton);
		Assert.True(MenuScene.IsOpen("Alerts", "AlertNotEnoughEnergyMenu"));
		MenuScene.Tap(GameObject.Find("AlertNotEnoughEnergyMenu").GetComponent<AlertMenu>().yesButton);
		Assert.True(MenuScene.IsOpen("WindowManager", "GetEnergyMenu"));
		
		WindowManager2.GetInstance().OpenWindow("MainMenu");
		MenuScene.Run(1);
		PlayerProfile.GetInstance().energy.AddAmount(1);
		MenuScene.Tap(menu.multiplayerButton);
		Assert.True(MenuScene.IsOpen("WindowManager", "MultiplayerMenu"));
		
		// Once signed in, reopening the menu syncs the profile. The multiplayer tap then sets
		// server mode and loads the Game level itself rather than opening MultiplayerMenu.
		GamenetClientAPI.SignIn("fb1");
		GameModeSettings.mode = GameMode.LOCAL;
		WindowManager2.GetInstance().OpenWindow("MainMenu");
		MenuScene.Run(1);
		Assert.Contains("PlayerProfile sync", MenuScene.log.ToString());
		MenuScene.Tap(menu.multiplayerButton);
		Assert.Equal(GameMode.SERVER, GameModeSettings.mode);
		Assert.Equal("Game", Application.loadedLevelName);
	}
	
	[Fact]
	public void OtherButtonsAndLoginChange()
	{
		MainMenu menu = Full();
		InputElement[] buttons = { menu.singlePlayerButton, menu.achievementsButton, menu.shopButton, menu.optionsButton, menu.customiseButton };
		string[] windows = { "SinglePlayerChallengeMenu", "AchievementsMenu", "GetGemsMenu", "OptionsMenu", "CustomiseMenu" };
		// Each button must open the window at the same index in windows. The main menu is reopened
		// between taps so the next button is live again.
		for (int i = 0; i < buttons.Length; i++)
		{
			MenuScene.Tap(buttons[i]);
			Assert.True(MenuScene.IsOpen("WindowManager", windows[i]));
			WindowManager2.GetInstance().OpenWindow("MainMenu");
			MenuScene.Run(1);
		}
		// After the loop the mcv0 pref holds monkey 0's customiseVersion.
		Assert.Equal(Jungle.GetInstance().allMonkeySettings[0].customiseVersion, PlayerPrefs.GetInt("mcv0"));
		
		foreach (InputElement b in new InputElement[] { menu.gamenetButton, menu.facebookButton, menu.twitterButton, menu.quitButton })
			MenuScene.Tap(b);
		foreach (string s in new string[] { "GamenetOverlay.Open", "facebook.com", "twitter.com", "Application.Quit" })
			Assert.Contains(s, MenuScene.log.ToString());
		
		tk2dBaseSprite icon = menu.gamenetButton.GetComponent<tk2dBaseSprite>();
		Assert.Equal(1, icon.spriteId);
		// Signing in with null moves the icon to sprite 0 without reopening the menu.
		GamenetClientAPI.SignIn(null);
		Assert.Equal(0, icon.spriteId);
	}
	
	[Fact]
	public void NewOutfitsOfferedAndAppliedOnce()
	{
		// With new character data flagged, opening the menu asks to download. Yes clears the flag,
		// reports success and logs ConfirmDownloadUpdates exactly once.
		Jungle.GetInstance().isNewCharacterDataAvailable = true;
		Full();
		AlertMenu alert = GameObject.Find("AlertMenu").GetComponent<AlertMenu>();
		Assert.Equal("Download new monkey outfits?", alert.label.text);
		
		MenuScene.Tap(alert.yesButton);
		Assert.False(Jungle.GetInstance().isNewCharacterDataAvailable);
		Assert.Equal("Outfits updated!", alert.label.text);
		Assert.Single(Regex.Matches(MenuScene.log.ToString(), "ConfirmDownloadUpdates"));
	}
	
	[Fact]
	public void LiteMenuSpendsDailyMultiplayerCount()
	{
		MainLiteMenu menu = Menu<MainLiteMenu>();
		MenuScene.Tap(menu.singlePlayerButton);
		Assert.Equal(GameMode.LOCAL, GameModeSettings.mode);
		// Single player in the lite menu runs local mode against AI level 1.
		Assert.Same(Jungle.GetInstance().aiLevels[1], GameModeSettings.currentAILevel);
		
		int count = GameSettings.instance.definition.multiplayerLiteCount;
		// The single-player tap above already logged one Game load. So count + 1 loads in all
		// means count of these count + 1 taps started a game, and the last got the tired out
		// alert.
		for (int i = 0; i <= count; i++) MenuScene.Tap(menu.multiplayerButton);
		Assert.Equal(GameMode.SERVER, GameModeSettings.mode);
		Assert.Equal(count + 1, Regex.Matches(MenuScene.log.ToString(), "LoadLevel: Game").Count);
		Assert.Contains("tired out", GameObject.Find("AlertMenu").GetComponent<AlertMenu>().label.text);
		
		// Moving to monkey 1 in the lite menu shows the upgrade button.
		MenuScene.Tap(menu.rightSelectButton);
		Assert.True(menu.upgradeToUnlockButton.gameObject.active);
	}
}
