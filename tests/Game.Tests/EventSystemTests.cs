/*
 * Loads the event test scene and reads the three handler labels. Handlers 1 and 3 receive Foo,
 * handlers 2 and 3 receive Bar, and sending Bar clears the label it does not reach. A handler
 * destroyed a frame earlier no longer receives events sent through NexusMonoBehaviour.SendEvent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EventSystemTests : SceneTest
{
    static Text[] Texts()
    {
        return Array.ConvertAll(new[] { "Handler1", "Handler2", "Handler3" }, name => GameObject.Find(name).GetComponent<Text>());
    }

    [Fact]
    public void FooReachesItsSubscribersThenBarClearsAndReachesItsOwn()
    {
        var controller = Load<EventSystemTestSceneController>("EventSystemTest");

        controller.OnFooButtonClicked();
        Assert.Equal(new[] { "Foo received", "", "Foo received" }, Array.ConvertAll(Texts(), t => t.text));

        controller.OnBarButtonClicked();
        Assert.Equal(new[] { "", "Bar received", "Bar received" }, Array.ConvertAll(Texts(), t => t.text));
    }

    [Fact]
    public void ADestroyedHandlerStopsReceiving()
    {
        Load<EventSystemTestSceneController>("EventSystemTest");
        var texts = Texts();

        UnityEngine.Object.Destroy(GameObject.Find("Handler3"));
        // Unity destroys objects at the end of the frame, so one frame must pass before sending.
        Frames(1);
        NexusMonoBehaviour.SendEvent(EventSystemTestType.Foo, 1);

        Assert.Equal("Foo received", texts[0].text);
        Assert.Equal("", texts[2].text);
    }
}
