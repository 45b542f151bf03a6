/*
 * Drives StateMachine through RecState, a state that appends each callback it receives to a shared
 * list as text. Each test can then compare the exact order of leave and enter calls and the
 * parameters passed to them. Frames run by EngineLoop show which state receives the fixed, normal
 * and late updates.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The state machine the hero, camera, blocks and boss run on, driven through the engine
/// stand-in's frame loop.
/// </summary>
[Collection("Engine")]
public class StateMachineTests
{
	/// <summary>
	/// A null neighbour logs as "-" and a null parameter concatenates as empty text, which is why
	/// expected strings end in two spaces, as in "enter 1 from -  ".
	/// </summary>
	class RecState : IState
	{
		public int id;
		public List<string> log;
		/// <summary>
		/// Runs after the enter line is logged, so a test can call back into the machine from
		/// inside OnEnter.
		/// </summary>
		public System.Action<StateMachine> onEnter;
		public RecState(int id, List<string> log) { this.id = id; this.log = log; }
		public int GetStateID() { return id; }
		public void OnEnter(StateMachine machine, IState prev, object p1, object p2)
		{
			log.Add("enter " + id + " from " + (prev == null ? "-" : prev.GetStateID().ToString()) + " " + p1 + " " + p2);
			if (onEnter != null) onEnter(machine);
		}
		public void OnLeave(IState next, object p1, object p2)
		{
			log.Add("leave " + id + " to " + (next == null ? "-" : next.GetStateID().ToString()) + " " + p1 + " " + p2);
		}
		public void OnUpdate() { log.Add("update " + id); }
		public void OnFixedUpdate() { log.Add("fixed " + id); }
		public void OnLateUpdate() { log.Add("late " + id); }
	}

	[Fact]
	public void SwitchLeavesTheOldStateBeforeEnteringTheNewWithTheParameters()
	{
		EngineLoop.Reset();
		var log = new List<string>();
		StateMachine fsm = new GameObject("fsm").AddComponent<StateMachine>();
		fsm.RegistState(new RecState(1, log));
		fsm.RegistState(new RecState(2, log));

		fsm.SwitchState(1);
		fsm.SwitchState(2, "door", 3f);

		// The leave of 1 comes before the enter of 2, and both receive "door" and 3f, which
		// concatenates as "3".
		Assert.Equal(new[] { "enter 1 from -  ", "leave 1 to 2 door 3", "enter 2 from 1 door 3" }, log);
		Assert.Equal(2, fsm.GetCurState().GetStateID());
		log.Clear();
		EngineLoop.RunFrames(2);
		Assert.Contains("fixed 2", log);
		Assert.Contains("update 2", log);
		Assert.Contains("late 2", log);
	}

	[Fact]
	public void StopStateLeavesAndNoStateRemains()
	{
		EngineLoop.Reset();
		var log = new List<string>();
		StateMachine fsm = new GameObject("fsm").AddComponent<StateMachine>();
		fsm.RegistState(new RecState(1, log));
		fsm.SwitchState(1);

		fsm.StopState();

		// Index 1 because the enter of state 1 is entry 0; stopping logs a leave with no next
		// state and no parameters.
		Assert.Equal("leave 1 to -  ", log[1]);
		Assert.Null(fsm.GetCurState());
		log.Clear();
		EngineLoop.RunFrames(2);
		Assert.Empty(log);
	}

	[Fact]
	public void AStateMaySwitchFromItsOwnOnEnter()
	{
		EngineLoop.Reset();
		var log = new List<string>();
		StateMachine fsm = new GameObject("fsm").AddComponent<StateMachine>();
		var routing = new RecState(3, log);
		// The nested switch passes no parameters, so the leave of 3 and the enter of 2 carry empty
		// ones even though 3 got "door"; the leave is logged after 3's own enter line.
		routing.onEnter = m => m.SwitchState(2);
		fsm.RegistState(routing);
		fsm.RegistState(new RecState(2, log));

		fsm.SwitchState(3, "door", null);

		Assert.Equal(new[] { "enter 3 from - door ", "leave 3 to 2  ", "enter 2 from 3  " }, log);
		Assert.Equal(2, fsm.GetCurState().GetStateID());
	}
}
