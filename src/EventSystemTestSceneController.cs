/*
 * Sends the Foo or Bar test event from two buttons after blanking every comment text, so only
 * handlers that receive the new event show a message.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventSystemTestSceneController : NexusMonoBehaviour {
    [SerializeField]
    Text[] commentTexts;

    public void OnFooButtonClicked()
    {
        ClearComments();
        // Foo carries an int and Bar a string; the handlers in this scene read neither.
        SendEvent(EventSystemTestType.Foo, 1);
    }

    public void OnBarButtonClicked()
    {
        ClearComments();
        SendEvent(EventSystemTestType.Bar, "2");
    }

    void ClearComments()
    {
        foreach(Text text in commentTexts)
        {
            text.text = string.Empty;
        }
    }
}
