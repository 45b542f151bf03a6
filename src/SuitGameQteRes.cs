using System.Collections.Generic;

/// <summary>
/// Plain record. All four id lists start empty, never null.
/// </summary>
public class SuitGameQteRes
{
	public uint recordid;
	public string filename;
	public string title;
	public byte qtetype;
	public int basenum;
	public int differenum;
	public int limitnum;
	
	public List<uint> playeridan = new List<uint> ();
	public List<uint> playeridlist = new List<uint> ();
	public List<uint> otherplayeridlist = new List<uint> ();
	public List<uint> failfunctionlist = new List<uint>();
	
	public SuitGameQteRes()
	{
	}
}
