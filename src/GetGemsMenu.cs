/*
 * Runs a sliding gem purchase window built like the energy one. Start stores the panel's on-screen
 * x, moves it 37 units right to an off-screen x and hides the error and download promo.
 * ProcessOpen and ProcessClose tween between those two x values and signal completion once iTween
 * has no tweens left on the panel. If purchasing is unavailable, AnimateIn hides the buy buttons,
 * amounts, prices and separators and shows either the download promo or the error label. Clicks go
 * back, open Tapjoy offers for the gems currency, or open the configured download link.
 */
using System.Collections;
using UnityEngine;

public class GetGemsMenu : Window2
{
    public BuyGemsButton[] buyButtons;
    public GameObject[] amountLabels;
    public GameObject[] priceLabels;
    public InputElement backButton;
    public InputElement freeButton;

    public GameObject mainPanel;

    private float mainPanelInX;

    /// <summary>
    /// Set in Start to mainPanelInX plus 37 local units; a panel placed at x 0 parks at 37.
    /// </summary>
    private float mainPanelOutX;


    public tk2dTextMesh errorLabel;

    public GameObject sep1;
    public GameObject sep2;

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
        // The panel starts parked off to the right, so the first open slides it in.
        mainPanel.transform.localPosition = new Vector3(mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);
        this.errorLabel.gameObject.SetActiveRecursively(false);

        macErrorLabel.gameObject.SetActiveRecursively(false);
        macSep1.gameObject.SetActiveRecursively(false);
        macSep2.gameObject.SetActiveRecursively(false);
        macFullyLoaded.gameObject.SetActiveRecursively(false);
        macInfo1.gameObject.SetActiveRecursively(false);
        macInfo2.gameObject.SetActiveRecursively(false);
        macDownloadNow.gameObject.SetActiveRecursively(false);
        base.Start();
    }

    protected override void Enable()
    {
        foreach (BuyGemsButton button in buyButtons)
        {
            // Disable removes each of these same subscriptions.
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
        // A held key keeps GetKey true, so GoBack fires on every frame Escape is down.
        if (Input.GetKey(KeyCode.Escape))
        {
            GoBack();
        }
    }

    private void GoBack()
    {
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
                // Uses the same Tapjoy offer wall as the energy window, but keyed to the gems
                // currency ID.
                TapjoyManager.GetInstance().ShowOffersWithCurrencyID(PlayerProfile.GetInstance().gems.tapjoyID, false);
            }
            else if (target == macDownloadNowButton || target == macFullyLoadedButton)
            {
                // Both promo buttons open the same configured link.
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
        if (!GameSettings.instance.definition.tapJoyEnabled)
        {
            this.freeButton.gameObject.SetActiveRecursively(false);
        }


        // Checked on every open. A fully loaded game that still cannot purchase sees only the
        // error label; otherwise the download promo is shown with the settings label upper-cased.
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
                this.macInfo2.text = GameSettings.instance.definition.macFullyLoadedGemsLabel.ToUpper();
                this.macInfo2.Commit();
            }
            else
            {
                this.errorLabel.gameObject.SetActiveRecursively(true);
            }

            // In this window the separators are hidden before the buy rows.
            sep1.SetActiveRecursively(false);
            sep2.SetActiveRecursively(false);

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
        }

        iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
        // Waits frame by frame until no tweens remain on the panel, then reports the open as
        // complete.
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
        // Hidden before the slide so back can't fire again mid-close; AnimateIn shows it again.
        backButton.gameObject.SetActiveRecursively(false);

        // Uses the same 0.4-second ease as the slide in, heading to the parked x from Start.
        iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelOutX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
        while (iTween.Count(mainPanel) > 0)
        {
            yield return null;
        }
        OnCloseComplete();
    }
}
