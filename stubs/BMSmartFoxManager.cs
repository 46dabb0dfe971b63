// Stand-in for the game server connection: logs what it is asked.
using UnityEngine;

public class BMSmartFoxManager
{
	private static BMSmartFoxManager instance = new BMSmartFoxManager();
	
	public static BMSmartFoxManager GetInstance()
	{
		return instance;
	}
	
	public void Disconnect()
	{
		Debug.Log("SmartFox.Disconnect");
	}
}
