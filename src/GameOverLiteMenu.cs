/*
 * Shows the lighter end-of-match result screen. ProcessOpen casts the incoming parameters to
 * GameOverMenuParams and stores them in param. It then shows the medal and message for the
 * finishing position and sends a tracking event. Enable wires the three buttons and fires alerts
 * that depend on param.pos, so it relies on ProcessOpen having already stored param for this
 * window. Button clicks go through OnInputAction and become scene loads.
 */
using System.Collections;
using UnityEngine;

public class GameOverLiteMenu : Window2
{

    public GameObject mainPanel;

    public InputElement playAgainButton;

    public InputElement mainMenuButton;
    public InputElement upgradeButton;

    public tk2dSprite[] medals;

    public tk2dTextMesh infoLabel1;

    private GameOverMenuParams param;

    protected override void Enable()
    {
        playAgainButton.inputAction += OnInputAction;

        mainMenuButton.inputAction += OnInputAction;

        upgradeButton.inputAction += OnInputAction;

        // In server mode the SmartFox connection is dropped as soon as the screen is enabled.
        if (GameModeSettings.mode == GameMode.SERVER)
        {
            BMSmartFoxManager.GetInstance().Disconnect();
        }

        AlertGroupDefinition alertGroupDefinition = new AlertGroupDefinition();
        if (GameSettings.instance.definition.GetAlert(ref alertGroupDefinition, "GameOverLite"))
        {
            Alerts.TryTriggerAlert(alertGroupDefinition);
        }

        // The extra win alert fires only for first place, which is position 1.
        if (param.pos == 1)
        {
            AlertGroupDefinition alertGroupDefinition2 = new AlertGroupDefinition();
            if (GameSettings.instance.definition.GetAlert(ref alertGroupDefinition2, "GameOverLiteWin"))
            {
                Alerts.TryTriggerAlert(alertGroupDefinition2);
            }
        }
    }

    protected override void Disable()
    {
        playAgainButton.inputAction -= OnInputAction;

        mainMenuButton.inputAction -= OnInputAction;

        upgradeButton.inputAction -= OnInputAction;
    }

    private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.CLICK)
        {
            if (target == playAgainButton)
            {
                // With zero energy this click does nothing; no alert or store redirect is shown.
                if (PlayerProfile.GetInstance().energy.GetAmount() > 0)
                {
                    SceneLoader.GetInstance().LoadScene("Game");
                }
            }
            else if (target == mainMenuButton)
            {
                SceneLoader.GetInstance().LoadScene("Cave");
            }
            else if (target == upgradeButton)
            {

            }
        }
    }

    private void GoToMainMenu()
    {
        SceneLoader.GetInstance().LoadScene("Cave");
    }

    protected override IEnumerator ProcessOpen(Window2Params parameters)
    {
        Debug.Log("GameOverSingleMenu.ProcessOpen");
        Debug.Log("---parameters:" + parameters);

        param = (GameOverMenuParams)parameters;


        Debug.Log("---param:" + param);
        Debug.Log("---param.pos:" + param.pos);

        // Positions are 1-based and medals is 0-based, so pos 1 lights medals[0] and pos 4 lights
        // medals[3]. A pos of 0, or one past the array length, throws here.
        medals[param.pos - 1].gameObject.SetActiveRecursively(true);

        // A position outside 1 to 4 leaves the label text as it was, but Commit still runs.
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

        OnOpenComplete();

        RawplotItem trackingItem = new RawplotItem();
        if (GameSettings.instance.definition.GetRawplotItem(ref trackingItem, "GameOverLite"))
        {
            // Game mode and finishing position are both sent as strings.
            trackingItem.stringParamOne = param.gameMode.ToString();
            trackingItem.intParamOne = param.pos.ToString();
            Rawplot.Track(trackingItem);
        }

        Vector3 temp = mainPanel.transform.localPosition;
        // Only the depth is reset; x and y keep their placed values.
        temp.z = 0;
        mainPanel.transform.localPosition = temp;
        yield break;
    }
}
