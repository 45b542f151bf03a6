/*
 * Weapon that, on each Fire, spawns one Bullet rigidbody at every smooth point and gives it a
 * velocity along this object's forward axis scaled by Speed.
 */
using UnityEngine;

public class WeaponNormal : Weapon 
{
	private const int SmoothPointCount = 1;
	public Rigidbody Bullet;
	public Transform[] SmoothPoint = new Transform[SmoothPointCount];
	public float   Speed;
	private WeaponNormal()
	{
		m_BulletInterval = 0.1f; //不小于0.1
		m_typeName = "Normal";
	}
	// Use this for initialization
	void Start () 
	{	
		 Debug.Log(Bullet);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public override void Fire()
	{
		for(int i =0;i < SmoothPointCount;++i)
		{
	    	Rigidbody instanceBullet =(Rigidbody) Instantiate(Bullet,SmoothPoint[i].position,SmoothPoint[i].rotation);

			// Local forward times Speed is turned into world space, so Speed 20 gives 20 units per
			// second along the weapon's facing.
			instanceBullet.velocity = transform.TransformDirection(Vector3.forward*Speed);
		}
	}
}
