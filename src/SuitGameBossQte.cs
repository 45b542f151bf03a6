using System.Collections.Generic;								// List<>

/// <summary>
/// Plain record for one timed-input boss scene. All fields are public and unchecked, and
/// jueseshiblist starts empty.
/// </summary>
public class SuitGameBossQte
{
	public uint record;
	public star_def.QTESECTION_TYPE type;
	public uint botaindelay;
	public uint bossentranceid;
	public uint entrancetrigger;
	public uint botaingotowhere;
	public uint bossleavingid;
	public uint bossleavingstopleft;
	public uint bossleavingstopmiddle;
	public uint bossleavingstopright;
	public uint bossleavingresult;
	public bool isusepl;
	public uint diescenefunc;
	
	public uint qtecountdown;
	
	public string qtescene01;
	public string winscene01;
	public bool isstopbg;
	public List<uint> jueseshiblist = new List<uint>();
	
	public bool isuseduietescene = false;
	public uint bosslevel;
	
	public string remark;
	public SuitGameBossQte()
	{
	}
}
