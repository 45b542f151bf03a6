using System.Collections.Generic;

/**
	\file SuitGamePloy.cs
	\brief use to present every stage in the game, it will has the blocks to use in each game stage;
	\class SuitGamePloy
	\date 11/27/2015
*/

public class SuitGamePloy
{
	/// <summary>
	/// One stage in a region's list. The lists start empty and are returned by reference, so
	/// callers fill them in place.
	/// </summary>
	private uint			record;
	private	List<short>		blockGroupList	= new List<short>();
	private List<short>		weightList		= new List<short>();
	
	public SuitGamePloy()
	{
	}
	
	public	uint Record
	{
		get {return record;}
		set {record = value;}
	}
	public	List<short> lstBlockGroup
	{
		get {return blockGroupList;}
	}
	public List<short> lstWeight
	{
		get {return weightList;}
	}
}

/// <summary>
/// Plain record with public fields and no checks. Its lists start empty.
/// </summary>
public class SuitBlockPloy
{
	public uint							tag;
	public bool							bossAppear;
	public List<uint>					listBlockID		= new List<uint>();
	public List<short>					listBlockWeight	= new List<short>();
	
	public SuitBlockPloy(){
	}
}
