/*
 * One player in a match: identity, its BMonkey figure, board position, health and timed bonuses. A
 * turn runs PrecalculateAvailableTiles, then CalculateMove, then ActivateMove, which walks the
 * figure and only afterwards updates x and y. The static me points at the last player marked isMe.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GamePlayer
{
	public static GamePlayer me;
	public static float floorY = 0f;
	
	public event Action<GamePlayer> die;
	
	public int playerId;
	public int userId;
	public string username;
	public bool isAI;
	public AIIntelligence ai;
	public BMonkey character;
	
	public int x;
	public int y;
	public int health;
	public int healthLost;
	public int finalPosition;
	public Move currentMove;
	public bool isCheckedMace;
	public bool isCheckedPoison;
	
	public List<Bonus> bonuses = new List<Bonus>();
	
	private List<Move> availableMoves = new List<Move>();
	private bool _isMe;
	
	public bool isMe
	{
		get { return _isMe; }
		set
		{
			_isMe = value;
			// Setting false does not clear me.
			if (value) me = this;
		}
	}
	
	public GamePlayer (int playerId)
	{
		this.playerId = playerId;
	}
	
	public void CreateFromLocalData (string username, string[] charData, BMonkey[] presetMonkeys)
	{
		this.username = username;
		// isAI must be set before this call, since an AI never counts as me.
		isMe = !isAI && username == PlayerProfile.GetInstance().username;
		
		character = presetMonkeys[playerId];
		character.playerName = username;
		character.charData = charData;
		character.RefreshCharacter();
	}
	
	// fields: userId, username, then the char data
	public void CreateFromServerData (string[] fields, BMonkey[] presetMonkeys)
	{
		userId = int.Parse(fields[0]);
		
		// fields needs at least three entries, because RefreshCharacter reads charData[0].
		string[] charData = new string[fields.Length - 2];
		Array.Copy(fields, 2, charData, 0, charData.Length);
		
		CreateFromLocalData(fields[1], charData, presetMonkeys);
	}
	
	public void Die ()
	{
		if (die != null) die(this);
	}
	
	public void PrecalculateAvailableTiles (Arena arena)
	{
		availableMoves.Clear();
		
		int[] steps = { 1, 0, -1, 0, 0, 1, 0, -1 };
		
		for (int i = 0; i < steps.Length; i += 2)
		{
			int newX = x + steps[i];
			int newY = y + steps[i + 1];
			
			// Row 0 is never offered: at x 0, y 1 on a 5 by 6 board, only the offsets (1,0) and
			// (0,1) are kept.
			if (newX >= 0 && newX < arena.boardWidth && newY >= 1 && newY < arena.boardHeight)
			{
				// Moves are stored as offsets, which ActivateMove later adds to x and y.
				Move move = new Move();
				move.x = steps[i];
				move.y = steps[i + 1];
				availableMoves.Add(move);
			}
		}
	}
	
	public void CalculateMove (Arena arena, List<GamePlayer> players)
	{
		// TRAINING, or having no precalculated move, means standing still; Random.Range's upper
		// bound is exclusive, so every stored offset can be picked.
		if (ai == AIIntelligence.TRAINING || availableMoves.Count == 0)
			currentMove = Move.zero;
		else
			currentMove = availableMoves[UnityEngine.Random.Range(0, availableMoves.Count)];
	}
	
	public IEnumerator ActivateMove (Vector2 target)
	{
		yield return character.StartCoroutine(character.WalkTo(new Vector3(target.x, floorY, target.y)));
		
		x += currentMove.x;
		y += currentMove.y;
	}
	
	public void DecrementBonuses ()
	{
		// Walking backwards lets RemoveAt drop a bonus without skipping the next one; a bonus with
		// turnsLeft 1 goes on this call.
		for (int i = bonuses.Count - 1; i >= 0; i--)
		{
			bonuses[i].turnsLeft--;
			if (bonuses[i].turnsLeft <= 0) bonuses.RemoveAt(i);
		}
	}
	
	public void RemoveBonuses ()
	{
		bonuses.Clear();
	}
}
