/// <summary>
/// Serializable battle pool type that adds no members to GamePool.
/// </summary>
[System.Serializable]
public class BattlePool : GamePool
{
}
