/*
 * Shows the push notification service's state and the last received message in a text field, and
 * offers buttons to schedule or cancel local notifications. Awake subscribes to the service's
 * ready and message events, and OnDestroy removes those handlers again, touching the service only
 * if an instance still exists.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Messaging;

public class PushNotificationTestSceneController : NexusMonoBehaviour {
    [SerializeField]
    Text messageText;

    public void OnSendMessageToHomeServer()
    {
        var pushNotification = NexusSingleton<NexusPushNotification>.Instance;
        // Returns early until the service has reported ready.
        if(pushNotification.IsReady == false)
        {
            return;
        }
    }

    public void OnPushLocalMessage()
    {
       NexusSingleton<NexusPushNotification>.Instance.ScheduleLocalNotification("Title!", "Body!", 10);
    }

    public void OnCancelAllLocalMessage()
    {
        NexusSingleton<NexusPushNotification>.Instance.CancelAllLocalNotifications();
    }

    public override void Awake()
    {
        base.Awake();

        // The text stays Not Ready until OnReady runs.
        messageText.text = "Not Ready";

        NexusSingleton<NexusPushNotification>.Instance.onReady += OnReady;
        NexusSingleton<NexusPushNotification>.Instance.onMessage += OnMessage;
    }

    // The push service outlives this scene, so the handlers leave it with the scene.
    public override void OnDestroy()
    {
        if (NexusSingleton<NexusPushNotification>.HasInstance)
        {
            NexusSingleton<NexusPushNotification>.Instance.onReady -= OnReady;
            NexusSingleton<NexusPushNotification>.Instance.onMessage -= OnMessage;
        }
        base.OnDestroy();
    }

    void OnReady()
    {
        messageText.text = "Ready";
    }

    void OnMessage(FirebaseMessage message)
    {
        // A message without a notification part blanks the text instead of leaving the previous
        // message shown.
        if(message.Notification == null)
        {
            messageText.text = string.Empty;
        }
        else
        {
            // Title and body go on separate lines.
            messageText.text = string.Format("Title : {0}\nBody : {1}", message.Notification.Title, message.Notification.Body);
        }
    }
}
