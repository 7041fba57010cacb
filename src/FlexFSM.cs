using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A state machine over states keyed by enum values. The current state gets OnEnter when it is
/// changed to, Act on every UpdateFSM once the machine is activated, and OnExit when it is left.
/// </summary>
public class FlexFSM
{
    GameObject owner;

    Dictionary<Enum, FlexState> states = new Dictionary<Enum, FlexState>();

    FlexState currentState;

    bool isActive;

    public FlexFSM(GameObject owner)
    {
        this.owner = owner;
    }

    public void AddState(Enum key, FlexState state)
    {
        state.fsm = this;
        states[key] = state;
    }

    public void ChangeState(Enum key)
    {
        if (currentState != null) currentState.OnExit(owner);
        currentState = states[key];
        currentState.OnEnter(owner);
    }

    public void Activate()
    {
        isActive = true;
    }

    public void UpdateFSM()
    {
        if (isActive && currentState != null) currentState.Act(owner);
    }
}

/// <summary>
/// A state of a FlexFSM; fsm is the machine it was added to.
/// </summary>
public class FlexState
{
    public FlexFSM fsm;

    public virtual void OnEnter(GameObject owner)
    {
    }

    public virtual void Act(GameObject owner)
    {
    }

    public virtual void OnExit(GameObject owner)
    {
    }

    protected void ChangeState(Enum key)
    {
        fsm.ChangeState(key);
    }
}
