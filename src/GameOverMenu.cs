/*
 * Builds the full game-over screen. GameOverMenuParams carries placement, rewards, ratings, streak
 * and mode into ProcessOpen, which stores it and shows the medal and message. ProcessOpen then
 * grants rewards through ProcessRewards and picks which energy, share and Gamenet panels to show
 * by mode and login state. After that it reports the open as complete and sends a tracking event.
 * Enable reads the stored param to record achievements, drops the server connection in server mode
 * and fires alerts and Tapjoy actions, while OnInputAction turns clicks into scene loads, a
 * Facebook wall post or a low-energy alert.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Data handed to the game-over windows when they open. pos is the 1-based finishing position that
/// both windows use to pick a medal and message.
/// </summary>
public class GameOverMenuParams : Window2Params
{
    public GameMode gameMode;

    public int pos;

    public int coins;

    public int gems;

    public int energy;

    public int oldRating;

    public int newRating;

    public int streak;

    public int xp;

    public Texture2D monkeyTexture;

    public int pointsMultiplier;
}

public class GameOverMenu : Window2
{

    public GameObject mainPanel;

    public InputElement playAgainButton;

    public InputElement mainMenuButton;
    public InputElement facebookShareButton;

    public GameObject coinsLabel;
    public GameObject gemsLabel;
    public GameObject energyLabel;

    public GameObject energyPanel;
    public tk2dTextMesh energyAmount;

    public tk2dTextMesh prizeCoins;
    public tk2dTextMesh prizeGems;
    public tk2dTextMesh prizeEnergy;
    public tk2dTextMesh prizeXP;

    public tk2dTextMesh infoLabel1;

    public tk2dSprite[] medals;

    /// <summary>
    /// Assigned only in ProcessOpen; Enable and ProcessRewards read it afterwards.
    /// </summary>
    private GameOverMenuParams param;

    public GamenetMultiGameOverReg gamenetMultiLoggedIn;
    public GamenetMultiGameOverUnreg gamenetMultiUnreg;
    public GamenetSingleGameOver gamenetSingle;

    protected override void Enable()
    {
        playAgainButton.inputAction += OnInputAction;

        mainMenuButton.inputAction += OnInputAction;
        facebookShareButton.inputAction += OnInputAction;

        // CHECK ACHIEVEMENTS
        AchievementManager.GetInstance().ProcessRecordedAchievements();
        // Achievements already recorded are processed above, before this match's new ones are
        // recorded from here on.
        if (param.pos == 1)
        {
            AchievementManager.GetInstance().RecordAchievement(AchievementType.FIRST_WIN);
            // UNTOUCHABLE needs a win with no health lost by the local player.
            if (GamePlayer.me.healthLost == 0)
            {
                AchievementManager.GetInstance().RecordAchievement(AchievementType.UNTOUCHABLE);
            }
        }

        // The streak thresholds nest, so every lower tier is recorded too. A streak of 7 records
        // HOT_STREAK_1, 2 and 3, and a streak of 15 or more records all five.
        if (param.streak >= 3)
        {
            AchievementManager.GetInstance().RecordAchievement(AchievementType.HOT_STREAK_1);
            if (param.streak >= 5)
            {
                AchievementManager.GetInstance().RecordAchievement(AchievementType.HOT_STREAK_2);

                if (param.streak >= 7)
                {
                    AchievementManager.GetInstance().RecordAchievement(AchievementType.HOT_STREAK_3);

                    if (param.streak >= 10)
                    {
                        AchievementManager.GetInstance().RecordAchievement(AchievementType.HOT_STREAK_4);

                        if (param.streak >= 15)
                        {
                            AchievementManager.GetInstance().RecordAchievement(AchievementType.HOT_STREAK_5);
                        }
                    }
                }
            }
        }

        if (GameModeSettings.mode == GameMode.SERVER)
        {
            BMSmartFoxManager.GetInstance().Disconnect();
        }


        AlertGroupDefinition alertGroupDefinition = new AlertGroupDefinition();
        if (GameSettings.instance.definition.GetAlert(ref alertGroupDefinition, "GameOver"))
        {
            Alerts.TryTriggerAlert(alertGroupDefinition);
        }

        // The game-over Tapjoy action is reported for every finish; the win action is added only
        // for first place.
        TapjoyManager.GetInstance().RewardAction("TAPJOY_GAME_OVER_ACTION_ID");

        if (param.pos == 1)
        {
            TapjoyManager.GetInstance().RewardAction("TAPJOY_GAME_WIN_ACTION_ID");

            AlertGroupDefinition alertGroupDefinition2 = new AlertGroupDefinition();
            if (GameSettings.instance.definition.GetAlert(ref alertGroupDefinition2, "GameOverWin"))
            {
                Alerts.TryTriggerAlert(alertGroupDefinition2);
            }
        }

        infoLabel1.gameObject.active = true;
    }

    private IEnumerator DoTimedTest()
    {

        // Waits five seconds, then loads the Cave scene.
        yield return new WaitForSeconds(5);


        SceneLoader.GetInstance().LoadScene("Cave");
    }

    protected override void Disable()
    {
        playAgainButton.inputAction -= OnInputAction;

        mainMenuButton.inputAction -= OnInputAction;
        facebookShareButton.inputAction -= OnInputAction;
    }

    private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.CLICK)
        {
            if (target == playAgainButton)
            {
                // Energy is checked only in server mode; any other mode restarts the game without
                // checking it.
                if (GameModeSettings.mode == GameMode.SERVER)
                {
                    if (PlayerProfile.GetInstance().energy.GetAmount() > 0)
                    {
                        SceneLoader.GetInstance().LoadScene("Game");
                    }
                    else
                    {
                        // The alert's yes choice calls GoToEnergyStore.
                        AlertNotEnoughEnergyMenuParams p = new AlertNotEnoughEnergyMenuParams();
                        p.yesFunc = GoToEnergyStore;
                        WindowManager2.GetInstance("Alerts").OpenWindow("AlertNotEnoughEnergyMenu", p);
                    }
                }
                else
                {
                    SceneLoader.GetInstance().LoadScene("Game");
                }

            }
            else if (target == mainMenuButton)
            {
                SceneLoader.GetInstance().LoadScene("Cave");
            }
            else if (target == facebookShareButton)
            {

                FacebookWrapper.ShowWallPostDialog();
            }
        }
    }

    private void GoToEnergyStore()
    {
        // The start-window override is set before the load, so the value is already in place when
        // the Cave scene starts.
        GameModeSettings.overrideStartWindow = "GetEnergyMenu";
        SceneLoader.GetInstance().LoadScene("Cave");
    }

    protected override IEnumerator ProcessOpen(Window2Params parameters)
    {
        Debug.Log("GameOverSingleMenu.ProcessOpen");
        Debug.Log("---parameters:" + parameters);

        param = (GameOverMenuParams)parameters;

        Debug.Log("---param:" + param);
        Debug.Log("---param.pos:" + param.pos);

        medals[param.pos - 1].gameObject.SetActiveRecursively(true);

        switch (param.pos)
        {
            case 1:
                this.infoLabel1.text = "WELL DONE!";
                break;

            case 2:
                this.infoLabel1.text = "NOT BAD!";
                break;

            case 3:
                this.infoLabel1.text = "TRY HARDER!";
                break;

            case 4:
                this.infoLabel1.text = "UNLUCKY...";
                break;

        }
        this.infoLabel1.Commit();

        // Rewards are granted before the energy panel below reads the player's energy, so the
        // amount shown already includes any energy won this match.
        ProcessRewards();


        // Hidden by default; only server mode without infinite energy shows it again.
        energyPanel.SetActiveRecursively(false);

        if (param.gameMode == GameMode.SERVER)
        {
            if (PlayerProfile.GetInstance().IsInfiniteEnergy())
            {
                energyPanel.SetActiveRecursively(false);
            }
            else
            {
                energyPanel.SetActiveRecursively(true);
                energyAmount.text = "" + PlayerProfile.GetInstance().energy.GetAmount();
                energyAmount.Commit();
            }

        }

        // The share button starts hidden. It is shown only in server mode when the player is
        // logged in to Gamenet and to Facebook and the local Gamenet user has a Facebook ID.
        facebookShareButton.gameObject.SetActiveRecursively(false);

        if (param.gameMode == GameMode.SERVER)
        {
            gamenetSingle.gameObject.SetActiveRecursively(false);
            if (GamenetAPI.GamenetClientAPI.instance.isLoggedIn)
            {
                if (FacebookWrapper.IsLoggedIn() && !string.IsNullOrEmpty(GamenetAPI.GamenetClientAPI.instance.userManager.localUser.facebookID))
                {
                    facebookShareButton.gameObject.SetActiveRecursively(true);
                }

                gamenetMultiLoggedIn.gameObject.SetActiveRecursively(true);
                gamenetMultiUnreg.gameObject.SetActiveRecursively(false);

                // The rating panel gets both the old and the new rating for this match.
                gamenetMultiLoggedIn.Populate(param.oldRating, param.newRating);
            }
            else
            {
                gamenetMultiUnreg.gameObject.SetActiveRecursively(true);
                gamenetMultiLoggedIn.gameObject.SetActiveRecursively(false);
            }
        }
        else if (param.gameMode == GameMode.SINGLE)
        {
            gamenetSingle.gameObject.SetActiveRecursively(true);
            gamenetMultiUnreg.gameObject.SetActiveRecursively(false);
            gamenetMultiLoggedIn.gameObject.SetActiveRecursively(false);
        }

        OnOpenComplete();

        RawplotItem trackingItem = new RawplotItem();
        if (GameSettings.instance.definition.GetRawplotItem(ref trackingItem, "GameOver"))
        {
            trackingItem.stringParamOne = param.gameMode.ToString();
            trackingItem.intParamOne = param.pos.ToString();
            Rawplot.Track(trackingItem);
        }

        Vector3 temp = mainPanel.transform.localPosition;
        temp.z = 0;
        mainPanel.transform.localPosition = temp;
        yield break;
    }

    /// <summary>
    /// Shows one currency prize line and adds gems and coins to the profile. Gems take display
    /// priority: with 2 gems and 50 coins the screen shows "+ 2" under gems, yet both amounts are
    /// added. With no gems and negative coins, neither label is changed, though the coins are still
    /// added.
    /// </summary>
    private void ProcessRewards()
    {


        if (param.gems > 0)
        {
            coinsLabel.SetActiveRecursively(false);
            gemsLabel.SetActiveRecursively(true);
            prizeGems.text = "+ " + param.gems;
            prizeGems.Commit();
        }
        else if (param.coins >= 0)
        {
            coinsLabel.SetActiveRecursively(true);
            gemsLabel.SetActiveRecursively(false);
            prizeCoins.text = "+ " + param.coins;
            prizeCoins.Commit();
        }

        // Both additions run whichever label was shown above.
        PlayerProfile.GetInstance().gems.AddAmount(param.gems);
        PlayerProfile.GetInstance().coins.AddAmount(param.coins);


        // Energy is shown and added only when positive. Zero or negative hides its label and
        // leaves the profile energy untouched.
        if (param.energy > 0)
        {
            prizeEnergy.text = "+ " + param.energy;
            prizeEnergy.Commit();
            energyLabel.SetActiveRecursively(true);
            PlayerProfile.GetInstance().energy.AddAmount(param.energy);
        }
        else
        {
            energyLabel.SetActiveRecursively(false);
        }
    }
}
