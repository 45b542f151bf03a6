/// <summary>
/// Plain record of settings looked up by id. All fields are public and unchecked, and the
/// constructor sets nothing, so numbers start at 0 and strings start as null.
/// </summary>
public class SuitGameQteFunction
{
	public uint id;
	public byte qteType;
	public string functionname;
	public uint responseTime;
	public byte slideDirection;
	public uint slideCoolTime;
	public uint slideFireTime;
	public uint slideSafeTime;
	public byte slideNumPerSec;
	public byte slidePerfectNumPerSec;
	public byte clickNumPerSec;
	public byte clickPerfectNumPerSec;
	public short fastDownFailTime;
	public short fastDownTime;
	public short normalDownTime;
	public short perfectDownTime;
	public short slowDownTime;
	public short pressDuraTime;
	public short fastUpFailTime;
	public short fastUpTime;
	public short normalUpTime;
	public short perfectUpTime;
	public short slowUpTime;
	public string traceShapeName;
	public SuitGameQteFunction()
	{
	}
}
