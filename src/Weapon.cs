using UnityEngine;

public class Weapon : MonoBehaviour {
		
	public string m_typeName = string.Empty;
	
	/// <summary>
	/// Seconds between shots, set by subclasses and read by WeaponManager.
	/// </summary>
	protected float  m_BulletInterval;//射击间隔
	
	public float GetBulletInterval()
	{
		return m_BulletInterval;
	}

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	/// <summary>
	/// The base weapon fires nothing. Subclasses supply the shot.
	/// </summary>
	public virtual void Fire()
	{
	}
}
