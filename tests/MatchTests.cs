/*
 * Tests PlayerManager, which builds players over four laid-out BMonkey characters on an Arena(3,
 * 4) in training, local and server form. It turns input or server rows into per-player moves,
 * validates and animates them, ranks deaths and runs per-turn upkeep. Each test gets fresh fields.
 * The constructor resets the host, lays out the monkeys and counts OnActionComplete messages in
 * posts, which shows that a round of actions reports completion once. Run advances the host in 0.1
 * s frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MatchTests
{
	BMonkey[] m = new BMonkey[4];
	Arena arena = new Arena(3, 4);
	PlayerManager pm = new PlayerManager();
	int posts;

	public MatchTests()
	{
		Host.Reset();
		for (int i = 0; i < 4; i++) m[i] = Host.Layout<BMonkey>("Monkey" + i, 0);
		Messenger.addListener(GameMessageType.OnActionComplete, () => posts++);
	}

	void Place(GamePlayer p, int x, int y) { p.x = x; p.y = y; }
	void Run(int frames) { for (int i = 0; i < frames; i++) Host.Step(0.1f); }

	[Fact]
	public void CreatesTrainingSingleAndServerPlayers()
	{
		// In training the local player takes id 0 and wears the currently available monkey. AI
		// players 1 to 3 wear the character of the same index.
		pm.CreateTrainingPlayers(arena, m);
		Assert.Same(GamePlayer.me, pm.playerByIdList[0]);
		Assert.Equal(BMGameSettings.GetInstance().GetCurrentAvailableMonkey().id, m[0].characterId);
		for (int i = 1; i < 4; i++)
		{
			GamePlayer p = pm.playerByIdList[i];
			Assert.True(p.isAI && !p.isMe && p.ai == AIIntelligence.TRAINING);
			Assert.Same(m[i], p.character);
			Assert.Equal(i, m[i].characterId);
		}

		pm = new PlayerManager();
		pm.CreateLocalPlayers(arena, AIIntelligence.HARD, m);
		// In local play the local player's id is 0 to 2. Each AI uses the given level, is named
		// after MonkeyType playerId + 1 and wears that character.
		Assert.InRange(GamePlayer.me.playerId, 0, 2);
		foreach (GamePlayer p in pm.playerList)
			if (p != GamePlayer.me)
				Assert.True(p.ai == AIIntelligence.HARD && p.username == ((MonkeyType)(p.playerId + 1)).ToString() && p.character.characterId == p.playerId + 1);

		pm = new PlayerManager();
		// Server rows start with user id, name and character id. The row whose name equals the
		// profile's username becomes the local player, and only the given rows become players, 2
		// here.
		pm.CreateServerPlayers(arena, new[] { "7,ann,2,,", "9," + PlayerProfile.GetInstance().username + ",0,," }, m);
		GamePlayer ann = pm.playerByIdList[0];
		Assert.True(ann.userId == 7 && ann.username == "ann" && !ann.isMe && m[0].characterId == 2);
		Assert.True(pm.playerByIdList[1].isMe && pm.playerByIdList[1].userId == 9);
		Assert.Equal(2, pm.playerList.Count);
	}

	[Fact]
	public void MovesAreAppliedAndValidated()
	{
		pm.CreateTrainingPlayers(arena, m);
		GamePlayer[] p = pm.playerByIdList;
		// ApplyTrainingMoves gives the local player the input and the AI players their own moves.
		// p[0] at (0,1) moving x −1, p[1] at (1,3) moving y +1 and p[2] at (2,1) moving x +1 would
		// leave the board. ValidateMoves zeroes those three, and only p[3]'s move from (1,2) to
		// (0,2) survives.
		Place(p[0], 0, 1); Place(p[1], 1, 3); Place(p[2], 2, 1); Place(p[3], 1, 2);
		pm.ApplyTrainingMoves(new Move { x = -1, y = 0 });
		Assert.Equal(new Move { x = -1 }, p[0].currentMove);
		Assert.Equal(new Move { y = 1 }, p[1].currentMove);
		Assert.Equal(new Move { x = 1 }, p[2].currentMove);
		pm.ValidateMoves();
		Assert.Equal(new[] { Move.zero, Move.zero, Move.zero, new Move { x = -1 } }, System.Array.ConvertAll(p, q => q.currentMove));

		pm = new PlayerManager();
		pm.CreateLocalPlayers(arena, AIIntelligence.EASY, m);
		// All players stand on one middle tile. The loop checks that each AI chose a non-zero move
		// that validation keeps.
		foreach (GamePlayer q in pm.playerList) Place(q, 1, 1);
		pm.ApplyLocalMoves(new Move { y = 1 });
		Assert.Equal(new Move { y = 1 }, GamePlayer.me.currentMove);
		foreach (GamePlayer q in pm.playerList)
		{
			Move chosen = q.currentMove;
			pm.ValidateMoves();
			Assert.True(!chosen.Equals(Move.zero) && chosen.Equals(q.currentMove));
		}

		pm = new PlayerManager();
		pm.CreateServerPlayers(arena, new[] { "7,ann,2", "9,bob,0" }, m);
		Place(pm.playerByIdList[0], 1, 1);
		// Move rows are user id, dx, dy: ann, user 7, gets y −1 and the unknown user 99 changes
		// nothing. The short row "9,1" leaves bob in deadPlayerList, and validation then zeroes
		// ann's move.
		pm.ApplyServerMoves(new[] { "7,0,-1", "99,1,1", "9,1" });
		Assert.Equal(new Move { y = -1 }, pm.playerByIdList[0].currentMove);
		Assert.Same(pm.playerByIdList[1], pm.deadPlayerList[0]);
		pm.ValidateMoves();
		Assert.Equal(Move.zero, pm.playerByIdList[0].currentMove);
	}

	[Fact]
	public void ActivateMovesWalksEveryoneThenPostsOncePerRound()
	{
		pm.CreateTrainingPlayers(arena, m);
		foreach (GamePlayer p in pm.playerList) Place(p, 1, 1);
		pm.ApplyTrainingMoves(new Move { y = 1 });
		// Everyone is sent y +1. After 0.2 s players are still moving and nothing is posted, and
		// by 1.2 s exactly one OnActionComplete has been posted for the round.
		pm.ActivateMoves(arena);
		Run(2);
		Assert.False(pm.AreAllPlayersStill());
		Assert.Equal(0, posts);
		Run(10);
		Assert.Equal(1, posts);
		Assert.True(pm.AreAllPlayersStill());
		GamePlayer p3 = pm.playerByIdList[3];
		// p[3]'s own training move, x −1, takes it from (1,1) to (0,1). Its transform follows,
		// with board y on the world z axis.
		Assert.True(p3.x == 0 && p3.y == 1 && p3.character.transform.position.x == 0f && p3.character.transform.position.z == 1f);
		// A second activation while the first is under way adds no post of its own: two more calls
		// give one more message, 2 in all.
		pm.ActivateMoves(arena);
		Run(2);
		pm.ActivateMoves(arena);
		Run(12);
		Assert.Equal(2, posts);
	}

	[Fact]
	public void TileDropMovesTheBoardDownOneRowOnce()
	{
		int complete = 0;
		pm.onMoveTilesDownComplete += () => complete++;
		pm.CreateTrainingPlayers(arena, m);
		// A tile drop triggered from one monkey moves tile (1,2) to (1,1) and fires
		// onMoveTilesDownComplete once, not once per player.
		m[2].MoveTilesDown();
		Assert.Equal(new Vector2(1, 1), arena.GetTilePosition(1, 2));
		Assert.Equal(1, complete);
	}

	[Fact]
	public void DeathsRankPlayersAndLookupsSeeOnlyTheLiving()
	{
		pm.CreateServerPlayers(arena, new[] { "7,a,0", "8,b,1", "9,c,2", "5,d,3" }, m);
		GamePlayer[] p = pm.playerByIdList;
		// Deaths rank from the bottom: the first of four to die finishes 4th and the next 3rd.
		// Dead players stay in playerByIdList, but lookups by user id or player id return null for
		// them.
		p[1].Die();
		p[3].Die();
		Assert.True(p[1].finalPosition == 4 && p[3].finalPosition == 3);
		Assert.Equal(new[] { p[1], p[3] }, pm.deadPlayerList);
		Assert.True(pm.GetPlayerByUserId(8) == null && pm.GetPlayerByPlayerId(1) == null && pm.playerByIdList[1] == p[1]);
		Assert.Same(p[2], pm.GetPlayerByUserId(9));
		Assert.Same(p[2], pm.GetPlayerByPlayerId(2));
		p[2].health = 3; p[0].health = 3;
		// The list is reversed first to prove the sort reorders it. On equal health p[0] ends
		// before p[2]; once p[0] has 4 it moves behind p[2], so lower health comes first.
		pm.playerList.Reverse();
		pm.SortPlayersByHealth();
		Assert.Equal(new[] { p[0], p[2] }, pm.playerList);
		p[0].health = 4;
		pm.SortPlayersByHealth();
		Assert.Equal(new[] { p[2], p[0] }, pm.playerList);
	}

	[Fact]
	public void PerTurnUpkeep()
	{
		pm.CreateTrainingPlayers(arena, m);
		GamePlayer[] p = pm.playerByIdList;
		p[0].bonuses.Add(new Cleanse { turnsLeft = 2 });
		p[1].bonuses.Add(new Cleanse { turnsLeft = 1 });
		p[2].isCheckedMace = p[3].isCheckedPoison = true;
		Place(p[2], 2, 3);
		// One turn of upkeep drops a 2-turn bonus to 1 and removes a 1-turn bonus. It also clears
		// the mace and poison checks and moves characters to their board tiles at height
		// GamePlayer.floorY.
		pm.DecrementBonuses(); pm.ResetMaceChecks(); pm.ResetPoisonChecks(); pm.UpdatePlayerPositions(arena);
		Assert.True(p[0].bonuses[0].turnsLeft == 1 && p[1].bonuses.Count == 0 && !p[2].isCheckedMace && !p[3].isCheckedPoison);
		Assert.Equal(new Vector3(2, GamePlayer.floorY, 3), m[2].transform.position);

		pm.HidePlayerBodies();
		Assert.False(m[0].body.active);
		GameObject[] icons = { new GameObject(), new GameObject(), new GameObject(), new GameObject() };
		foreach (GameObject icon in icons) icon.active = false;
		// ProcessCharacters starts with icon 0 shown. After 0.4 s that icon is gone and body 0 is
		// back while body 1 is still hidden, so characters are revealed in turn.
		JobManager.instance.StartCoroutine(pm.ProcessCharacters(icons));
		Assert.True(icons[0].active && !icons[1].active);
		Run(4);
		Assert.True(!icons[0].active && m[0].body.active && !m[1].body.active);

		pm.EnableIntroCameras(); pm.UpdateNameLabels();
		// The intro camera slot follows the player id and the AI name labels read ENEMY. Disabling
		// the cameras leaves the animation manager not idling, and destroying them clears the
		// reference.
		Assert.True(m[3].introCamera.enabled && m[3].introCameraSlot == 3 && m[1].nameLabel.text == "ENEMY");
		pm.DisableIntroCameras();
		Assert.True(!m[3].introCamera.enabled && !m[3].animManager.isIdling);
		pm.DestroyIntroCameras();
		Assert.True(m[3].introCamera == null);

		// A small celebration counts as movement until it ends, within 1.1 s.
		m[1].DoSmallCelebrate(-1);
		Assert.False(pm.AreAllPlayersStill());
		Run(11);
		Assert.True(pm.AreAllPlayersStill());
	}

	[Fact]
	public void CleanseStripsOthersWithTheLowEffectBelowQualityTwo()
	{
		BonusManager bonuses = Host.Layout<BonusManager>("BonusManager", 0);
		// With the quality pref at 3, the asserts below expect cleanseEffectLo and no
		// cleanseEffect.
		PlayerPrefs.SetInt("quality", 3);
		pm.CreateTrainingPlayers(arena, m);
		foreach (GamePlayer p in pm.playerList) p.bonuses.Add(new Cleanse { turnsLeft = 3 });
		Place(pm.playerByIdList[1], 2, 2);
		pm.UpdatePlayerPositions(arena);
		List<GamePlayer> all = new List<GamePlayer>(pm.playerList);
		// Player 0 cleanses and its eyes become ANGRY_THIN. After 0.6 s the sound plays, player 0
		// keeps its bonus, player 3 has lost its own, and the low effect sits at player 1's moved
		// position. posts stays 0 for another second and is 1 by 2 s, when the passed list has
		// been emptied.
		Cleanse.ApplyLocal(pm.playerByIdList[0], all);
		Assert.Equal(EyeType.ANGRY_THIN, m[0].face.eyes);
		Run(6);
		Assert.True(bonuses.cleanseSound.isPlaying && pm.playerByIdList[0].bonuses.Count == 1 && pm.playerByIdList[3].bonuses.Count == 0);
		Assert.Equal(m[1].transform.position, GameObject.Find("cleanseEffectLo(Clone)").transform.position);
		Assert.Null(GameObject.Find("cleanseEffect(Clone)"));
		Run(10);
		Assert.Equal(0, posts);
		Run(4);
		Assert.True(posts == 1 && all.Count == 0);
	}
}
