/// <summary>
/// Wraps one hero table row and reads its starting health, attack and defense. The id constructor
/// logs an error when the row is missing, and every getter then returns 1.
/// </summary>
public class SuitHeroData
{
	private	star_def.ResHeroData 					heroData;
	
	public SuitHeroData( uint heroId )
	{
		heroData = TableData.Single.GetHeroData( heroId );
		if(heroData == null)
		{
			Log.LogError( "SuitHeroData::SuitHeroData->find heroid error. not found" );
		}
	}
	public SuitHeroData( star_def.ResHeroData item )
	{
		heroData = item;
	}
	
	public	uint GetHealth()
	{
		return (uint)( heroData == null ? 1 : heroData.wInitHealth );
	}
	public	uint GetAttack()
	{
		return (uint)( heroData == null ? 1 : heroData.wInitAttack );
	}
	public	uint GetDefense()
	{
		return (uint)( heroData == null ? 1 : heroData.wInitDefense );
	}
}
