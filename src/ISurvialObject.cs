/// <summary>
/// A pooled object that expires after lying idle for a while (SurvivalObjectPool).
/// </summary>
public interface ISurvialObject
{
	bool IsSurvival(float deltaTime);
	void ResetSurvival();
	void OnSurvialOver();
}
