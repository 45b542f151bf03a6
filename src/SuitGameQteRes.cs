/*
 * Plain record with public, unchecked fields; its four id and score lists start empty, and the
 * other fields default to 0 or null.
 */
using System.Collections.Generic;

public class SuitGameQteRes
{
	public uint id;
	public string preAnim;
	public string qteAnim;
	public byte maxFailCount;
	public int passScore;
	public int goodScore;
	public int perfectScore;
	
	public List<uint> functionIDs = new List<uint> ();
	public List<uint> coolScores = new List<uint> ();
	public List<uint> fireScores = new List<uint> ();
	public List<uint> safeScores = new List<uint>();
	
	public SuitGameQteRes()
	{
	}
}
