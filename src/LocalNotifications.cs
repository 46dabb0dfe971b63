/*
 * Schedules in-app notifications in a static list. Each frame, the single host object created by
 * Init raises OnNotification for entries whose time has arrived. Because the list is static,
 * AddNotification works before Init, but nothing fires until the host exists. SyncList runs on
 * Awake and on every new session.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LocalNotifications : StaticScript
{
    private static LocalNotifications instance;
    private static List<NotificationInfo> notifications = new List<NotificationInfo>();
    public static event Action<string, string, JSONWrapper> OnNotification;

    private class NotificationInfo
    {
        public string id;
        public string messageBody;
        public JSONWrapper payload;
        public DateTime fireTime;
    }

    public static void Init()
    {
        if (instance != null)
            return;

        instance = new GameObject("LocalNotifications").AddComponent<LocalNotifications>();
    }

    void Update()
    {
        // Due entries are removed before any handler runs, so a handler can schedule the same id
        // again. Comparisons use the local clock.
        List<NotificationInfo> expiredNotifications = notifications.FindAll(obj => obj.fireTime <= DateTime.Now);
        expiredNotifications.ForEach(obj => notifications.Remove(obj));

        foreach (NotificationInfo info in expiredNotifications)
        {
            // Entries more than a minute overdue are dropped without firing: one due 30 s ago
            // fires, one due 2 min ago does not.
            if (info.fireTime > DateTime.Now - TimeSpan.FromMinutes(1))
                if (OnNotification != null)
                    OnNotification(info.id, info.messageBody, info.payload);
        }
    }

    void Awake()
    {
        OnNewSession();
    }

    void OnNewSession()
    {
        SyncList();
    }

    void OnEnable()
    {
        SessionHandler.onNewSession += OnNewSession;
    }

    void OnDisable()
    {
        SessionHandler.onNewSession -= OnNewSession;
    }

    public static void AddNotification(string id, string message, DateTime time)
    {
        AddNotification(id, message, time, null);
    }

    public static void AddNotification(string id, string message, DateTime time, JSONWrapper payload)
    {
        // An id already pending is kept as is, and the new message, payload and time are ignored.
        if (notifications.Find(obj => obj.id == id) == null)
        {
            NotificationInfo info = new NotificationInfo();
            info.id = id;
            info.messageBody = message;
            info.payload = payload;
            info.fireTime = time;
            notifications.Add(info);
        }
    }

    private static void SyncList()
    {
    }

    public static void Remove(string id)
    {
        NotificationInfo info = notifications.Find(obj => obj.id == id);
        if (info != null)
        {
            notifications.Remove(info);
        }
    }
}
