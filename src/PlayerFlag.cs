/**
	\file PlayerFlag.cs
	\class PlayerFlag
	\note Player Status(Abnormal, Active i.e.)
*/

public class PlayerFlag : CommonFlag
{
	// single-ton
	private static PlayerFlag		sInstance = null;
	/// <summary>
	/// Created on first access, so this never returns null.
	/// </summary>
	public static PlayerFlag		instance
	{
		get {
			if(sInstance == null)
			{
				sInstance = new PlayerFlag();
			}
			return sInstance;
		}
	}
	public	PlayerFlag() : base(0)
	{	
	}
	/// <summary>
	/// True when either the HuDun bit or the JiuWei bit is set; ReduceHP uses it to skip damage.
	/// </summary>
	public  bool isInvincible () {
		if(sInstance.hasFlag ((uint)PFlag.HuDun) ||
			sInstance.hasFlag ((uint)PFlag.JiuWei))
			return true;
		return false;
	}
	
	/// <summary>
	/// Each value is a single bit, so several states can be set at once.
	/// </summary>
	public enum PFlag : int
	{
		unkown					= 0,
		Flying					= (1 << 0),
		Magnet					= (1 << 1),
		BigJump					= (1 << 2),
		DoubleScore				= (1 << 3),
		FastMoving				= (1 << 4),
		HuDun					= (1 << 5),
		JiuWei				    = (1 <<6),
	};
}
