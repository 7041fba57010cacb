using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A timer on the room's clock: every tickTime it calls onTickTimeListener with percent (0 to 100
/// of the current loop); at the end of each loop of finishTime seconds it calls
/// onFinishTimeListener and starts the next; it stops after loop loops (0 runs on) or on Remove.
/// </summary>
public class SBRunGameTimeEventObject
{
    static List<SBRunGameTimeEventObject> timers = new List<SBRunGameTimeEventObject>();

    public float finishTime;
    public int loop = 1;
    public float tickTime;
    public Action onTickTimeListener;
    public float percent;
    public Action onFinishTimeListener;

    float elapsedTime;
    float elapsedTickTime;
    int finishedLoops;

    public static SBRunGameTimeEventObject Delay(float seconds, Action onFinish)
    {
        var timer = new SBRunGameTimeEventObject { finishTime = seconds, onFinishTimeListener = onFinish };
        timer.Start();
        return timer;
    }

    public void Start()
    {
        elapsedTime = 0;
        elapsedTickTime = 0;
        finishedLoops = 0;
        percent = 0;
        if (!timers.Contains(this)) timers.Add(this);
        Updater.Run();
    }

    public void Remove()
    {
        timers.Remove(this);
    }

    void Tick(float deltaTime)
    {
        elapsedTime += deltaTime;
        percent = finishTime > 0 ? Mathf.Min(elapsedTime / finishTime, 1) * 100 : 100;
        if (tickTime > 0)
        {
            for (elapsedTickTime += deltaTime; elapsedTickTime >= tickTime; elapsedTickTime -= tickTime)
            {
                if (onTickTimeListener != null) onTickTimeListener();
            }
        }

        if (elapsedTime < finishTime) return;

        if (onFinishTimeListener != null) onFinishTimeListener();
        elapsedTime = 0;
        elapsedTickTime = 0;
        if (loop > 0 && ++finishedLoops >= loop) Remove();
    }

    sealed class Updater : MonoBehaviour
    {
        static Updater instance;

        public static void Run()
        {
            if (instance == null)
            {
                var go = new GameObject("SBRunGameTimeEventObject");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<Updater>();
            }
        }

        void Update()
        {
            foreach (var timer in timers.ToArray())
            {
                if (timers.Contains(timer)) timer.Tick(SBRunGameManager.Room.smoothDeltaTime);
            }
        }
    }
}
