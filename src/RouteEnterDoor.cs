using UnityEngine;
using System.Collections.Generic;

public class RouteEnterDoor : JRActor {	
	/// <summary>进入时触发判定</summary>
	public ActorTrigger m_enterTrigger;
	//动作类型，用于切换狗仔状态
	public RouteType routeType;
	/// <summary>
	/// Bit mask tested against the hero armor type; a route activates only when they share a bit.
	/// </summary>
	public int Pivot;//跳过那些ｐｉｖｏｔ
	
	public GameObject mFlyEffect;//隧道特效
	
	// 所有模组的routeTransforms用于生成所有模组的路线点
	// routePointsArray用于运行时动态计算得到的路线点
	public Vector3[] routePointsArray;
	
	///路线点，运行时用Transform路径点生成用于iTween的参数值
	public List<Transform> routeTransforms;
	
	public float currBlockLength = 0.0f;
	
	public float routeXOffset = 0.0f;
	
	// Used by PanelData
	public float velocity = 25f;
	public float fVelocityPlus = 20;
	public float timeOffset = 1f;
	/// <summary>Lanes (Hero.Lane bits) the hero may change to while on this route.</summary>
	public int laneMask = Hero.powerUpAllSwitch;
	
	//----------

	public override EActorType GetActorType(){
		return EActorType.routeEnterDoor;
	}
	
	public override void OnTrigger(ActorTrigger trigger){			
		if(trigger == m_enterTrigger){
			Debug.Log("routeType == RouteType.noGravityRoute ");
			
			Hero hero = GameCtrl.Instance.hero;
			
			// A hero already routing does not restart a route.
			if(hero.GetCurState().GetStateID() != HeroState.Routing){
				bool isActivateRoute = true;	//是否可激活
				
				if(isActivateRoute){
					int flyItemType;
					
					// If the armor has any bit of EFLY_ALL_MASK, the full mask is used so any
					// Pivot bit matches.
					if(((int)EFlyItem.EFLY_ALL_MASK & (int)hero.mArmorType) != 0){
						flyItemType = (int)EFlyItem.EFLY_ALL_MASK;
					}
					else{
						flyItemType = (int)hero.mArmorType;
					}
					
					isActivateRoute &= ((flyItemType & Pivot) != 0);
				}
				
				if(isActivateRoute){
					// Fly goes to RoutingFly; no-gravity routes use NoGravityRouting, the rest Routing.
					if (hero.GetCurState().GetStateID() == HeroState.Fly){
						hero.SwitchState(HeroState.RoutingFly, this, null);
					}
					else if(routeType == RouteType.noGravityRoute){
						hero.SwitchState(HeroState.NoGravityRouting, this, null);
					}
					else{
						hero.SwitchState(HeroState.Routing, this, null);
					}
				}	
			}
		}
	}
	
	//为怪物生成的有轨迹的地面路线
	public void GenerateRoute()
	{
		// 对path进行二次操作
		List<Vector3> pathPoints = new List<Vector3>();
		for (int i = 0; i < routeTransforms.Count; i++)
		{
			pathPoints.Add(routeTransforms[i].position);
		}
		
		// 生成动态系统针对怪物的routePoints
		if (pathPoints.Count > 1)
		{
			// 速度和帧数应相关
			Vector3[] insertPoints = new Vector3[pathPoints.Count + 2];
			
			// 把需要的点放在中间
			System.Array.Copy(pathPoints.ToArray(), 0, insertPoints, 1, pathPoints.Count);
			// 为了平滑地插值，应该提前布点
			insertPoints[0] = insertPoints[1] + (insertPoints[1] - insertPoints[2]);
			insertPoints[insertPoints.Length-1] = insertPoints[insertPoints.Length-2] + (insertPoints[insertPoints.Length-2] - insertPoints[insertPoints.Length-3]);
			
			
			this.routePointsArray = insertPoints;
		}
		else{
			// With fewer than two route points there is no route: the array is cleared rather than
			// kept from an earlier use.
			Log.LogError("RouteEnterDoor.GenerateRoute: routePointNames.Count " + routeTransforms.Count);
			this.routePointsArray = null;
		}
	}
	
	
	/// <summary>
	/// Length of the route: the polyline through its points, the padded end points left out.
	/// </summary>
	public float RouteLength{
		get{
			float length = 0.0f;
			for (int i = 2; i < routePointsArray.Length - 1; i++)
			{
				length += Vector3.Distance(routePointsArray[i - 1], routePointsArray[i]);
			}
			return length;
		}
	}
	
	public float InvRouteLength{
		get{
			return 1.0f / RouteLength;
		}
	}
	
	//路线类型
	public enum RouteType{
		mainRoute,
		noGravityRoute,
	}
}
