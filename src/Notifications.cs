/*
 * Holds the device token in a player-pref string that defaults to empty, and creates one host
 * object on Init. OnDestroy clears the instance so a later Init builds a fresh one.
 */
using UnityEngine;
using System;

public class Notifications : StaticScript
{
    public static event Action<string, String, JSONWrapper> OnNotification;
    public static event Action<string> OnNewToken;

    private static Notifications instance = null;
    private static DefaultedPlayerPrefString deviceToken = new DefaultedPlayerPrefString("deviceToken", string.Empty);

    public static string GetToken()
    {
        return deviceToken.current;
    }

    /// <summary>
    /// STARTUP FUNCTION
    /// </summary>
    public static void Init()
    {
        if (!instance)
        {
            instance = new GameObject("Notifications").AddComponent<Notifications>();
        }
    }

    void OnDestroy()
    {
        instance = null;
    }
}
