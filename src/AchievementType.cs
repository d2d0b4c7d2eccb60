/// <summary>
/// Achievement numbers for _OnlineHandler.logAchievement.
/// </summary>
public static class AchievementType
{
	public const int MOVE_LOCATION = 1;
}
