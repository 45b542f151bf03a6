using UnityEngine;

/// <summary>
/// Object position to UI position on screen
///	using for HP bar above hero
/// </summary>
public class ObjPosToUIPos : MonoBehaviour
{
	private Transform	m_trTransform;
	public Transform	target;
	public Camera		sceneCamera;
	
	void Awake()
	{	
		m_trTransform = gameObject.transform;
	}
	
	/// <summary>
	/// Runs in LateUpdate so the label follows the target's position after its movement for the
	/// frame.
	/// </summary>
	void LateUpdate()
	{		
		if(target != null && sceneCamera != null)
		{			
            Vector3 pos = sceneCamera.WorldToScreenPoint(target.transform.position);
			Vector3 p1 = sceneCamera.worldToCameraMatrix * target.transform.position;
            pos.z = 0.0f;
            // Moves the origin from the bottom-left corner to the screen centre. On 1280x720,
            // point (640, 360) becomes (0, 0). The result suits a parent centred on screen with
            // one unit per pixel.
            pos.x -= Screen.width * 0.5f;
            pos.y = pos.y - Screen.height * 0.5f;
			m_trTransform.localPosition = pos;
		}
	}	
}
