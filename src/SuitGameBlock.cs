using System.Collections.Generic;

/// <summary>
/// Plain block record. blockpath starts as an empty string and the id lists start empty.
/// </summary>
public class SuitGameBlock
{
	public uint 					record;
	public uint 					obstacletype;
	public string 					blockpath = string.Empty;
	
	public List<uint> 				stepitemidlist = new List<uint>();
	public List<uint> 				obstacleitemidlist = new List<uint>();
	public List<short> 				stageitemidlist = new List<short>();
	
	public SuitGameBlock()
	{
	}
}
