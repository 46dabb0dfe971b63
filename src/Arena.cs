/*
 * Holds the board size and turns tile coordinates into positions shifted down by the rows moved so
 * far; for example, y 5 after two MoveTilesDown calls gives 3.
 */
using UnityEngine;

public class Arena
{
	public int boardWidth;
	public int boardHeight;
	
	private int rowsMovedDown;
	
	public Arena (int boardWidth, int boardHeight)
	{
		this.boardWidth = boardWidth;
		this.boardHeight = boardHeight;
	}
	
	public Vector2 GetTilePosition (int x, int y)
	{
		return new Vector2(x, y - rowsMovedDown);
	}
	
	public void MoveTilesDown ()
	{
		rowsMovedDown++;
	}
}
