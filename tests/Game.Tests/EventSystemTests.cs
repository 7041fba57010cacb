using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EventSystemTests : SceneTest
{
    Text[] BuildScene(out EventSystemTestSceneController controller, out GameObject[] handlers)
    {
        var types = new[] { typeof(EventSystemTestHandler1), typeof(EventSystemTestHandler2), typeof(EventSystemTestHandler3) };
        var texts = new Text[3];
        handlers = new GameObject[3];
        for (int i = 0; i < 3; ++i)
        {
            handlers[i] = Make("Handler" + i, typeof(Text), types[i]);
            texts[i] = handlers[i].GetComponent<Text>();
            Set(handlers[i].GetComponent(types[i]), "textUI", texts[i]);
            handlers[i].SetActive(true);
        }
        var go = Make("Controller", typeof(EventSystemTestSceneController));
        controller = go.GetComponent<EventSystemTestSceneController>();
        Set(controller, "commentTexts", texts);
        go.SetActive(true);
        Frames(1);
        return texts;
    }

    [Fact]
    public void FooReachesItsSubscribersThenBarClearsAndReachesItsOwn()
    {
        GameObject[] handlers;
        EventSystemTestSceneController controller;
        var texts = BuildScene(out controller, out handlers);

        controller.OnFooButtonClicked();
        Assert.Equal(new[] { "Foo received", "", "Foo received" }, Array.ConvertAll(texts, t => t.text));

        controller.OnBarButtonClicked();
        Assert.Equal(new[] { "", "Bar received", "Bar received" }, Array.ConvertAll(texts, t => t.text));
    }

    [Fact]
    public void ADestroyedHandlerStopsReceiving()
    {
        GameObject[] handlers;
        EventSystemTestSceneController controller;
        var texts = BuildScene(out controller, out handlers);

        UnityEngine.Object.Destroy(handlers[2]);
        Frames(1);
        NexusMonoBehaviour.SendEvent(EventSystemTestType.Foo, 1);

        Assert.Equal("Foo received", texts[0].text);
        Assert.Equal("", texts[2].text);
    }
}
