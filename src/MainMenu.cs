/*
 * The full main-menu window. It shares the lite menu's slide-in and slide-out, arrows and level
 * panel, and adds an energy display, a Gamenet login icon, coin or gem unlocking of the selected
 * monkey, a "new" highlight for customising, and a prompt to download new outfits. Button presses
 * and energy, login and settings events reach their handlers only between Enable and Disable,
 * which add and remove the same subscriptions. Multiplayer needs positive energy and goes to the
 * game directly if the player is logged in, otherwise to a menu. After opening, the window checks
 * for new character data and can chain an update download into a confirmation alert.
 */
using UnityEngine;
using System.Collections;
using XPlatUtils;
using GamenetAPI;

public class MainMenu : Window2
{
	public GameObject mainPanel;
	
	public delegate void ConfirmUnlock(int monkeyId, ItemCost cost);
	public InputElement singlePlayerButton;
	public InputElement multiplayerButton;
	public GameObject multiplayerDisabled;
	public tk2dTextMesh multiplayerDisabledLabel;
	public InputElement achievementsButton;
	public InputElement shopButton;
	public InputElement leftSelectButton;
	public InputElement rightSelectButton;
	public InputElement customiseButton;
	
	/// <summary>
	/// Both text meshes always receive the same message and are shown or hidden together.
	/// </summary>
	public tk2dTextMesh newHighlight;
	public tk2dTextMesh newHighlightSh;
	
	public InputElement unlockButton;
	public InputElement optionsButton;
	public InputElement quitButton;
	public InputElement gamenetButton;
	
	public InputElement facebookButton;
	public InputElement twitterButton;
	
	/// <summary>
	/// Prices are refreshed in ShowMonkeyDetails only while the selected monkey is locked.
	/// </summary>
	public UICurrencyText unlockPriceCoins;
	public UICurrencyText unlockPriceGems;
	
	public MonkeyInfoPanel monkeyInfoPanel;
	
	public tk2dTextMesh comingSoon;
	
	public tk2dTextMesh energyAmount;
	
	/// <summary>
	/// energyPanel shows the number. infEnergyPanel replaces it for amounts above 99999.
	/// </summary>
	public GameObject energyPanel;
	public GameObject infEnergyPanel;
	
	public GameObject loadingIcon1;
	public GameObject loadingIcon2;
	
	private float mainPanelInX;
	private float mainPanelOutX;
	private float custButInY;
	private float custButOutY;
	
	
	protected override void Start()
	{
		newHighlight.gameObject.SetActiveRecursively(false);
		newHighlightSh.gameObject.SetActiveRecursively(false);
		loadingIcon1.SetActiveRecursively(false);
		loadingIcon2.SetActiveRecursively(false);
		
		mainPanelInX = mainPanel.transform.localPosition.x;
		mainPanelOutX = mainPanelInX + 37;
		mainPanel.transform.localPosition = new Vector3(mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);
		
		leftSelectButton.gameObject.SetActiveRecursively(false);
		rightSelectButton.gameObject.SetActiveRecursively(false);
		
		custButInY = customiseButton.gameObject.transform.localPosition.y;
		// Example: a customise button at y = 5 gives an out y of -5.
		custButOutY = custButInY - 10;
		
		// The customise, unlock and info panels stay hidden until AnimateIn ends and
		// ShowMonkeyDetails runs.
		HideMonkeyDetails();
		
		// .active toggles only this object, not its children, unlike SetActiveRecursively.
		comingSoon.gameObject.active = false;
		
		quitButton.gameObject.SetActiveRecursively(true);
		
		Vector3 oPos = optionsButton.gameObject.transform.localPosition;
		// Forces the options button to a fixed local x, overriding its scene placement.
		oPos.x = -8.33f;
		
		optionsButton.gameObject.transform.localPosition = oPos;
			
		HandleSettingsUpdated();
		
		base.Start();
	}
	
