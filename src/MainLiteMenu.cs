/*
 * A trimmed main-menu window: on open it slides its panel in from 37 units to the right, then
 * shows the camera arrows and the selected monkey's level info, and on close it hides them and
 * slides back. While the window is enabled, every button routes to OnInputAction. Single player
 * starts a local game right away. Multiplayer is rationed by a daily count kept in PlayerPrefs.
 * The arrows step the cave camera. Settings updates swap the multiplayer button for a disabled
 * notice. Subscriptions made in Enable are undone in Disable, so reopening the window never
 * double-subscribes.
 */
using UnityEngine;
using System;
using System.Collections;
using XPlatUtils;

public class MainLiteMenu : Window2
{
	/// <summary>
	/// The panel slides horizontally. Its local x at Start is taken as the shown position.
	/// </summary>
	public GameObject mainPanel;
	
	public delegate void ConfirmUnlock(int monkeyId, ItemCost cost);
	public InputElement singlePlayerButton;
	public InputElement multiplayerButton;
	public InputElement upgradeButton;
	public InputElement upgrade0Button;
	/// <summary>
	/// Shown in place of multiplayerButton when the settings turn multiplayer off.
	/// multiplayerDisabledLabel carries the message.
	/// </summary>
	public GameObject multiplayerDisabled;
	
	public InputElement upgradeToUnlockButton;
	
	public tk2dTextMesh multiplayerDisabledLabel;
	public InputElement leftSelectButton;
	public InputElement rightSelectButton;
	
	public InputElement optionsButton;
	
	public MonkeyInfoPanel monkeyInfoPanel;
	
	public GameObject loadingIcon1;
	public GameObject loadingIcon2;
	
	/// <summary>
	/// AnimateIn and AnimateOut tween mainPanel between these two x values.
	/// </summary>
	private float mainPanelInX;
	private float mainPanelOutX;
	private float custButInY;
	private float custButOutY;
	
	
	protected override void Start()
	{
		loadingIcon1.SetActiveRecursively(false);
		loadingIcon2.SetActiveRecursively(false);
		
		mainPanelInX = mainPanel.transform.localPosition.x;
		// Example: a panel placed at x = 10 gets an out position of 47. It is moved there at once,
		// so the first open slides it in from the right.
		mainPanelOutX = mainPanelInX + 37;
		mainPanel.transform.localPosition = new Vector3(mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);
		
		// The arrows stay hidden until AnimateIn finishes and CheckValidArrows picks which ones to
		// show.
		leftSelectButton.gameObject.SetActiveRecursively(false);
		rightSelectButton.gameObject.SetActiveRecursively(false);
		
		// Applies the current multiplayer state now, because the gameSettingsUpdated subscription
		// only starts in Enable.
		HandleSettingsUpdated();
		
		// Called after the panel has been moved to its out position and the arrows hidden.
		base.Start();
	}
	
	protected override void Enable()
	{
		// All buttons share one handler, and OnInputAction tells them apart by reference. Each +=
		// here has a matching -= in Disable.
		singlePlayerButton.inputAction += OnInputAction;
		multiplayerButton.inputAction += OnInputAction;
		upgradeButton.inputAction += OnInputAction;
		upgrade0Button.inputAction += OnInputAction;
		optionsButton.inputAction += OnInputAction;
		upgradeToUnlockButton.inputAction += OnInputAction;
		
		leftSelectButton.inputAction += OnInputAction;
		rightSelectButton.inputAction += OnInputAction;
		
		AlertGroupDefinition mainMenuAlerts = new AlertGroupDefinition();
		// The alert fires only when the settings define a "MainMenu" alert group, that is, when
		// GetAlert returns true.
		if(GameSettings.instance.definition.GetAlert(ref mainMenuAlerts, "MainMenu"))
		{
			Alerts.TryTriggerAlert(mainMenuAlerts);	
		}
		
		TapjoyManager.GetInstance();
		
	
		GameSettings.gameSettingsUpdated += HandleSettingsUpdated;
		
		// Settings are refreshed on enable only when more than 300 seconds have passed since the
		// last update.
		if(GameSettings.instance.secondsSinceLastUpdate > 300)
		{
			GameSettings.instance.RefreshGameSettings();
		}
	}
	
	/// <summary>
	/// Waits 5 seconds, then starts a local game against the first AI level. That is a different
	/// level from the one the single player button uses.
	/// </summary>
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
		upgradeButton.inputAction -= OnInputAction;
		upgrade0Button.inputAction -= OnInputAction;
		optionsButton.inputAction -= OnInputAction;
		upgradeToUnlockButton.inputAction -= OnInputAction;
		
		leftSelectButton.inputAction -= OnInputAction;
		rightSelectButton.inputAction -= OnInputAction;
		
