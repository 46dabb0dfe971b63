/// <summary>
/// A step offset on the board; zero means staying put.
/// </summary>
public struct Move
{
	public static readonly Move zero = new Move();
	
	public int x;
	public int y;
}
