// Stand-in for Firebase Cloud Messaging (Firebase.Messaging): a token for this device half a
// second after the game listens for it, and the messages that arrive, which a test or the host
// sends with Send (not a Firebase API; the cloud's part).
using System;

namespace Firebase.Messaging
{
    public class FirebaseNotification
    {
        public string Title { get; set; }
        public string Body { get; set; }
    }

    public class FirebaseMessage
    {
        public FirebaseNotification Notification { get; set; }
    }

    public class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; internal set; }
    }

    public class MessageReceivedEventArgs : EventArgs
    {
        public FirebaseMessage Message { get; internal set; }
    }

    public static class FirebaseMessaging
    {
        static EventHandler<TokenReceivedEventArgs> tokenReceived;

        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add
            {
                tokenReceived += value;
                UnityEngine.EngineLoop.Later(() =>
                {
                    if (tokenReceived != null && Array.IndexOf(tokenReceived.GetInvocationList(), value) >= 0)
                        value(null, new TokenReceivedEventArgs { Token = "fcm-" + UnityEngine.SystemInfo.deviceUniqueIdentifier });
                }, 0.5f);
            }
            remove { tokenReceived -= value; }
        }

        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>Not a Firebase API: a message from the cloud, delivered on the next frame.</summary>
        public static void Send(FirebaseMessage message)
        {
            UnityEngine.EngineLoop.Later(() =>
            {
                if (MessageReceived != null)
                    MessageReceived(null, new MessageReceivedEventArgs { Message = message });
            });
        }
    }
}
