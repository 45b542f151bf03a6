/// <summary>
/// Plain record of one timed-input function. All fields are public and have no range checks.
/// </summary>
public class SuitGameQteFunction
{
	public uint id;
	public byte eqqType;
	public string functionname;
	public uint eqqResponseTime;
	public byte SwipeType;
	public uint HitNormalStart;
	public uint EQTEEnd;
	public uint HitPerfectEnd;
	public byte eqqSlideFail;
	public byte eqqSlideSafe;
	public byte eqqFail;
	public byte eqqSafe;
	public short eqqPerfectStart;
	public short eqqSafeStart;
	public short eqqFireStart;
	public short eqqCoolStart;
	public short eqqFireEnd;
	public short eqqPressDuraTime;
	public short eqqPressPerfectStart;
	public short eqqPressSafeStart;
	public short eqqPressFireStart;
	public short eqqPressCoolStart;
	public short eqqPressFireEnd;
	public string eqqText;
	public SuitGameQteFunction()
	{
	}
}
