/*
 * Marks a block's exit. When its own enter trigger fires, it queues a blockEnterDoor event with
 * itself as the first argument, and BlockCtrl uses its m_objComPOut position and direction to
 * place and turn the next block. Awake only logs references left unassigned.
 */
using UnityEngine;

/// <summary>
/// 关卡入口门，仅被角色触发。
/// </summary>
public class BlockEnterDoor : JRActor {
	/// <summary>block，入口门所在block</summary>
    public ABlock m_block;
	/// <summary>block拼接对齐参照transform</summary>
	public Transform m_objComPOut;
	public EBlockRotation direction;
	

	/// <summary>进入时触发判定</summary>
	public ActorTrigger m_enterTrigger;

    public override EActorType GetActorType(){
		return EActorType.blockEnterDoor;
	}
	
	void Awake(){
		if (m_block == null){
            Log.LogError("BlockEnterDoor.Awake: m_block unassigned! Door name=" + name);
        }
		
		if(null == m_objComPOut){
			Log.LogError("BlockEnterDoor::Awake->objComPOut is null! Block name=" +　(null == m_block ? name : m_block.name));
		}
		
		if(m_enterTrigger == null){
            Log.LogError("BlockEnterDoor.Awake: enterTrigger unassigned! Block name=" + (null == m_block ? name : m_block.name));
		}
    }
	
	
	/// <summary>当trigger的OnTrigger事件被触发的时候被调用，而且会向上传递，直到有函数截获handled=true标志或到达根节点</summary>
	public override void OnTrigger(ActorTrigger trigger)  {	
		// Triggers other than m_enterTrigger are ignored.
		if(trigger == m_enterTrigger){
			GameLogic.Instance.QueueEventNow(GameEvent.blockEnterDoor, this, null);
		}
	}
}
