/// <summary>
/// Which build this is, so MoreGames can point at the other version's store page.
/// </summary>
public enum OtherVersion
{
	Lite,
	Win8Apps
}

public static class GamePlay {

	public static OtherVersion otherversion = OtherVersion.Lite;
}
