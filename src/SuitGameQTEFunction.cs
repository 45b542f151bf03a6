/// <summary>
/// Plain record of one timed-input function. All fields are public and have no range checks.
/// </summary>
public class SuitGameQteFunction
{
	public uint recordid;
	public byte ftype;
	public string functionname;
	public uint parameter1;
	public byte beginorend;
	public uint effectid;
	public uint delaysecond;
	public uint soundid;
	public byte monstertype;
	public byte fpscale;
	public byte fmovescale;
	public byte fgameinfo;
	public short fspeedscale;
	public short fmovespeed;
	public short fdevation;
	public short fheight;
	public short fposz;
	public short fposx;
	public short fpoint;
	public short fscoreidfunction;
	public short fhelptype;
	public short fscorepara;
	public short fextrapara;
	public string strbaseurl;
	public SuitGameQteFunction()
	{
	}
}
