/*
 * Builds the match's players and drives their moves each turn. One of three creators runs first:
 * training and singleplayer make four players with AI opponents, multiplayer makes one per server
 * entry. All three hook each player's death and tile-drop events. Per turn, moves come from local
 * input, AI or server data, ValidateMoves zeroes out-of-board moves, and ActivateMoves runs them
 * as jobs that post OnActionComplete when all finish. Dying players move from playerList to
 * deadPlayerList, so per-turn loops only touch living players.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerManager
{
	public event Action onMoveTilesDownComplete;
	
	private Arena arena;
	private JobCollection moveJobs;
	
	
	public List<GamePlayer> playerList = new List<GamePlayer>();
	public List<GamePlayer> deadPlayerList = new List<GamePlayer>();
	/// <summary>
	/// Indexed by slot number and kept after death, unlike playerList.
	/// </summary>
	public GamePlayer[] playerByIdList = new GamePlayer[4];
	
	public PlayerManager ()
	{
	}
	
	// training
	public void CreateTrainingPlayers(Arena arena, BMonkey[] presetMonkeys)
	{
		this.arena = arena;
		
		// In training the local player always takes slot 0.
		int localPlayerPos = 0;
		
		for (int i = 0; i < 4; i++)
		{
			GamePlayer player = new GamePlayer(i);
			player.die += OnPlayerDie;
			
			if (i == localPlayerPos)
			{
				player.CreateFromLocalData(PlayerProfile.GetInstance().username, BMGameSettings.GetInstance().GetCurrentAvailableMonkey().GetCharData(), presetMonkeys);
			}
			else
			{
				player.isAI = true;
				player.ai = AIIntelligence.TRAINING;
				// Each enemy's character data is just its slot number.
				player.CreateFromLocalData("ENEMY", new string[]{(i).ToString()}, presetMonkeys);
			}
			player.character.onMoveTilesDown += OnMoveTilesDown;
			
			playerList.Add(player);
			
			playerByIdList[i] = player;
		}
	}
	
	// singleplayer
	public void CreateLocalPlayers(Arena arena, AIIntelligence ai, BMonkey[] presetMonkeys)
	{
		this.arena = arena;
		
		// The upper bound is exclusive, so the local player lands in slot 0, 1 or 2, never slot 3.
		int localPlayerPos = UnityEngine.Random.Range(0, 3);
		int monkeyContainerOffset = 1;
		
		for (int i = 0; i < 4; i++)
		{
			GamePlayer player = new GamePlayer(i);
			player.die += OnPlayerDie;
			
			if (i == localPlayerPos)
			{
				player.CreateFromLocalData(PlayerProfile.GetInstance().username, BMGameSettings.GetInstance().GetCurrentAvailableMonkey().GetCharData(), presetMonkeys);				
			}
			else
			{	
				player.isAI = true;
				player.ai = ai;
				// Each AI slot i is named after MonkeyType value i + 1 and gets character id i +
				// 1.
				MonkeyType monkeyType = (MonkeyType)(i + 1);
				player.CreateFromLocalData(monkeyType.ToString(), new string[]{(i + 1).ToString()}, presetMonkeys);
				monkeyContainerOffset++;
			}
			player.character.onMoveTilesDown += OnMoveTilesDown;
			
			playerList.Add(player);
			
			playerByIdList[i] = player;
		}
	}
	
	// multiplayer
	public void CreateServerPlayers(Arena arena, string[] playerData, BMonkey[] presetMonkeys)
	{
		DebugLogger.GetInstance().LogEvent("PM.CSP1");
		
		this.arena = arena;
		
		// At most four entries fit, since playerByIdList has four slots.
		int playerLen = playerData.Length;
		
		DebugLogger.GetInstance().LogEvent("PM.CSP2");
		
		for (int i = 0; i < playerLen; i ++)
		{
			string playerDatum = playerData[i];
			
			DebugLogger.GetInstance().LogEvent("PM.CSP3");
			
			GamePlayer player = new GamePlayer(i);
			
			DebugLogger.GetInstance().LogEvent("PM.CSP4");
			
			player.die += OnPlayerDie;
			
			DebugLogger.GetInstance().LogEvent("PM.CSP5");
			
			// Each entry is a comma-separated record handed to GamePlayer as fields.
			player.CreateFromServerData(playerDatum.Split(','), presetMonkeys);
			
			DebugLogger.GetInstance().LogEvent("PM.CSP6");
			
			player.character.onMoveTilesDown += OnMoveTilesDown;
			
			DebugLogger.GetInstance().LogEvent("PM.CSP7");
			
			// keep a record
			playerList.Add(player);
			
			DebugLogger.GetInstance().LogEvent("PM.CSP8");
			
			// keep track of them all
			playerByIdList[i] = player;
			
			DebugLogger.GetInstance().LogEvent("PM.CSP9");
		}
		
		DebugLogger.GetInstance().LogEvent("PM.CSP10");
	}
	
	public void RemovePlayers()
	{
	}
	
	/// <summary>
	/// Coroutine that reveals players one at a time; loadingIcons needs at least one entry per live
	/// player. Each player takes 0.6 seconds plus 0.5 at the end, so four players take 2.9 seconds.
	/// </summary>
	public IEnumerator ProcessCharacters(GameObject[] loadingIcons)
	{
		int len = playerList.Count;
		
		for (int i=0 ; i<len ; i++)
		{
			GamePlayer p = playerList[i];
			
			loadingIcons[i].SetActiveRecursively(true);
			
			yield return new WaitForSeconds(0.3f);
			
			p.character.RefreshCharacter();
			p.character.ShowForIntro();
			
			loadingIcons[i].SetActiveRecursively(false);
			
			yield return new WaitForSeconds(0.3f);
		}
		
		yield return new WaitForSeconds(0.5f);
	}
	
	void OnPlayerDie (GamePlayer doomedPlayer)
	{
		// Set from the count before removal, so the first of four to die finishes 4th and a later
		// death among three finishes 3rd.
		doomedPlayer.finalPosition = playerList.Count;
		
		playerList.Remove(doomedPlayer);
		deadPlayerList.Add(doomedPlayer);
	}
	
	void OnMoveTilesDown ()
	{
		this.arena.MoveTilesDown();
		
		if (onMoveTilesDownComplete != null) onMoveTilesDownComplete();
	}
	
	/// <summary>
	/// Training AI moves are fixed by playerId: 1 steps (0,1), 2 steps (1,0), 3 steps (-1,0); any
	/// other id keeps its previous move.
	/// </summary>
	public void ApplyTrainingMoves (Move move)
	{
		int len = playerList.Count;
		
		for (int i = 0; i < len; i++)
		{
			GamePlayer player = playerList[i];
			
			player.character.animManager.DisableIdles();
			
			if (player.isMe)
			{
				player.currentMove.x = move.x;
				player.currentMove.y = move.y;
			}
			else if (player.isAI)
			{
				switch (player.playerId)
				{
				case 1:
					player.currentMove.x = 0;
					player.currentMove.y = 1;
					break;
				case 2:
					player.currentMove.x = 1;
					player.currentMove.y = 0;
					break;
				case 3:
					player.currentMove.x = -1;
					player.currentMove.y = 0;
					break;
				}
			}
		}
	}
	
	public void ApplyLocalMoves (Move move)
	{
		int len = playerList.Count;
		
		// precalculate available tiles for the AI players
		foreach (GamePlayer player in playerList)
		{
			if (player.isAI)
			{
				player.PrecalculateAvailableTiles(arena);
			}
		}
		
		for (int i = 0; i < len; i++)
		{
			GamePlayer player = playerList[i];
			
			if (player.isMe)
			{
				player.currentMove.x = move.x;
				player.currentMove.y = move.y;
			}
			else if (player.isAI)
			{
				// Each AI gets a new list holding the same players, so it works on a copy of the
				// list and not playerList itself.
				player.CalculateMove(arena, new List<GamePlayer>(this.playerList));
			}
		}
	}
	
	public void ApplyServerMoves (string[] moveData)
	{
		int len = moveData.Length;
		
		for (int i = 0; i < len; i++)
		{
			// An entry "userId,x,y" sets that player's move, e.g. "7,1,0" gives (1,0); an entry
			// with any other field count kills the player.
			string[] moveDatum = moveData[i].Split(',');
			// Only living players are searched, so entries for dead or unknown users are ignored.
			GamePlayer player = GetPlayerByUserId(int.Parse(moveDatum[0]));
			
			if (player != null)
			{	
				if (moveDatum.Length == 3)
				{
					player.currentMove.x = int.Parse(moveDatum[1]);
					player.currentMove.y = int.Parse(moveDatum[2]);
				}
				else
				{
					player.Die();
				}
			}
		}
	}
	
	public void ValidateMoves ()
	{
		int len = playerList.Count;
		
		for (int i=0 ; i<len ; i++)
		{
			GamePlayer player = playerList[i];
			
			int newX = player.x + player.currentMove.x;
			int newY = player.y + player.currentMove.y;
			
			bool isValid = true;
			
			// X must lie in 0 to boardWidth - 1 and Y in 1 to boardHeight - 1; row 0 is excluded,
			// so a player at y 1 moving y -1 is stopped.
			if (newX < 0 || newX >= arena.boardWidth)
			{
				isValid = false;
			}
			else if (newY < 1 || newY >= arena.boardHeight)
			{
				isValid = false;
			}
			
			if (!isValid)
			{
				// An invalid move becomes a zero move, so the player stays on its tile.
				player.currentMove = Move.zero;
			}
		}
	}
	
	
	public void ActivateMoves (Arena arena)
	{
		int len = playerList.Count;
		
		// Detaching the previous collection stops an older batch from posting a completion for
		// this turn.
		if (moveJobs != null)
			moveJobs.allJobsComplete -= OnMovesComplete;
		
		moveJobs = new JobCollection();
		moveJobs.allJobsComplete += OnMovesComplete;
		
		for (int i=0 ; i<len ; i++)
		{
			GamePlayer player = playerList[i];
			
			Vector2 targetTilePosition = arena.GetTilePosition(
				player.x + player.currentMove.x,
				player.y + player.currentMove.y
			);
			
			// One job per live player, moving toward the tile its current move points at.
			Job job = Job.make(player.ActivateMove(targetTilePosition));
			moveJobs.AddJob(job);
		}
	}
	
	public void Update()
	{
		if (moveJobs != null)
			Debug.Log("^^^^^^^^^moveJobs._jobList.Count:" + moveJobs._jobList.Count);
	}
	
	void OnMovesComplete ()
	{	
		Messenger.postMessage(GameMessageType.OnActionComplete);
	}
	
	
	public void DecrementBonuses ()
	{
		int len = playerList.Count;
		
		for (int i=0 ; i<len ; i++)
		{
			GamePlayer player = playerList[i];
			
			player.DecrementBonuses();
		}
	}
	
	public void ResetMaceChecks ()
	{
		int len = playerList.Count;
		
		for (int i=0 ; i<len ; i++)
		{
			GamePlayer player = playerList[i];
			
			player.isCheckedMace = false;
		}
	}
	
	public void ResetPoisonChecks ()
	{
		int len = playerList.Count;
		
		for (int i=0 ; i<len ; i++)
		{
			GamePlayer player = playerList[i];
			
			player.isCheckedPoison = false;
		}
	}
	
	public void UpdatePlayerPositions (Arena arena)
	{
		int len = playerList.Count;
		
		for (int i=0 ; i<len ; i++)
		{
			GamePlayer player = playerList[i];
			
			Vector2 position = arena.GetTilePosition(player.x, player.y);
			player.character.transform.position = new Vector3(position.x, GamePlayer.floorY, position.y);
		}
	}
	
	public GamePlayer GetPlayerByPlayerId (int playerId)
	{
		int len = playerList.Count;
		
		for (int i=0 ; i<len ; i++)
		{
			GamePlayer player = playerList[i];
			
			if (player.playerId == playerId)
			{
				return player;
			}
		}
		
		return null;
	}
	
	public GamePlayer GetPlayerByUserId (int userId)
	{
		int len = playerList.Count;
		
		for (int i=0 ; i<len ; i++)
		{
			GamePlayer player = playerList[i];
			
			if (player.userId == userId)
			{
				return player;
			}
		}
		
		return null;
	}
	
	public bool AreAllPlayersStill ()
	{
		int len = playerList.Count;
		
		for (int i=0 ; i<len ; i++)
		{
			GamePlayer player = playerList[i];
			
			if (player.character.animManager.isAnimating)
			{
				return false;
			}
		}
		
		return true;
	}

	public void EnableIntroCameras ()
	{
		int len = playerList.Count;
		
		for (int i=0 ; i<len ; i++)
		{
			GamePlayer player = playerList[i];
			// Passes the list index, not playerId, so after deaths or sorting the camera slot can
			// differ from the player's id.
			player.character.EnableIntroCamera(i);
		}
	}
	
	public void DisableIntroCameras ()
	{		
		int len = playerList.Count;
		
		for (int i=0 ; i<len ; i++)
		{
			GamePlayer player = playerList[i];
			
			player.character.animManager.DisableIdles();
			
			player.character.DisableIntroCamera();
		}
	}
	
	public void DestroyIntroCameras ()
	{		
		int len = playerList.Count;
		
		for (int i=0 ; i<len ; i++)
		{
			GamePlayer player = playerList[i];
			
			player.character.animManager.DisableIdles();
			
			player.character.DestroyIntroCamera();
		}
	}
	
	public void SortPlayersByHealth ()
	{
		// Sorts ascending by health and breaks ties by playerId; healths 3 (id 2), 1 (id 0), 3 (id
		// 1) become id 0, id 1, id 2.
		playerList.Sort
		(
			delegate(GamePlayer p1, GamePlayer p2)
			{
				if (p1.health == p2.health)
				{
					return p1.playerId.CompareTo(p2.playerId);
				}
				else
				{
					return p1.health.CompareTo(p2.health);
				}
			}
		);
	}
	
	public void DebugPlayers ()
	{
		string playersString = string.Empty;
		
		for (int i=0 ; i<playerList.Count ; i++)
		{
			GamePlayer player = playerList[i];
			
			playersString += player.username + "(" + player.playerId + "):" + player.health + ", ";
		}
		
		Debug.Log("PLAYERS: " + playersString);
	}
	
	public void HidePlayerBodies ()
	{
		for (int i=0 ; i<playerList.Count ; i++)
		{
			GamePlayer player = playerList[i];
			
			player.character.HideForIntro();
		}
	}
	
	public void InitChars ()
	{
	}
	
	public void UpdateNameLabels ()
	{
		for (int i=0 ; i<playerList.Count ; i++)
		{
			GamePlayer player = playerList[i];
			
			player.character.UpdateNameLabel();
		}
	}
}
