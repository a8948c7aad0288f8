/// <summary>
/// The saved game as GameManager loads it from PlayerPrefs, read and changed by the scripts in play.
/// </summary>
public static class GameData
{
	public static int currentLevel;
	public static int unlockLevel;
	public static int currentGold;
	public static int currentHead;
	public static int currentBack;
	public static int unlockHead;
	public static int unlockBack;
	public static int[] hatData=new int[38];
	public static int[] backData=new int[27];
}
