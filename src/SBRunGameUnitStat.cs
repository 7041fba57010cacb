using System;
using System.Collections.Generic;

/// <summary>
/// A unit's stats.
/// </summary>
[Serializable]
public class SBRunGameUnitStatStruct
{
    public float move_speed;
    public float fever_speed;
}

/// <summary>
/// A stat forced to a value by a sender, over what the unit's stats say.
/// </summary>
public class SBRunGameForceUnitStatStruct
{
    public string name;
    public float value;
    public object sender;
    public string senderName;
}

/// <summary>
/// A unit's stats as summed (sumUnitStat) and as they stand now (currentUnitStat): the sum with
/// each forced stat replacing the field of its name. A sender forces a name once; its new value
/// replaces its old one at once.
/// </summary>
public class SBRunGameUnitStatObject
{
    SBRunGameUnitStatStruct sum = new SBRunGameUnitStatStruct();

    List<SBRunGameForceUnitStatStruct> forceUnitStats = new List<SBRunGameForceUnitStatStruct>();

    public SBRunGameUnitStatStruct currentUnitStat { get; private set; }

    public SBRunGameUnitStatStruct sumUnitStat
    {
        get { return sum; }
        set
        {
            sum = value ?? new SBRunGameUnitStatStruct();
            UpdateCurrentUnitStat();
        }
    }

    public SBRunGameUnitStatObject()
    {
        UpdateCurrentUnitStat();
    }

    public void AddForceUnitStat(SBRunGameForceUnitStatStruct forceUnitStat)
    {
        forceUnitStats.RemoveAll(force => force.name == forceUnitStat.name && force.sender == forceUnitStat.sender);
        forceUnitStats.Add(forceUnitStat);
        UpdateCurrentUnitStat();
    }

    public void SubForceUnitStat(string name)
    {
        forceUnitStats.RemoveAll(force => force.name == name);
        UpdateCurrentUnitStat();
    }

    void UpdateCurrentUnitStat()
    {
        var current = new SBRunGameUnitStatStruct { move_speed = sum.move_speed, fever_speed = sum.fever_speed };
        foreach (var force in forceUnitStats)
        {
            typeof(SBRunGameUnitStatStruct).GetField(force.name).SetValue(current, force.value);
        }
        currentUnitStat = current;
    }
}

/// <summary>
/// What a unit may not do now.
/// </summary>
public class SBRunGameUnitNoUseSwitchObject
{
    public class NoUseSwitch
    {
        public bool isNoPathSwitchCancel;
        public bool isNoMove;
    }

    public NoUseSwitch currentNoUseSwitch = new NoUseSwitch();
}

public static class SBRunPartsObjectUtils
{
    public static bool IsUnitState(SBBaseUnitController unit, SBBaseUnitController.STATUS status)
    {
        return (unit._Status & status) == status;
    }
}

/// <summary>
/// The last positions of a unit, drawn as a line in debug builds.
/// </summary>
public class DebugDrawLineMovePositionList
{
    const int MaxCount = 200;

    List<UnityEngine.Vector3> positions = new List<UnityEngine.Vector3>();

    public UnityEngine.Color pathColor = UnityEngine.Color.white;
    public UnityEngine.Color pointColor = UnityEngine.Color.red;

    public void AddPosition(UnityEngine.Vector3 position)
    {
        positions.Add(position);
        if (positions.Count > MaxCount) positions.RemoveAt(0);
    }

    public void DoShowDrawLine()
    {
        for (int i = 1; i < positions.Count; ++i)
        {
            Debug.DrawLine(positions[i - 1], positions[i], pathColor);
            Debug.DrawLine(positions[i], positions[i] + UnityEngine.Vector3.up * 0.1f, pointColor);
        }
    }
}