	protected override void Enable()
	{
		singlePlayerButton.inputAction += OnInputAction;
		multiplayerButton.inputAction += OnInputAction;
		achievementsButton.inputAction += OnInputAction;
		shopButton.inputAction += OnInputAction;
		optionsButton.inputAction += OnInputAction;
		quitButton.inputAction += OnInputAction;
		
		leftSelectButton.inputAction += OnInputAction;
		rightSelectButton.inputAction += OnInputAction;
		customiseButton.inputAction += OnInputAction;
		
		unlockButton.inputAction += OnInputAction;
		
		gamenetButton.inputAction += OnInputAction;
		
		facebookButton.inputAction += OnInputAction;
		twitterButton.inputAction += OnInputAction;
		
		// The energy display follows amount changes only while the window is enabled.
		PlayerProfile.GetInstance().energy.onUpdateAmount += OnUpdateEnergy;
		
		// Login changes swap the Gamenet icon and refresh the monkey details.
		GamenetAPI.GamenetClientAPI.OnUserLoginStateChange += OnUserLoginStateChange;
		
		AlertGroupDefinition mainMenuAlerts = new AlertGroupDefinition();
		if(GameSettings.instance.definition.GetAlert(ref mainMenuAlerts, "MainMenu"))
		{
			Alerts.TryTriggerAlert(mainMenuAlerts);	
		}
		
		GameSettings.gameSettingsUpdated += HandleSettingsUpdated;
		
		if(GameSettings.instance.secondsSinceLastUpdate > 300)
		{
			GameSettings.instance.RefreshGameSettings();
		}
		
		TapjoyManager.GetInstance().TriggerInitial();
		
		// Both the Tapjoy trigger and the daily bonus check run on every enable, not only on the
		// first.
		DailyBonusManager.CheckForDailyBonus();
	}
	
	IEnumerator DoTimedTest()
	{
		yield return new WaitForSeconds(5);
		
		GameModeSettings.currentAILevel = Jungle.GetInstance().aiLevels[0];
		GameModeSettings.mode = GameMode.LOCAL;
		SceneLoader.GetInstance().LoadScene("Game");
	}
	
	protected override void Disable()
	{
		singlePlayerButton.inputAction -= OnInputAction;
		multiplayerButton.inputAction -= OnInputAction;
		achievementsButton.inputAction -= OnInputAction;
		shopButton.inputAction -= OnInputAction;
		optionsButton.inputAction -= OnInputAction;
		quitButton.inputAction -= OnInputAction;
		
		leftSelectButton.inputAction -= OnInputAction;
		rightSelectButton.inputAction -= OnInputAction;
		
		customiseButton.inputAction -= OnInputAction;
		unlockButton.inputAction -= OnInputAction;
		
		gamenetButton.inputAction -= OnInputAction;
		
		facebookButton.inputAction -= OnInputAction;
		twitterButton.inputAction -= OnInputAction;
		
		PlayerProfile.GetInstance().energy.onUpdateAmount -= OnUpdateEnergy;
		
		GamenetAPI.GamenetClientAPI.OnUserLoginStateChange -= OnUserLoginStateChange;
		
		GameSettings.gameSettingsUpdated -= HandleSettingsUpdated;
		
	}
	
	/// <summary>
	/// The display depends on newAmount alone. Example: 100000 shows the infinite panel, while
	/// 99999 shows "99999" in energyAmount.
	/// </summary>
	void OnUpdateEnergy(int oldAmount, int newAmount, bool isInstant)
	{
		Debug.Log("OnUpdateEnergy() - newAmount:" + newAmount);
		
		if(newAmount > 99999)
		{
			infEnergyPanel.SetActiveRecursively(true);
			energyPanel.SetActiveRecursively(false);
		}
		else
		{
			infEnergyPanel.SetActiveRecursively(false);
			energyPanel.SetActiveRecursively(true);
			
			energyAmount.text = newAmount.ToString();
			energyAmount.Commit();
		}
	}
	
	private void HandleSettingsUpdated()
	{
		if(multiplayerButton != null)
		{
			if(GameSettings.instance.definition.isMultiplayerEnabled)
			{
				multiplayerButton.gameObject.SetActiveRecursively(true);
				multiplayerDisabled.gameObject.SetActiveRecursively(false);
			}
			else
			{
				multiplayerButton.gameObject.SetActiveRecursively(false);
				multiplayerDisabled.gameObject.SetActiveRecursively(true);
				multiplayerDisabledLabel.text = GameSettings.instance.definition.multiplayerDisableMessage.ToUpper();
				// Only this branch hides infEnergyPanel. A later OnUpdateEnergy above 99999 shows
				// it again.
				infEnergyPanel.SetActiveRecursively(false);
				multiplayerDisabledLabel.Commit();
			}
		}
	}
	
