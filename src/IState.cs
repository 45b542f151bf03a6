/// <summary>
/// One state of a StateMachine, known to it by GetStateID.
/// </summary>
public interface IState
{
	int GetStateID();
	void OnEnter(StateMachine machine, IState prevState, object param1, object param2);
	void OnLeave(IState nextState, object param1, object param2);
	void OnUpdate();
	void OnFixedUpdate();
	void OnLateUpdate();
}
