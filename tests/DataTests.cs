/*
 * Uses xUnit to check that saved profiles, settings lookups, rawplot tracking, notifications, the
 * daily bonus and achievements keep their rules. These cover what is stored and read back, what
 * fires once, and what falls back when an item is locked, missing or disabled. xUnit builds a new
 * DataTests for each fact, so MenuScene.Reset runs before every one. The facts advance frames with
 * Host.Step and read side effects from MenuScene.log.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DataTests
{
	public DataTests() { MenuScene.Reset(); }

	string Log() { return MenuScene.log.ToString(); }

	[Fact]
	public void MonkeyProfileSavesEachChangeAndReadsItBack()
	{
		MonkeyProfile p = new MonkeyProfile(2, 2, 20);
		int updates = 0;
		p.onUpdated += () => updates++;
		Assert.Equal(20, p.xp);
		p.Populate(false, 10, "hat1", 0);
		p.outfit.Clear(true);
		p.outfit.LoadData("hat3,belt2");
		p.Unlock();
		Assert.Equal(60, p.GainXP(50));
		p.UpdateCelebration(2);
		Assert.Equal(4, updates);

		// A fresh MonkeyProfile with the same arguments must see the first one's changes, so this
		// half checks what was stored, not the object in memory.
		MonkeyProfile q = new MonkeyProfile(2, 2, 20);
		Assert.True(q.isUnlocked);
		Assert.Equal(60, q.xp);
		Assert.Equal(new[] { "2", "hat3,belt2", "CelebrateFlip" }, q.GetCharData());
		// Setting 99 is expected to blank the third field rather than keep CelebrateFlip.
		q.UpdateCelebration(99);
		Assert.Equal("", q.GetCharData()[2]);

		// Reset must undo everything: locked again, flagged for refresh, back to the constructor's
		// 20 XP and an empty outfit.
		q.Reset();
		Assert.False(q.isUnlocked);
		Assert.True(q.isNeedingRefresh);
		Assert.Equal(20, q.xp);
		Assert.Equal("", q.outfit.GetData());
	}

	[Fact]
	public void CharacterZeroIsAlwaysUnlocked()
	{
		MonkeyProfile p = new MonkeyProfile(0, 0, 20);
		// Forcing isUnlocked false and then making another change still leaves character 0
		// unlocked when read back, and after Reset too.
		p.isUnlocked = false;
		p.GainXP(1);
		MonkeyProfile q = new MonkeyProfile(0, 0, 20);
		Assert.True(q.isUnlocked);
		q.Populate(false, 5, "x", 1);
		q.Reset();
		Assert.True(q.isUnlocked);
	}

	[Fact]
	public void CurrentAvailableMonkeyFallsBackToZeroWhileLocked()
	{
		// Selecting a locked character changes GetCurrentMonkey at once. GetCurrentAvailableMonkey
		// stays on 0 until that character is unlocked.
		BMGameSettings.GetInstance().UpdateCurrentSelectedMonkey(3);
		Assert.Equal(3, BMGameSettings.GetInstance().GetCurrentMonkey().id);
		Assert.Equal(0, BMGameSettings.GetInstance().GetCurrentAvailableMonkey().id);
		BMGameSettings.GetInstance().GetMonkey(3).Unlock();
		Assert.Equal(3, BMGameSettings.GetInstance().GetCurrentAvailableMonkey().id);
	}

	[Fact]
	public void SettingsGiveLevelsAlertsAndTrackingCopies()
	{
		GameSettingsDefinition settings = GameSettings.instance.definition;
		// Level 1 is expected at zero XP and level 2 exactly at xpLevels[1].xpRequired. The level
		// never passes xpLevels.Length, however much XP there is.
		Assert.Equal(1, Jungle.GetInstance().GetXPLevel(0));
		Assert.Equal(2, Jungle.GetInstance().GetXPLevel(settings.xpLevels[1].xpRequired));
		Assert.Equal(settings.xpLevels.Length, Jungle.GetInstance().GetXPLevel(1000000));

		AlertGroupDefinition alert = new AlertGroupDefinition();
		Assert.True(settings.GetAlert(ref alert, "GameOverLiteWin"));
		Assert.NotEqual("", alert.text);
		Assert.False(settings.GetAlert(ref alert, "MainMenu"));

		RawplotItem item = new RawplotItem();
		Assert.True(settings.GetRawplotItem(ref item, "GameOver"));
		Assert.True(item.IsValid());
		// Editing the item handed out must not reach the stored definition, so a second lookup
		// still reads an empty stringParamOne.
		item.stringParamOne = "changed";
		RawplotItem again = new RawplotItem();
		settings.GetRawplotItem(ref again, "GameOver");
		Assert.Equal("", again.stringParamOne);
		RawplotItem unknown = new RawplotItem();
		Assert.False(settings.GetRawplotItem(ref unknown, "NoSuchItem"));
		GameSettingsDefinition disabled = new GameSettingsDefinition();
		disabled.PopulateFromJSON(new JSONWrapper("{\"rawplotItems\":[{\"name\":\"Off\",\"campaignID\":1,\"interactionID\":2,\"enabled\":false}]}"));
		// A disabled item is refused like an unknown one, and the item passed in holds campaignID
		// -1 after these failed lookups.
		Assert.False(disabled.GetRawplotItem(ref unknown, "Off"));
		Assert.Equal(-1, unknown.campaignID);
	}

	[Fact]
	public void RawplotDefinitionFillsOnlyPresentKeys()
	{
		RawplotItemDefinition d = new RawplotItemDefinition();
		// Only present keys are copied: px1 fills stringParamOne and px9 fills intParamFour.
		// Absent keys keep their defaults, and enabled false makes IsValid fail.
		d.PopulateFromJSON(new JSONWrapper("{\"name\":\"Shop\",\"campaignID\":4,\"interactionID\":7,\"px1\":\"a\",\"px9\":\"9\",\"enabled\":false}"));
		Assert.Equal("Shop", d.name);
		Assert.Equal("a", d.stringParamOne);
		Assert.Equal("", d.stringParamTwo);
		Assert.Equal("0", d.intParamOne);
		Assert.Equal("9", d.intParamFour);
		Assert.Equal("", d.url);
		Assert.False(d.IsValid());
	}

	[Fact]
	public void ImpressionTracksOnceAndRemovesItself()
	{
		RawplotImpression known = new GameObject("Known").AddComponent<RawplotImpression>();
		known.definitionName = "GameOver";
		RawplotImpression unknown = new GameObject("Unknown").AddComponent<RawplotImpression>();
		unknown.definitionName = "NoSuchItem";
		// Two frames let both impressions start. Exactly one Track line may appear, and the known
		// impression removes itself, so it compares equal to null. The one without a definition
		// stays.
		Host.Step(0.1f);
		Host.Step(0.1f);
		Assert.Single(Log().Split('\n'), l => l.StartsWith("Rawplot.Track"));
		Assert.Contains("campaign 1 interaction 2", Log());
		Assert.True(known == null);
		Assert.False(unknown == null);
	}

	[Fact]
	public void LocalNotificationsFireOnceWhenDueUnlessLate()
	{
		LocalNotifications.Init();
		// Renaming the first object shows that a second Init makes no new object.
		GameObject.Find("LocalNotifications").name = "First";
		LocalNotifications.Init();
		Assert.Null(GameObject.Find("LocalNotifications"));

		List<string> fired = new List<string>();
		Action<string, string, JSONWrapper> onFire = (id, message, payload) => fired.Add(id + ":" + message);
		LocalNotifications.OnNotification += onFire;
		// Only the first due notification should fire. The repeated id, the one two minutes late,
		// the removed one and the one an hour ahead must give nothing.
		LocalNotifications.AddNotification("due", "hello", DateTime.Now);
		LocalNotifications.AddNotification("due", "again", DateTime.Now);
		LocalNotifications.AddNotification("late", "old", DateTime.Now.AddMinutes(-2));
		LocalNotifications.AddNotification("dropped", "gone", DateTime.Now);
		LocalNotifications.AddNotification("later", "soon", DateTime.Now.AddHours(1));
		LocalNotifications.Remove("dropped");
		Host.Step(0.1f);
		Host.Step(0.1f);
		LocalNotifications.OnNotification -= onFire;
		LocalNotifications.Remove("later");
		Assert.Equal(new[] { "due:hello" }, fired);
	}

	[Fact]
	public void NotificationsInitOnceAndReadStoredToken()
	{
		Notifications.Init();
		GameObject.Find("Notifications").name = "First";
		Notifications.Init();
		Assert.Null(GameObject.Find("Notifications"));
		// With no stored deviceToken the token reads as empty, and GetToken reads PlayerPrefs
		// again on every call.
		Assert.Equal("", Notifications.GetToken());
		PlayerPrefs.SetString("deviceToken", "abc");
		Assert.Equal("abc", Notifications.GetToken());
	}

	[Fact]
	public void EnergyAboveTheLimitIsInfinite()
	{
		PlayerProfile profile = PlayerProfile.GetInstance();
		string seen = "";
		profile.energy.onUpdateAmount += (oldAmount, newAmount, isInstant) => seen = oldAmount + ">" + newAmount;
		// Energy starts at 0 here, so 99999 is the last finite amount. One more makes 100000, past
		// the limit, and onUpdateAmount reports both values.
		profile.energy.AddAmount(99999);
		Assert.False(profile.IsInfiniteEnergy());
		profile.energy.AddAmount(1);
		Assert.Equal("99999>100000", seen);
		Assert.True(profile.IsInfiniteEnergy());
	}

	[Fact]
	public void DailyBonusIsGrantedOncePerUtcDay()
	{
		MenuScene.Managers();
		Host.Step(0.1f);
		int bonus = GameSettings.instance.definition.dailyBonusCoins;
		DailyBonusManager.CheckForDailyBonus();
		// A second check on the same UTC day adds nothing. Moving the stored yyyy-MM-dd day back
		// one day lets the next check pay again, which doubles the coins.
		DailyBonusManager.CheckForDailyBonus();
		Assert.Equal(bonus, PlayerProfile.GetInstance().coins.GetAmount());
		Assert.Contains("Daily bonus", Log());
		PlayerPrefs.SetString("dailyBonusDay", DateTime.UtcNow.AddDays(-1).ToString("yyyy-MM-dd"));
		DailyBonusManager.CheckForDailyBonus();
		Assert.Equal(2 * bonus, PlayerProfile.GetInstance().coins.GetAmount());
	}

	[Fact]
	public void AchievementsAreRecordedOnceAndReportedOnce()
	{
		AchievementManager.GetInstance().RecordAchievement(AchievementType.FIRST_WIN);
		// Repeats before processing collapse into one report, and recording the same achievement
		// after it was reported adds no second report.
		AchievementManager.GetInstance().RecordAchievement(AchievementType.FIRST_WIN);
		AchievementManager.GetInstance().ProcessRecordedAchievements();
		AchievementManager.GetInstance().RecordAchievement(AchievementType.FIRST_WIN);
		AchievementManager.GetInstance().ProcessRecordedAchievements();
		Assert.Equal(new[] { "Achievement reported: FIRST_WIN" }, Array.FindAll(Log().Split('\n'), l => l.StartsWith("Achievement")));
	}
}
