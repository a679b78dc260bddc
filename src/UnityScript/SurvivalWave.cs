/// <summary>
/// Serializable survival-wave settings: an enemy count and four arrays.
/// </summary>
[System.Serializable]
public class SurvivalWave
{
    public int enemyCount;
    public int[] planeID;
    public int[] transID;
    public float[] planeSpec;
    public float[] ai_strenth;
}
