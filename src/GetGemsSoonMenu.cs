/*
 * Shows a panel whose only control is a back button. Start parks the panel 37 units right of its
 * placed x, ProcessOpen slides it in and ProcessClose slides it out with iTween. Each reports
 * completion once no tweens remain on the panel, and Back or Escape returns to the previous
 * window.
 */
using System.Collections;
using UnityEngine;

public class GetGemsSoonMenu : Window2
{
    public InputElement backButton;

    public GameObject mainPanel;

    private float mainPanelInX;

    private float mainPanelOutX;

    protected override void Start()
    {
        mainPanelInX = mainPanel.transform.localPosition.x;
        // Parked 37 local units right of the placed x, the same spot AnimateOut returns to.
        mainPanelOutX = mainPanelInX + 37;
        mainPanel.transform.localPosition = new Vector3(mainPanelOutX, mainPanel.transform.localPosition.y, mainPanel.transform.localPosition.z);
        base.Start();
    }

    protected override void Enable()
    {
        backButton.inputAction += OnInputAction;
    }

    protected override void Disable()
    {
        backButton.inputAction -= OnInputAction;
    }

    private void Update()
    {
        // Fires on every frame Escape is held, like the other slide-in windows.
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
        }
    }

    protected override IEnumerator ProcessOpen(Window2Params parameters)
    {
        yield return this.StartCoroutine(AnimateIn());
    }

    protected IEnumerator AnimateIn()
    {
        backButton.gameObject.SetActiveRecursively(true);
        iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelInX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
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
        // Hidden before the slide out; AnimateIn shows it again on the next open.
        backButton.gameObject.SetActiveRecursively(false);

        iTween.MoveTo(mainPanel, iTween.Hash("x", mainPanelOutX, "islocal", true, "time", 0.4f, "easetype", iTween.EaseType.easeOutQuad));
        while (iTween.Count(mainPanel) > 0)
        {
            yield return null;
        }
        OnCloseComplete();
    }
}
