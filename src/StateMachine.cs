using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs one of its registered states at a time: Update, FixedUpdate and LateUpdate drive the
/// current state. A state may switch to another from inside its own OnEnter or OnFixedUpdate.
/// </summary>
public class StateMachine : MonoBehaviour
{
	private Dictionary<int, IState> m_states = new Dictionary<int, IState>();
	private IState m_curState = null;

	/// <summary>
	/// Keyed by the state's id; a second state with the same id replaces the first.
	/// </summary>
	public void RegistState(IState state)
	{
		m_states[state.GetStateID()] = state;
	}

	/// <summary>
	/// The old state leaves first (OnLeave gets the new state and the parameters), then the new
	/// state enters (OnEnter gets this machine, the old state and the same parameters). The new
	/// state is current before its OnEnter runs, so a switch made there wins. An id with no
	/// registered state is logged and changes nothing.
	/// </summary>
	public void SwitchState(int id, object p1 = null, object p2 = null)
	{
		IState newState = null;
		if (!m_states.TryGetValue(id, out newState))
		{
			Debug.LogError("StateMachine.SwitchState: no state " + id + " in " + name);
			return;
		}
		IState oldState = m_curState;
		if (oldState != null)
		{
			oldState.OnLeave(newState, p1, p2);
		}
		m_curState = newState;
		newState.OnEnter(this, oldState, p1, p2);
	}

	/// <summary>
	/// Leaves the current state; until the next switch there is none and GetCurState gives null.
	/// </summary>
	public void StopState()
	{
		IState oldState = m_curState;
		m_curState = null;
		if (oldState != null)
		{
			oldState.OnLeave(null, null, null);
		}
	}

	public IState GetCurState()
	{
		return m_curState;
	}

	public virtual void Update()
	{
		if (m_curState != null)
		{
			m_curState.OnUpdate();
		}
	}

	public virtual void FixedUpdate()
	{
		if (m_curState != null)
		{
			m_curState.OnFixedUpdate();
		}
	}

	public virtual void LateUpdate()
	{
		if (m_curState != null)
		{
			m_curState.OnLateUpdate();
		}
	}
}
