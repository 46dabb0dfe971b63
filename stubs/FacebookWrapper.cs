// Stand-in for the Facebook sign-in plugin: never signed in; logs the wall post it is asked for.
using UnityEngine;

public class FacebookWrapper
{
	public static bool IsLoggedIn()
	{
		return false;
	}
	
	public static void ShowWallPostDialog()
	{
		Debug.Log("Facebook.ShowWallPostDialog");
	}
}
