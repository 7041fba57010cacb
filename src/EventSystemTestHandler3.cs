/*
 * Registers in Awake for both the Foo and Bar test events and writes whichever arrives into its
 * text field, so it reacts to either button of the event test scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class EventSystemTestHandler3 : NexusMonoBehaviour {
    [SerializeField]
    Text textUI;

    public override void Awake()
    {
        AddEvent(EventSystemTestType.Foo);
        AddEvent(EventSystemTestType.Bar);
    }

    public override void HandleEvent(Enum eventType, object param)
    {
        // The cast expects every delivered event to be an EventSystemTestType; the param payload
        // is not read.
        switch((EventSystemTestType)eventType)
        {
            case EventSystemTestType.Foo:
                textUI.text = "Foo received";
                break;
            case EventSystemTestType.Bar:
                textUI.text = "Bar received";
                break;
        }
    }

}
