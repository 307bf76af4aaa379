// One enemy and its weight in EnemyManager's weighted pick
public struct EnemyChanceStruct
{
	public Enemy enemy;
	/// <summary>
	/// This is a struct, so changing a copy read from a list changes nothing stored.
	/// </summary>
	public int chance;
}
