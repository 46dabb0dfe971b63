/*
 * Runs a sliding energy purchase window. Start records the panel's on-screen x, parks it 37 units
 * to the right and hides the error and download-promo elements. ProcessOpen slides the panel in
 * and ProcessClose slides it out, each waiting on iTween before reporting completion. When
 * purchasing is unavailable, AnimateIn swaps the buy buttons and price rows for either a plain
 * error or a download promo, depending on whether the game is fully loaded. Clicks go through
 * OnInputAction to go back, open Tapjoy offers for the energy currency, or open the configured
 * download link.
 */
using System.Collections;
using UnityEngine;

public class GetEnergyMenu : Window2
{
    public BuyGemsButton[] buyButtons;
    public GameObject[] amountLabels;
    public GameObject[] priceLabels;
    public InputElement backButton;
    public InputElement freeButton;

    public GameObject mainPanel;

    /// <summary>
    /// On-screen x, captured in Start from the panel's placed position.
    /// </summary>
    private float mainPanelInX;

    /// <summary>
    /// Off-screen x, 37 local units right of mainPanelInX; a panel placed at x 10 parks at 47.
    /// </summary>
    private float mainPanelOutX;


    public tk2dTextMesh errorLabel;

    public GameObject sepA1;
    public GameObject sepA2;

    public GameObject macErrorLabel;

    public GameObject macSep1;
    public GameObject macSep2;

    public GameObject macFullyLoaded;

    public tk2dTextMesh macInfo1;

    public tk2dTextMesh macInfo2;

    public GameObject macDownloadNow;

    public InputElement macFullyLoadedButton;

    public InputElement macDownloadNowButton;

    protected override void Start()
    {
        mainPanelInX = mainPanel.transform.localPosition.x;
        mainPanelOutX = mainPanelInX + 37;
        // Only x changes; y and z are kept.
        mainPanel.transform.localPosition = new Vector3(mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);
        this.errorLabel.gameObject.SetActiveRecursively(false);

        macErrorLabel.gameObject.SetActiveRecursively(false);
        macSep1.gameObject.SetActiveRecursively(false);
        macSep2.gameObject.SetActiveRecursively(false);
        macFullyLoaded.gameObject.SetActiveRecursively(false);
        macInfo1.gameObject.SetActiveRecursively(false);
        macInfo2.gameObject.SetActiveRecursively(false);
        macDownloadNow.gameObject.SetActiveRecursively(false);
        // base.Start runs last, after the panel is parked and the extra elements are hidden.
        base.Start();
    }

    protected override void Enable()
    {
        // Each buy button's input element feeds the same handler, and Disable removes the same
        // set.
        foreach (BuyGemsButton button in buyButtons)
        {
            button.inputElement.inputAction += OnInputAction;
        }
        backButton.inputAction += OnInputAction;
        freeButton.inputAction += OnInputAction;

        macFullyLoadedButton.inputAction += OnInputAction;
        macDownloadNowButton.inputAction += OnInputAction;
    }

    protected override void Disable()
    {
        foreach (BuyGemsButton button in buyButtons)
        {
            button.inputElement.inputAction -= OnInputAction;
        }
        backButton.inputAction -= OnInputAction;
        freeButton.inputAction -= OnInputAction;

        macFullyLoadedButton.inputAction -= OnInputAction;
        macDownloadNowButton.inputAction -= OnInputAction;
    }

    private void Update()
    {
        // GetKey stays true on every frame the key is held, so GoBack runs once per such frame.
        if (Input.GetKey(KeyCode.Escape))
        {
            GoBack();
        }
    }

    private void GoBack()
    {
        // Returns through the default window manager instance to the previously opened window.
        WindowManager2.GetInstance().OpenPrevious();
    }

    private void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.CLICK)
        {
            if (target == backButton)
            {
                GoBack();
            }
            else if (target == freeButton)
            {
                // Free energy comes from Tapjoy offers keyed to the energy currency ID.
                TapjoyManager.GetInstance().ShowOffersWithCurrencyID(PlayerProfile.GetInstance().energy.tapjoyID, false);
            }
            else if (target == macDownloadNowButton || target == macFullyLoadedButton)
            {
                Application.OpenURL(GameSettings.instance.definition.macFullyLoadedLink);
            }

        }
    }

    protected override IEnumerator ProcessOpen(Window2Params parameters)
    {
        yield return this.StartCoroutine(AnimateIn());
    }

    protected IEnumerator AnimateIn()
    {
        backButton.gameObject.SetActiveRecursively(true);
        Debug.Log("---GameSettings.instance.definition.tapJoyEnabled:" + GameSettings.instance.definition.tapJoyEnabled);
        // With Tapjoy disabled the free button is hidden, and nothing in this window shows it
        // again.
        if (!GameSettings.instance.definition.tapJoyEnabled)
        {
            this.freeButton.gameObject.SetActiveRecursively(false);
        }

        // When purchases are unavailable, a game that is not fully loaded gets the download promo
        // and a fully loaded one gets the plain error label. In both cases all buy buttons,
        // amounts, prices and separators are hidden.
        if (!PurchaseManager.CanPurchase())
        {
            if (!Jungle.GetInstance().isFullyLoaded)
            {
                macErrorLabel.gameObject.SetActiveRecursively(true);
                macSep1.gameObject.SetActiveRecursively(true);
                macSep2.gameObject.SetActiveRecursively(true);
                macFullyLoaded.gameObject.SetActiveRecursively(true);
                macInfo1.gameObject.SetActiveRecursively(true);
                macInfo2.gameObject.SetActiveRecursively(true);
                macDownloadNow.gameObject.SetActiveRecursively(true);
                // The text takes the gems label, upper-cased.
                this.macInfo2.text = GameSettings.instance.definition.macFullyLoadedGemsLabel.ToUpper();
                this.macInfo2.Commit();
            }
            else
            {         
                this.errorLabel.gameObject.SetActiveRecursively(true);
            }
            foreach (BuyGemsButton but in this.buyButtons)
            {
                but.gameObject.SetActiveRecursively(false);
            }

            foreach (GameObject go in this.amountLabels)
            {
                go.SetActiveRecursively(false);
            }

            foreach (GameObject go in this.priceLabels)
            {
                go.SetActiveRecursively(false);
            }

            sepA1.active = false;
            sepA2.active = false;
        }

        iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
        // Polls each frame until no tweens remain on the panel, then reports the open as complete.
        while (iTween.Count(mainPanel) > 0)
        {
            yield return null;
        }
        OnOpenComplete();
    }


    protected override IEnumerator ProcessClose()
    {
        yield return this.StartCoroutine(AnimateOut());
    }

    protected IEnumerator AnimateOut()
    {
        // The back button is hidden first so it can't be pressed again during the slide-out. AnimateIn
        // shows it again on the next open.
        backButton.gameObject.SetActiveRecursively(false);

        // Slides back to the parked x set in Start, so the next open begins from the same spot.
        iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelOutX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
        while (iTween.Count(mainPanel) > 0)
        {
            yield return null;
        }
        OnCloseComplete();
    }
}
