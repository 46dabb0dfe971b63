// Stand-in for the Facebook sign-in plugin: signed out unless a test sets signedIn; logs the wall post it is asked for.
using UnityEngine;

public class FacebookWrapper
{
	public static bool signedIn;
	
	public static bool IsLoggedIn()
	{
		return signedIn;
	}
	
	public static void ShowWallPostDialog()
	{
		Debug.Log("Facebook.ShowWallPostDialog");
	}
}
