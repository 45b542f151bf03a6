using System.Collections.Generic;								// List<>

/// <summary>
/// Plain record for one timed-input boss scene. All fields are public and unchecked, and
/// qteResIDs starts empty.
/// </summary>
public class SuitGameBossQte
{
	public uint id;
	public star_def.QTESECTION_TYPE sectionType;
	public uint nextTeamMid;
	public uint nextTeamHigh;
	public uint nextTeamLow;
	public uint damageMid;
	public uint damageHigh;
	public uint damageLow;
	public uint bossleavingstopmiddle;
	public uint bossleavingstopright;
	public uint bossleavingresult;
	public bool attackBoss;
	public uint checkinHP;
	
	public uint checkinTeamID;
	
	public string killAnim;
	public string escapeAnim;
	public bool isKO;
	public List<uint> qteResIDs = new List<uint>();
	
	public bool reduceHeroHP = false;
	public uint failTeamID;
	
	public string deadAnim;
	public SuitGameBossQte()
	{
	}
}
