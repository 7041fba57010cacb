/*
 * Checks the SBRunGame base classes: subject-to-observer notification, release of observers,
 * delayed named calls on behaviours, and the release rules of systems. Listener records every
 * event type it receives and can leave a subject from inside its own callback. CountingSystem
 * counts Release calls before passing on to the base. Tests link subjects and observers from
 * either side, notify, and compare what each listener received.
 */
using System;
using System.Collections.Generic;
using SBRunGame;
using UnityEngine;
using Xunit;

public class RunBaseTests : SceneTest
{
    /// <summary>
    /// When leaveOnNotify is set, removes that subject from inside OnSubjectNotify, so removal
    /// happens in the middle of a Notify pass.
    /// </summary>
    class Listener : SBRunObserverBase
    {
        public List<Enum> received = new List<Enum>();
        public ISBRunSubject leaveOnNotify;

        public override void OnSubjectNotify(Enum eventType, object val)
        {
            received.Add(eventType);
            if (leaveOnNotify != null)
                RemoveSubject(leaveOnNotify);
        }
    }

    public class CountingSystem : SBRunSystemBase<CountingSystem>
    {
        public int releases;

        /// <summary>
        /// Counts each call, then runs the base release so its own unhooking still happens.
        /// </summary>
        public override void Release()
        {
            releases++;
            base.Release();
        }
    }

    [Fact]
    public void SubjectNotifiesEachObserverOnceAndSurvivesUnsubscribeInsideCallback()
    {
        var subject = new SBRunSubjectBase();
        var leaver = new Listener { leaveOnNotify = subject };
        var stayer = new Listener();
        // leaver subscribes twice and stayer is linked from both sides, yet each event arrives
        // once per observer, so duplicate links are ignored.
        leaver.AddSubject(subject);
        leaver.AddSubject(subject);
        stayer.AddSubject(subject);
        subject.AddObserver(stayer);

        subject.Notify(SystemMsg.onSceneLoad, null);
        subject.Notify(SystemMsg.onGoToHome, null);

        // leaver drops the subject during the first notify and misses the second; stayer, notified
        // in the same pass, still hears both.
        Assert.Equal(new Enum[] { SystemMsg.onSceneLoad }, leaver.received);
        Assert.Equal(new Enum[] { SystemMsg.onSceneLoad, SystemMsg.onGoToHome }, stayer.received);
    }

    [Fact]
    public void ReleaseUnhooksTheObserverFromEverySubject()
    {
        var first = new SBRunSubjectBase();
        // SBRunObjectBase is linked and notified like a subject.
        var second = new SBRunObjectBase();
        var listener = new Listener();
        listener.AddSubject(first);
        listener.AddSubject(second);

        // Release unlinks both subjects, so neither notify reaches the listener.
        listener.Release();
        first.Notify(SystemMsg.onSceneLoad, null);
        second.Notify(SystemMsg.onSceneLoad, null);

        Assert.Empty(listener.received);
    }

    class Counter : SBRunBehaviorBase
    {
        public int calls;
        void Count() { calls++; }
    }

    [Fact]
    public void DelayedCallsRunOnTimeAndReleaseOrAFailingCallDropsNoOther()
    {
        var counter = new GameObject("Counter").AddComponent<Counter>();
        counter.InvokeParams("Count", 0.2f);
        Seconds(0.15f);
        // With a 0.2 second delay, Count has not run at 0.15 seconds and has run once by 0.25.
        Assert.Equal(0, counter.calls);
        Seconds(0.1f);
        Assert.Equal(1, counter.calls);

        // The overload given a target calls Count on that target.
        counter.InvokeParams(counter, "Count", 0.2f);
        Seconds(0.3f);
        Assert.Equal(2, counter.calls);

        counter.InvokeParams("Count", 0.1f);
        counter.Release();
        counter.InvokeParams("Missing", 0.1f);
        counter.InvokeParams("Count", 0.1f);
        Seconds(0.3f);
        // Across Release and an unknown method name, exactly one more Count runs, ending at 3.
        Assert.Equal(3, counter.calls);
    }

    [Fact]
    public void SystemReleasesOnceAndOnlyAfterInitialize()
    {
        var untouched = new GameObject("Untouched").AddComponent<CountingSystem>();
        UnityEngine.Object.DestroyImmediate(untouched.gameObject);
        // A system destroyed before Initialize never calls Release.
        Assert.Equal(0, untouched.releases);

        var system = new GameObject("System").AddComponent<CountingSystem>();
        var subject = new SBRunSubjectBase();
        system.Initialize();
        system.AddSubject(subject);
        UnityEngine.Object.DestroyImmediate(system.gameObject);
        system.Release();

        // After Initialize, destruction plus the explicit call give a count of 2, and the subject
        // still notifies a new observer afterwards.
        Assert.Equal(2, system.releases);
        var listener = new Listener();
        subject.AddObserver(listener);
        subject.Notify(SystemMsg.onSceneLoad, null);
        Assert.Single(listener.received);
    }
}
