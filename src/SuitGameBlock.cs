using System.Collections.Generic;

/// <summary>
/// Plain block record. prefabName starts as an empty string and the id lists start empty.
/// </summary>
public class SuitGameBlock
{
	public uint 					id;
	public uint 					obstacletype;
	public string 					prefabName = string.Empty;
	
	public List<uint> 				listBoss = new List<uint>();
	public List<uint> 				levelConfigArr = new List<uint>();
	public List<short> 				levelConfigWeightArr = new List<short>();
	
	public SuitGameBlock()
	{
	}
}
