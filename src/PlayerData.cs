/**
	\file PlayerData.cs
	\brief User's game info.
	\date 05/11/2015
	\class PlayerData
	\note 
*/
using System.Collections.Generic;


public class PlayerData : UnityEngine.MonoBehaviour
{
	private	List<SuitHeroData>				heroList;
	
	// single-ton
	private static PlayerData 	sInstance = null;
	public static PlayerData	instance
	{
		get {return sInstance;}
	}
	public static bool			isValid
	{
		get {return sInstance != null;}
	}
	
	/// <summary>
	/// Creates the empty list here so that Start can add to it; Hero stays null until Start runs.
	/// </summary>
	void Awake()
	{
		sInstance = this;
		heroList = new List<SuitHeroData>();
	}
	void Start()
	{
		// Builds the only hero from record 0 of the hero table and makes it the current hero.
		SuitHeroData hero = new SuitHeroData( TableData.Single.GetHeroDataTable.GetRecord(0) );
		heroList.Add( hero );
		
		m_Hero = hero;
	}
	
	SuitHeroData						m_Hero;
	public SuitHeroData Hero
	{
		get {return m_Hero;}
	}
	
	/// <summary>
	/// Returns 0 while no hero is set.
	/// </summary>
	public	uint GetAttack()
	{
		return (m_Hero == null) ? 0 : m_Hero.GetAttack();
	}
	public	uint GetDefense()
	{
		return (m_Hero == null) ? 0 : m_Hero.GetDefense();
	}
}
