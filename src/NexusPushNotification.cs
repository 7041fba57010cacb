/*
 * Bridges Firebase Cloud Messaging events into onReady and onMessage, subscribing in Awake and
 * unsubscribing in OnDestroy. It also schedules and cancels local Android notifications.
 */
using System;
using Firebase.Messaging;
using Unity.Notifications.Android;

/// <summary>
/// Push messages over Firebase Cloud Messaging (ready once this device has its token) and local
/// notifications the device shows later.
/// </summary>
public class NexusPushNotification : NexusSingleton<NexusPushNotification>
{
    public Action onReady;

    public Action<FirebaseMessage> onMessage;

    public bool IsReady { get; private set; }

    public string Token { get; private set; }

    public override void Awake()
    {
        base.Awake();
        // Unsubscribing in OnDestroy keeps the static Firebase events from holding this object.
        FirebaseMessaging.TokenReceived += OnTokenReceived;
        FirebaseMessaging.MessageReceived += OnMessageReceived;
    }

    public override void OnDestroy()
    {
        FirebaseMessaging.TokenReceived -= OnTokenReceived;
        FirebaseMessaging.MessageReceived -= OnMessageReceived;
        base.OnDestroy();
    }

    void OnTokenReceived(object sender, TokenReceivedEventArgs e)
    {
        Token = e.Token;
        // Token and IsReady are set before onReady, so its handlers can read them.
        IsReady = true;
        if (onReady != null) onReady();
    }

    void OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {
        if (onMessage != null) onMessage(e.Message);
    }

    public void ScheduleLocalNotification(string title, string body, int delaySeconds)
    {
        // FireTime uses local clock time; a delaySeconds of 60 fires one minute after the call.
        var notification = new AndroidNotification { Title = title, Text = body, FireTime = DateTime.Now.AddSeconds(delaySeconds) };
        AndroidNotificationCenter.SendNotification(notification, "default");
    }

    public void CancelAllLocalNotifications()
    {
        AndroidNotificationCenter.CancelAllNotifications();
    }
}
