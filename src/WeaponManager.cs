using UnityEngine;

public class WeaponManager : MonoBehaviour 
{
	public Weapon m_CurWeapon;
	private  float m_shotTimer= 0f;
	public bool isShootting=false;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The timer runs even while not shooting, so the first shot after isShootting turns on can
		// come at once.
		m_shotTimer += Time.deltaTime;

		// The timer must strictly exceed the interval.
		if (isShootting && m_shotTimer > m_CurWeapon.GetBulletInterval())
		{
			m_CurWeapon.Fire();
			// The leftover past the interval is dropped, so shots are spaced by at least the
			// interval.
			m_shotTimer = 0f;
		}
	}
}
