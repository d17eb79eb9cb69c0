/*
 * A state machine keyed by T in which each state has optional start, update and complete
 * callbacks. SetState completes the current state before starting the new one, Update runs only
 * the current state's update, and Clear drops every state without calling any callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class StateMachine<T>
{
    private class State
    {
        private readonly Action startAct;
        private readonly Action updateAct;
        private readonly Action completeAct;

        public State(Action start = null, Action update = null, Action complete = null)
        {
            // Missing callbacks become empty actions, so Start, Update and Complete need no null
            // checks.
            startAct = start ?? (() => { });
            updateAct = update ?? (() => { });
            completeAct = complete ?? (() => { });
        }

        public void Start() { startAct(); }

        public void Update() { updateAct(); }

        public void Complete() { completeAct(); }
    }

    State crntState;
    Dictionary<T, State> stateTable = new Dictionary<T, State>();

    public void Add(T key, Action start = null, Action update = null, Action complete = null)
    {
        stateTable.Add(key, new State(start, update, complete));
    }

    public void SetState(T key)
    {
        if (crntState != null)
        {
            crntState.Complete();
        }

        // An unknown key throws here, after the old state's Complete has already run.
        crntState = stateTable[key];
        crntState.Start();
    }

    public T GetState()
    {
        // This is a reverse lookup by reference, and First throws when no state is current.
        var key = stateTable.First(x => x.Value == crntState).Key;

        return key;
    }

    public void Update()
    {
        if (crntState == null)
        {
            return;
        }

        crntState.Update();
    }

    public void Clear()
    {
        stateTable.Clear();
        crntState = null;
    }
}
