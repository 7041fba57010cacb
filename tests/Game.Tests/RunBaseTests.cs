using System;
using System.Collections.Generic;
using SBRunGame;
using UnityEngine;
using Xunit;

public class RunBaseTests : SceneTest
{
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
        leaver.AddSubject(subject);
        leaver.AddSubject(subject);
        stayer.AddSubject(subject);
        subject.AddObserver(stayer);

        subject.Notify(SystemMsg.onSceneLoad, null);
        subject.Notify(SystemMsg.onGoToHome, null);

        Assert.Equal(new Enum[] { SystemMsg.onSceneLoad }, leaver.received);
        Assert.Equal(new Enum[] { SystemMsg.onSceneLoad, SystemMsg.onGoToHome }, stayer.received);
    }

    [Fact]
    public void ReleaseUnhooksTheObserverFromEverySubject()
    {
        var first = new SBRunSubjectBase();
        var second = new SBRunObjectBase();
        var listener = new Listener();
        listener.AddSubject(first);
        listener.AddSubject(second);

        listener.Release();
        first.Notify(SystemMsg.onSceneLoad, null);
        second.Notify(SystemMsg.onSceneLoad, null);

        Assert.Empty(listener.received);
    }

    [Fact]
    public void SystemReleasesOnceAndOnlyAfterInitialize()
    {
        var untouched = new GameObject("Untouched").AddComponent<CountingSystem>();
        UnityEngine.Object.DestroyImmediate(untouched.gameObject);
        Assert.Equal(0, untouched.releases);

        var system = new GameObject("System").AddComponent<CountingSystem>();
        var subject = new SBRunSubjectBase();
        system.Initialize();
        system.AddSubject(subject);
        UnityEngine.Object.DestroyImmediate(system.gameObject);
        system.Release();

        Assert.Equal(2, system.releases);
        var listener = new Listener();
        subject.AddObserver(listener);
        subject.Notify(SystemMsg.onSceneLoad, null);
        Assert.Single(listener.received);
    }
}