	private void Update()
	{
		// GetKey stays true on every frame the key is held, so GoBack is called repeatedly, not
		// once per press.
		if (Input.GetKey(KeyCode.Escape))
		{
			GoBack();
		}
	}
	
	private void GoBack()
	{
	}
	
	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if(action == InputElement.InputAction.DOWN)
		{
			if(target == singlePlayerButton)
			{
				// Single player opens a challenge menu instead of starting a game.
				WindowManager2.GetInstance().OpenWindow("SinglePlayerChallengeMenu");
			}
			
			else if(target == multiplayerButton)
			{
				// Energy is only checked here, not spent. Logged-in players start a SERVER game,
				// and others go to MultiplayerMenu.
				if(PlayerProfile.GetInstance().energy.GetAmount() > 0)
				{
					if(GamenetClientAPI.instance.isLoggedIn == true)
					{
						GameModeSettings.mode = GameMode.SERVER;
						SceneLoader.GetInstance().LoadScene("Game");
					}
					else
					{
						WindowManager2.GetInstance().OpenWindow("MultiplayerMenu");
					}

				}
				else
				{
					WindowManager2.GetInstance("Alerts").OpenWindow("AlertNotEnoughEnergyMenu", 
					new AlertNotEnoughEnergyMenuParams()
					                                               );
				}
				
			}
			else if(target == achievementsButton)
			{
				Cave.GetInstance().GoToAchievements();
			}
			
			else if(target == shopButton)
			{
				WindowManager2.GetInstance().GoToGemsMenu();
			}
			
			else if(target == optionsButton)
			{
				WindowManager2.GetInstance().OpenWindow("OptionsMenu");
			}
			
			else if(target == leftSelectButton)
        	{
				 Cave.GetInstance().ChangeCamera(-1);
            }
            else if(target == rightSelectButton)
        	{
				 Cave.GetInstance().ChangeCamera(1);
            }
			else  if(target == customiseButton)
        	{
				MonkeyProfile monkey = BMGameSettings.GetInstance().GetCurrentMonkey();
				BMonkeySettings bMonkey = Jungle.GetInstance().allMonkeySettings[monkey.id];
			
				// Stores the monkey's current customiseVersion under a key such as "mcv3".
				// ShowMonkeyDetails then hides the "new" highlight until a higher version arrives.
				PlayerPrefs.SetInt("mcv" + monkey.id, bMonkey.customiseVersion);
				
				WindowManager2.GetInstance().OpenWindow("CustomiseMenu", new CustomiseMenuParams());
            }
			else if(target == unlockButton)
			{
				BMonkeySettings monkeySettings = Jungle.GetInstance().allMonkeySettings[BMGameSettings.GetInstance().GetCurrentMonkey().id];
				
				// Shows both prices. Confirming with coins or with gems calls UnlockMonkey with
				// "coins" or "gems" respectively.
				WindowManager2.GetInstance("Alerts").OpenWindowOverlay("ChoosePurchaseMenu",
					new ChoosePurchaseMenuParams()
					{
	                    text = "UNLOCK " + ((MonkeyType)monkeySettings.characterId).ToString().ToUpper() + "?",
	                    coinPrice = monkeySettings.coinCost,
	                    gemPrice = monkeySettings.gemCost,
	                    yesCoinsFunc = UnlockMonkeyCoins,
	                    yesGemsFunc = UnlockMonkeyGems,
			});
			}
			else if(target == gamenetButton)
			{
				GamenetOverlay.Open();
			}
			else if(target == facebookButton)
			{
				Application.OpenURL("http://www.facebook.com/examplegamepage");
			}
			else if(target == twitterButton)
			{
				Application.OpenURL("http://twitter.com/examplestudio");
			}
			else if(target == quitButton)
			{
				Application.Quit();
			}
		}
	}
	
	/// <summary>
	/// Picks the icon sprite by name for the login state, then refreshes the details and resets the
	/// cave monkey's outfit.
	/// </summary>
	private void OnUserLoginStateChange(GamenetClientAPI.LoginChangeState change, GamenetAPI.User user)
	{
		tk2dBaseSprite spr = gamenetButton.GetComponent<tk2dBaseSprite>();
		
		if(change == GamenetClientAPI.LoginChangeState.LOGGED_IN)
		{
			spr.spriteId = spr.GetSpriteIdByName("GamenetIcon");
		}
		else
		{
			spr.spriteId = spr.GetSpriteIdByName("GamenetIconBGDisabled");
		}
		
		ShowMonkeyDetails();
		
		Cave.GetInstance().ResetToNormalOutfit();
	}
	
	
	void UnlockMonkeyCoins()
	{
		UnlockMonkey("coins");
	}
	
	void UnlockMonkeyGems()
	{
		UnlockMonkey("gems");
	}
	
	
	/// <summary>
	/// Order matters here. The cave and the profile are unlocked first, so ShowMonkeyDetails sees
	/// isUnlocked and switches to the customise button with no prices. The selection is re-applied
	/// next. The event is tracked last, carrying the payment type and the id as a string.
	/// </summary>
	void UnlockMonkey(string unlockType)
	{
		Debug.Log("MainMenu.UnlockMonkey");
		
		MonkeyProfile curProfile = BMGameSettings.GetInstance().GetCurrentMonkey();
		
		Debug.Log("---curProfile.id:" + curProfile.id);
		
		Cave.GetInstance().UnlockMonkey(curProfile.id);
		
		curProfile.Unlock();
		
		ShowMonkeyDetails();
		
		BMGameSettings.GetInstance().UpdateCurrentSelectedMonkey(curProfile.id);
		
		RawplotItem r = new RawplotItem();
		
		// Tracking happens only when the settings define "Profile_UnlockMonkey".
		if(GameSettings.instance.definition.GetRawplotItem(ref r, "Profile_UnlockMonkey"))
		{
			r.stringParamOne = unlockType;
			r.intParamOne = curProfile.id.ToString();
			
			Rawplot.Track(r);
		}
	}
	
	public void CheckValidArrows()
	{
		leftSelectButton.gameObject.SetActiveRecursively(true);
		rightSelectButton.gameObject.SetActiveRecursively(true);
		
		if(BMGameSettings.GetInstance().currentSelectedMonkey == 0)
		{
			leftSelectButton.gameObject.SetActiveRecursively(false);
		}
		else if(BMGameSettings.GetInstance().currentSelectedMonkey == 4)
		{
			rightSelectButton.gameObject.SetActiveRecursively(false);
		}
	}
	
	public void ShowMonkeyDetails()
	{
		MonkeyProfile monkey = BMGameSettings.GetInstance().GetCurrentMonkey();
		
		BMonkeySettings bMonkey = Jungle.GetInstance().allMonkeySettings[monkey.id];
		
		MonkeyType mt = (MonkeyType)bMonkey.characterId;
		
		// Customising is offered only for unlocked monkeys.
		customiseButton.gameObject.SetActiveRecursively(monkey.isUnlocked);
		
		// The highlight needs an unlocked monkey whose settings' customiseVersion exceeds the
		// stored one, which defaults to 0. Example: version 2 against a stored 1 shows
		// customiseMessage, and after customising stores 2 it is hidden.
		if( bMonkey.customiseVersion > PlayerPrefs.GetInt("mcv"+monkey.id, 0) && monkey.isUnlocked)
		{
			newHighlight.gameObject.SetActiveRecursively(true);
			newHighlightSh.gameObject.SetActiveRecursively(true);
			newHighlight.text = bMonkey.customiseMessage;
			newHighlight.Commit();
			
			newHighlightSh.text = bMonkey.customiseMessage;
			newHighlightSh.Commit();
		}
		else
		{
			newHighlight.gameObject.SetActiveRecursively(false);
			newHighlightSh.gameObject.SetActiveRecursively(false);
		}
		
		// The unlock button is the inverse of the customise button.
		unlockButton.gameObject.SetActiveRecursively(!monkey.isUnlocked);
		
		comingSoon.gameObject.active = false;
		
		monkeyInfoPanel.gameObject.SetActiveRecursively(true);
		
		int curLevel = Jungle.GetInstance().GetXPLevel(monkey.xp);
		// Indexes xpLevels as 1-based levels, like the lite menu.
		int curLevelXP = GameSettings.instance.definition.xpLevels[curLevel - 1].xpRequired;
		
		int nextLevel;
		float ratio;
		
		// Progress example: with thresholds of 200 and 350 and 275 xp, the ratio is 0.5. At the
		// top level, -2 and a ratio of 0 are passed instead.
		if(curLevel < GameSettings.instance.definition.xpLevels.Length)
		{
			nextLevel = curLevel + 1;
			int nextLevelXP = GameSettings.instance.definition.xpLevels[nextLevel - 1].xpRequired;
			ratio = (monkey.xp - curLevelXP) * 1.0f/(nextLevelXP - curLevelXP);
		}
		else
		{
			nextLevel = -2;
			ratio = 0;
		}
		
		monkeyInfoPanel.UpdateInfo(monkey.isUnlocked, mt.ToString(), curLevel, nextLevel, ratio);
		
		if(!monkey.isUnlocked)
		{
			unlockPriceCoins.UpdateValue(bMonkey.coinCost);
			unlockPriceGems.UpdateValue(bMonkey.gemCost);
		}
	}
	
	public void HideMonkeyDetails()
	{
		customiseButton.gameObject.SetActiveRecursively(false);
		
		unlockButton.gameObject.SetActiveRecursively(false);
		
		monkeyInfoPanel.gameObject.SetActiveRecursively(false);
		
		comingSoon.gameObject.active = false;
	}
	
	
	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		yield return StartCoroutine(AnimateIn());
	}
	
	protected IEnumerator AnimateIn()
	{
		// The icon is set to disabled before the slide if the player is not logged in. A later
		// login event switches it back.
		if(!GamenetClientAPI.instance.isLoggedIn)
		{
			tk2dBaseSprite gamenetIcon = gamenetButton.GetComponent<tk2dBaseSprite>();
			gamenetIcon.spriteId = gamenetIcon.GetSpriteIdByName("GamenetIconBGDisabled");
		}
		
		// Seeds the energy display with the current amount, since onUpdateAmount fires only on
		// changes.
		OnUpdateEnergy(0, PlayerProfile.GetInstance().energy.GetAmount(), true);
		
		iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
		
		while(iTween.Count(mainPanel) > 0)
		{
			yield return null;
		}
		
		CheckValidArrows();
		
		ShowMonkeyDetails();
		
		OnOpenComplete();
		
		// The outfit-update prompt is checked only after the open has completed.
		CheckForNewUpdates();
		
		PlayerProfile.GetInstance().CheckQueuedSync();
	}
	
	
	/// <summary>
	/// The prompt is a YESNO alert. "Yes" opens UpdateMenu, whose finish callback shows the
	/// "Outfits updated!" alert.
	/// </summary>
	public void CheckForNewUpdates()
	{
		if(Jungle.GetInstance().isNewCharacterDataAvailable)
		{
			WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertMenu",
				new AlertMenuParams()
				{
					text = "Download new monkey outfits?",
					buttonConfig = AlertMenuButtonConfig.YESNO,
					yesFunc = ConfirmDownloadUpdates,
				});
		}
	}
		
	private void ConfirmDownloadUpdates()
	{
		Debug.Log("ConfirmDownloadUpdates()");
		
		WindowManager2.GetInstance("Alerts").OpenWindowOverlay("UpdateMenu", new UpdateMenuParams()
		                                                       {
			finishedFunc = FinishedDownloadUpdates,
		});
	}
	
	private void FinishedDownloadUpdates()
	{
		WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertMenu",
			new AlertMenuParams()
			{
				text = "Outfits updated!"
			});
	}
	
	
	protected override IEnumerator ProcessClose()
	{
		yield return StartCoroutine(AnimateOut());
	}
	
	/// <summary>
	/// As in opening, the arrows and details are hidden first, and OnCloseComplete waits for the
	/// slide-out tween to end.
	/// </summary>
	protected IEnumerator AnimateOut()
	{
		leftSelectButton.gameObject.SetActiveRecursively(false);
		rightSelectButton.gameObject.SetActiveRecursively(false);
		
		HideMonkeyDetails();
		
		iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelOutX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
		
		while(iTween.Count(mainPanel) > 0)
		{
			yield return null;
		}
		
		OnCloseComplete();
	}
}
