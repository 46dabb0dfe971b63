/*
 * Exercises the window manager and store menus by running scene objects through a simulated host
 * whose clock advances 0.1 seconds per step. Each test builds windows, parents them under a
 * WindowManager2 with the first one as start window, then steps the host and checks enabled flags,
 * input state, panel positions and logged platform calls. Console output goes into a StringWriter
 * so URL and offer calls can be asserted as text. The last two tests drive scroll and slider input
 * directly with TouchInput against an orthographic camera.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class WindowTests
{
	/// <summary>
	/// Collects everything written to the console during one test; each test instance gets its own
	/// writer.
	/// </summary>
	private StringWriter log = new StringWriter();

	public WindowTests()
	{
		// Clears shared host state before the console is redirected, so tests do not see each
		// other's objects or key state.
		Host.Reset();
		Console.SetOut(log);
	}

	/// <summary>
	/// Records open parameters and mirrors Enable/Disable into input, letting tests tell an enabled
	/// window from one that accepts input.
	/// </summary>
	public class TestWindow : Window2
	{
		public Window2Params got;
		public bool input;

		protected override void Enable() { input = true; }
		protected override void Disable() { input = false; }

		/// <summary>
		/// Yields one frame before OnOpenComplete, so the window stays busy for exactly one step
		/// after opening.
		/// </summary>
		protected override IEnumerator ProcessOpen(Window2Params p)
		{
			got = p;
			yield return null;
			OnOpenComplete();
		}
	}

	/// <summary>
	/// Needs at least one window because windows[0] becomes the start window; every window is
	/// parented under the manager.
	/// </summary>
	private static WindowManager2 Manager(params Component[] windows)
	{
		WindowManager2 wm = new GameObject("WindowManager").AddComponent<WindowManager2>();
		foreach (Component w in windows)
			w.transform.parent = wm.transform;
		wm.startWindow = windows[0].name;
		return wm;
	}

	private static Window2 Plain(string name)
	{
		return new GameObject(name).AddComponent<Window2>();
	}

	private static void Steps(int n)
	{
		for (int i = 0; i < n; i++)
			Host.Step(0.1f);
	}

	private static void Tap(InputElement e)
	{
		e.SendAction(InputElement.InputAction.CLICK, null);
	}

	private static float X(GameObject go)
	{
		return go.transform.localPosition.x;
	}

	[Fact]
	public void WindowFlowOpensClosesRemembersAndIgnoresCallsWhileBusy()
	{
		TestWindow a = new GameObject("A").AddComponent<TestWindow>();
		TestWindow b = new GameObject("B").AddComponent<TestWindow>();
		WindowManager2 wm = Manager(a, b);
		// The override is cleared once used, and B opens instead of the configured start window A.
		GameModeSettings.overrideStartWindow = "B";
		Steps(3);
		Assert.Null(GameModeSettings.overrideStartWindow);
		Assert.True(b.enabled && b.input && !a.enabled);

		Window2Params p = new Window2Params();
		wm.OpenWindow("A", p);
		// A is enabled at once but gets no input until its one-frame open finishes.
		Assert.True(!b.enabled && !b.input && a.enabled && !a.input && a.isBusy);
		Assert.Same(p, a.got);
		// A is still busy here, so this call is ignored and B stays closed after the next step.
		wm.OpenWindow("B");
		Steps(1);
		Assert.True(a.input && !b.enabled);

		wm.OpenPrevious();
		Steps(1);
		Assert.True(b.input && !a.enabled);
		Assert.Same(b, wm.currentWindow);

		// An overlay opens on top and leaves B enabled with input, so both windows take input
		// together.
		wm.OpenWindowOverlay("A", p);
		Steps(1);
		Assert.True(a.input && b.input);
		a.CloseSelf();
		// Closing the overlay leaves B as the current window without reopening it.
		Assert.True(!a.enabled && !a.input && b.enabled);
		Assert.Same(b, wm.currentWindow);
	}

	[Fact]
	public void EnergyStoreOpenedAtStartInLiteWithoutPaymentsShowsMacNoticeAndGoesBackOnceOnHeldEscape()
	{
		GameSettingsDefinition settings = GameSettings.instance.definition;
		settings.tapJoyEnabled = false;
		settings.macFullyLoadedGemsLabel = "Get the full game";
		settings.macFullyLoadedLink = "http://example.invalid/full";
		Jungle.GetInstance().isFullyLoaded = false;
		GetEnergyMenu menu = Host.Layout<GetEnergyMenu>("GetEnergyMenu", 2);
		menu.mainPanel.transform.localPosition = new Vector3(10f, 2f, 0f);
		Window2 main = Plain("Main");
		new GameObject("Alerts").AddComponent<WindowManager2>();
		WindowManager2 wm = Manager(main, menu);
		GameModeSettings.overrideStartWindow = "GetEnergyMenu";
		Steps(1);
		// After one step the panel has jumped to x 47, and the next steps slide it back to its
		// laid-out x of 10.
		Assert.Equal(47f, X(menu.mainPanel));

		Steps(1);
		Assert.False(menu.freeButton.gameObject.active || menu.errorLabel.gameObject.active);
		// In the lite build without payments, the free and error controls are hidden and the
		// full-game notice is shown; the label text is upper-cased from the setting.
		Assert.True(menu.macErrorLabel.active && menu.macDownloadNow.active);
		Assert.Equal("GET THE FULL GAME", menu.macInfo2.text);
		Assert.False(menu.buyButtons[1].gameObject.active || menu.amountLabels[0].active || menu.priceLabels[1].active || menu.sepA2.active);
		Steps(6);
		Assert.Equal(10f, X(menu.mainPanel), 3);

		Tap(menu.macDownloadNowButton);
		Assert.Contains("OpenURL: " + settings.macFullyLoadedLink, log.ToString());

		// The key stays held for eight steps, yet the menu must go back to Main only once.
		Host.HoldKey(KeyCode.Escape, true);
		Steps(8);
		Assert.True(main.enabled && !menu.enabled);
		Assert.Same(main, wm.currentWindow);
		Assert.Equal(47f, X(menu.mainPanel), 3);
	}

	[Fact]
	public void GemsStoreFullWithoutPaymentsShowsErrorLabelAndOffersGems()
	{
		GameSettings.instance.definition.tapJoyEnabled = true;
		Jungle.GetInstance().isFullyLoaded = true;
		GetGemsMenu menu = Host.Layout<GetGemsMenu>("GetGemsMenu", 1);
		WindowManager2 wm = Manager(Plain("Main"), menu);
		Steps(2);
		wm.GoToGemsMenu();
		Steps(6);
		Assert.True(menu.errorLabel.gameObject.active);
		Assert.False(menu.macErrorLabel.active || menu.sep1.active || menu.buyButtons[0].gameObject.active);

		Tap(menu.freeButton);
		// The free button should ask for offers using the gems currency id.
		Assert.Contains("ShowOffersWithCurrencyID " + PlayerProfile.GetInstance().gems.tapjoyID, log.ToString());
	}

	[Fact]
	public void BuyButtonAsksPurchaseManagerForItsProduct()
	{
		StoreKitManager.paymentsAllowed = true;
		// Init gets no product ids, and the test expects the buy for gems.small to end in the
		// failure event.
		PurchaseManager.Init(new string[0]);
		GetGemsMenu menu = Host.Layout<GetGemsMenu>("GetGemsMenu", 1);
		menu.buyButtons[0].productId = "gems.small";
		WindowManager2 wm = Manager(Plain("Main"), menu);
		string failed = null;
		Action<Purchase> onFailed = p => failed = p.id;
		PurchaseManager.OnProductPurchaseFailed += onFailed;
		Steps(2);
		wm.GoToGemsMenu();
		Steps(6);
		Assert.False(menu.errorLabel.gameObject.active);

		Tap(menu.buyButtons[0].inputElement);
		Steps(1);
		// Unsubscribing before the assert means the handler is removed even when the assert fails.
		PurchaseManager.OnProductPurchaseFailed -= onFailed;
		Assert.Equal("gems.small", failed);
	}

	[Fact]
	public void StoresSlideInAndBackReturnsOnEveryVisit()
	{
		Window2[] stores = { Host.Layout<GetEnergyMenu>("GetEnergyMenu", 0), Host.Layout<GetGemsMenu>("GetGemsMenu", 0), Host.Layout<GetGemsSoonMenu>("GetGemsSoonMenu", 0) };
		foreach (Window2 store in stores)
			store.transform.Find("mainPanel").localPosition = new Vector3(10f, 2f, 0f);
		Window2 main = Plain("Main");
		WindowManager2 wm = Manager(main, stores[0], stores[1], stores[2]);
		Steps(2);
		// Each store is visited twice, so the back button must work again after a close.
		foreach (Window2 store in stores)
			for (int visit = 0; visit < 2; visit++)
			{
				wm.OpenWindow(store.name);
				Steps(6);
				Assert.Equal(10f, store.transform.Find("mainPanel").localPosition.x, 3);

				Tap(store.transform.Find("backButton").GetComponent<InputElement>());
				Steps(6);
				Assert.True(main.enabled && !store.enabled);
				Assert.Equal(47f, store.transform.Find("mainPanel").localPosition.x, 3);
			}
	}

	[Fact]
	public void ScrollDragMovesAnchoredThenReleaseGlidesWithDampedMomentum()
	{
		ScrollTouchArea area = new GameObject("Scroll").AddComponent<ScrollTouchArea>();
		InputCamera cam = new GameObject("Camera").AddComponent<InputCamera>();
		cam.camera.orthographicSize = 7.68f;
		area.inputElement.SendAction(InputElement.InputAction.MOVE, new TouchInput(Vector2.zero, new Vector2(20f, 10f), cam));
		Host.Step(0.1f);
		Assert.True(area.scrollArea.isAnchored);
		// A drag of (20, 10) pixels with orthographic size 7.68 moves the area by (-0.2, -0.1) and
		// anchors it.
		Assert.Equal(-0.2f, area.transform.localPosition.x, 4);
		Assert.Equal(-0.1f, area.transform.localPosition.y, 4);

		area.inputElement.SendAction(InputElement.InputAction.UP, new TouchInput(Vector2.zero, new Vector2(0f, 10f), cam));
		Steps(2);
		// After release with a 10 pixel y delta, the area glides 0.02 and then 0.018, each step
		// 0.9 of the step before.
		Assert.Equal(-0.1f - 0.02f - 0.018f, area.transform.localPosition.y, 4);

		area.inputElement.SendAction(InputElement.InputAction.MOVE, new TouchInput(Vector2.zero, Vector2.zero, cam));
		area.inputElement.SendAction(InputElement.InputAction.CANCELLED, new TouchInput(Vector2.zero, new Vector2(0f, -10f), cam));
		Host.Step(0.1f);
		Assert.False(area.scrollArea.isAnchored);
		// A cancel with a -10 pixel delta releases the anchor and moves the area back up by one
		// 0.02 step.
		Assert.Equal(-0.1f - 0.02f - 0.018f + 0.02f, area.transform.localPosition.y, 4);
	}

	[Fact]
	public void SliderDragsHandleWithinItsLengthAndReportsTheFraction()
	{
		SilderInputElement slider = Host.Layout<SilderInputElement>("Slider", 0);
		slider.length = 4f;
		slider.transform.position = new Vector3(1f, 0f, 0f);
		float last = -1f;
		slider.onUpdate += f => last = f;
		InputCamera cam = new GameObject("Camera").AddComponent<InputCamera>();
		cam.camera.orthographicSize = 7.68f;
		Host.Step(0.1f);
		// The handle spans x -1 to 3: length 4 centred on x 1, starting at fraction 0.5.
		Assert.Equal(0.5f, last, 3);

		slider.handle.SendAction(InputElement.InputAction.DOWN, new TouchInput(new Vector2(612f, 384f), Vector2.zero, cam));
		slider.handle.SendAction(InputElement.InputAction.MOVE, new TouchInput(new Vector2(612f, 384f), Vector2.zero, cam));
		// Handle at x 2 gives (2 - (-1)) / 4 = 0.75 as the bar scale.
		Assert.Equal(2f, slider.handle.transform.position.x, 3);
		Assert.Equal(0.75f, slider.bar.transform.localScale.x, 3);
		slider.handle.SendAction(InputElement.InputAction.MOVE, new TouchInput(new Vector2(1024f, 384f), Vector2.zero, cam));
		// A touch past the right end stops the handle at x 3, fraction 1.
		Assert.Equal(3f, slider.handle.transform.position.x, 3);
		Assert.Equal(1f, slider.bar.transform.localScale.x, 3);
		slider.handle.SendAction(InputElement.InputAction.MOVE, new TouchInput(new Vector2(0f, 384f), Vector2.zero, cam));
		Assert.Equal(0f, last, 3);

		slider.SetPosition(0.25f);
		// SetPosition(0.25) puts the handle at -1 + 0.25 × 4 = 0.
		Assert.Equal(0f, slider.handle.transform.position.x, 3);
		Assert.Equal(0.25f, slider.bar.transform.localScale.x, 3);
	}
}