		GameSettings.gameSettingsUpdated -= HandleSettingsUpdated;
		
	}
	
	private void HandleSettingsUpdated()
	{
		// The check also skips the work if the button has been destroyed, since Unity objects
		// compare equal to null after destruction.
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
				multiplayerDisabledLabel.Commit();
			}
		}
	}
		
	private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		// Only DOWN actions do anything. Other actions on these buttons are ignored.
		if(action == InputElement.InputAction.DOWN)
		{
			if(target == singlePlayerButton)
			{
				// Single player goes straight to a local game against aiLevels[1].
				GoToGame(Jungle.GetInstance().aiLevels[1]);
			}
			else if(target == multiplayerButton)
			{
				DateTime now = DateTime.UtcNow;
				
				// mpDate holds the UTC calendar date, as a string, of the last quota reset. Any
				// mismatch, including the empty default on first use, refills mpLeft to
				// multiplayerLiteCount. Example: with a count of 3, the first press of a new day
				// resets mpLeft to 3 and stores 2. The fourth press that day finds 0 and shows the
				// alert.
				string lastSaveDate = PlayerPrefs.GetString("mpDate", string.Empty);
				
				if(lastSaveDate != now.Date.ToString())
				{
					PlayerPrefs.SetString("mpDate", now.Date.ToString());
					PlayerPrefs.SetInt("mpLeft", GameSettings.instance.definition.multiplayerLiteCount);
				}
				
				// The default applies only if mpLeft was never written. After a reset above the
				// stored value is read.
				int pLeft = PlayerPrefs.GetInt("mpLeft", GameSettings.instance.definition.multiplayerLiteCount);
				
				Debug.Log("mpLeft:" + pLeft);
				
				if(pLeft > 0)
				{                                            
					// The quota is decremented before the scene load starts, so a press counts
					// even if the game is then left.
					PlayerPrefs.SetInt("mpLeft", pLeft - 1);
					GameModeSettings.mode = GameMode.SERVER;
					SceneLoader.GetInstance().LoadScene("Game");
				}
				else
				{
					WindowManager2.GetInstance("Alerts").OpenWindowOverlay("AlertMenu",
						new AlertMenuParams()
						{
							text = "Your monkey is tired out! Come back tomorrow or upgrade now for unlimited multiplayer!",
						});
				}
			}
			else if(target == optionsButton)
			{
				WindowManager2.GetInstance().OpenWindow("OptionsMenu");
			}
			else if(target == upgradeButton || target == upgrade0Button || target == upgradeToUnlockButton)
			{
			}
			else if(target == leftSelectButton)
        	{
				 // -1 and 1 step the cave camera one monkey left or right. CheckValidArrows hides
				 // whichever arrow would step past the ends.
				 Cave.GetInstance().ChangeCamera(-1);
				 
            }
            else if(target == rightSelectButton)
        	{
				 Cave.GetInstance().ChangeCamera(1);
				 
            }
			 
		}
	}
	
	/// <summary>
	/// The static GameModeSettings are set before LoadScene, so they are already in place when the
	/// load begins.
	/// </summary>
	private void GoToGame(AILevel aiLevel)
	{
		GameModeSettings.currentAILevel = aiLevel;
		GameModeSettings.mode = GameMode.LOCAL;
		SceneLoader.GetInstance().LoadScene("Game");
	}
	
	/// <summary>
	/// Both arrows are enabled first, then at most one is hidden. Index 0 hides left and index 4
	/// hides right. Example: selected monkey 2 shows both.
	/// </summary>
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
		
		monkeyInfoPanel.gameObject.SetActiveRecursively(true);
		
		
		
		// GetXPLevel's result is treated as 1-based, hence curLevel - 1 as the array index.
		// Example: thresholds [0, 100, 250] with 175 xp, if GetXPLevel returns 2, give curLevelXP
		// 100, nextLevelXP 250 and ratio 75 / 150 = 0.5.
		int curLevel = Jungle.GetInstance().GetXPLevel(monkey.xp);
		int curLevelXP = GameSettings.instance.definition.xpLevels[curLevel - 1].xpRequired;
		
		int nextLevel;
		float ratio;
		
		if(curLevel < GameSettings.instance.definition.xpLevels.Length)
		{
			nextLevel = curLevel + 1;
			int nextLevelXP = GameSettings.instance.definition.xpLevels[nextLevel - 1].xpRequired;
			ratio = (monkey.xp - curLevelXP) * 1.0f/(nextLevelXP - curLevelXP);
		}
		else
		{
			// At the top level there is no next threshold. -2 and a ratio of 0 are passed on to
			// MonkeyInfoPanel instead.
			nextLevel = -2;
			ratio = 0;
		}
		
		// The unlock-upgrade button shows only while the selected monkey is locked.
		if(monkey.isUnlocked)
		{
			upgradeToUnlockButton.gameObject.SetActiveRecursively(false);
		}
		else
		{
			upgradeToUnlockButton.gameObject.SetActiveRecursively(true);
		}
		
		monkeyInfoPanel.UpdateInfo(monkey.isUnlocked, mt.ToString(), curLevel, nextLevel, ratio);
	}
	
	public void HideMonkeyDetails()
	{
		monkeyInfoPanel.gameObject.SetActiveRecursively(false);
	}
	
	
	/// <summary>
	/// Opening waits for the full slide-in and the detail setup in AnimateIn.
	/// </summary>
	protected override IEnumerator ProcessOpen(Window2Params parameters)
	{
		yield return StartCoroutine(AnimateIn());
	}
	
	protected IEnumerator AnimateIn()
	{
		// A 0.4 second easeOutQuad move in local space to the shown x.
		iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
		
		// Polls once per frame until no iTween remains on mainPanel, meaning the slide has
		// finished.
		while(iTween.Count(mainPanel) > 0)
		{
			yield return null;
		}
		
		// Arrows and monkey details appear only after the panel has arrived. OnOpenComplete
		// follows them.
		CheckValidArrows();
		ShowMonkeyDetails();
		
		OnOpenComplete();
		
		PlayerProfile.GetInstance().CheckQueuedSync();
	}
	
	protected override IEnumerator ProcessClose()
	{
		yield return StartCoroutine(AnimateOut());
	}
	
	protected IEnumerator AnimateOut()
	{
		// Arrows and details are hidden before the slide starts, and OnCloseComplete runs only
		// after the tween has ended.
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
