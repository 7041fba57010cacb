/*
 * Registers in Awake for the Foo test event only and writes which event arrived into a text field;
 * the Bar branch exists, but this object does not register for Bar.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class EventSystemTestHandler1 : NexusMonoBehaviour {
    [SerializeField]
    Text textUI;

    public override void Awake()
    {
        AddEvent(EventSystemTestType.Foo);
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
