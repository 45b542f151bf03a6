/**
	\file OptionSetting.cs
	\brief The runtime-writable option setting used by corutine.
	\date 03/11/2015
	\class OptionSetting
	\note 
*/

public class OptionSetting  : EventDispatcher
{
	/// <summary>
	/// Starts false; the isBgmOn setter queues SYS_VOLUME_SET only when the value actually changes.
	/// </summary>
	private bool				flagIsBgmOn = false;
	private float				musicEffVol = 1.0f;
	
	// single-ton
	private static OptionSetting	sInstance = null;
	public static OptionSetting	instance
	{
		get {return sInstance;}
	}
	//
	public static bool			isValid
	{
		get {return sInstance != null;}
	}
	/// <summary>
	/// instance stays null until this Awake runs.
	/// </summary>
	public void	Awake()
	{
		sInstance = this;
		SetDispatcherPriority( 0 );
	}
	/// <summary>
	/// Attaches as a dispatcher only if LogicCore exists; OnDestroy detaches under the same check.
	/// </summary>
	private void Start()
	{
		if(LogicCore.IsExist)
			LogicCore.Instance.AttachDispatcherNow(this);
	}
	void	OnDestroy()
	{
		if(LogicCore.IsExist)
			LogicCore.Instance.DetachDispatcherNow(this);
	}
	
	public bool	isBgmOn
	{
		get {return flagIsBgmOn;}
		set {
			if(value != flagIsBgmOn)
			{
				flagIsBgmOn = value;
				QueueEvent((uint)GameEvent.SYS_VOLUME_SET, flagIsBgmOn );
			}
		}
	}
	// max 1.0f
	public float	MusicVolume
	{
		get {return musicEffVol;}
		// Values above 1 are clamped to 1 before the comparison, and values below 0 pass through;
		// the event is queued only when the float comparison finds a change.
		set {
			if(value > 1.0f)
			{
				value = 1.0f;
			}
			if( false == MathUtilLite.IsEqualFloat( musicEffVol, value ))
			{
				musicEffVol = value;
				QueueEvent((uint)GameEvent.SYS_MUSICVOLUME_SET, musicEffVol );
			}
		}
	}
}
