/**
	\file GameRunningFlag.cs
	\brief Used to control the running-flow in current program.
	\date 03/11/2015
	\class GameRunningFlag
	\note
*/

public class GameRunningFlag : CommonFlag
{
	// single-ton
	private static		GameRunningFlag					sInstance = null;
	/// <summary>
	/// Created on first access. It is not tied to any scene object, so it outlives scene changes.
	/// </summary>
	public static		GameRunningFlag					instance
	{
		get {
			if(sInstance == null)
			{
				sInstance = new GameRunningFlag();
			}
			return sInstance;
		}
	}

	/// <summary>
	/// Each value is a single bit, so several can be set at once. All bits start cleared.
	/// </summary>
	public enum EFlag : int {
		unkown					= 0,
		logicNetConOk			= (1 << 0),	///< ready to use network connection to logic server
		logined					= (1 << 1),	///< login successfully
		downNetConOk			= (1 << 3),	///< ready to use network connection to download server
		chkRifOK				= (1 << 4),	///< resource files checked successfully
		tryingToEstablishNetCon	= (1 << 5),	///< the program is trying to (re)establish a network connection
		phaseJumping			= (1 << 6),	///< we are jumping between game phases
		isNetConEverBeenOk		= (1 << 7),	///< network connection is valid!!
		isRunThisProgramVersionFirstTime
								= (1 << 8), ///< is first time running this version.
	};
	public	GameRunningFlag() : base(0)
	{
	}
}
