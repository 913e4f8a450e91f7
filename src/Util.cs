/// <summary>
/// Settings and progress shared by every scene. The values are those of a first run, and
/// MainMenuController loads the saved ones over them.
/// </summary>
public class Util {
	public static int sound = 1;
	public static int music = 1;
	public static int level = 1;
	public static int heath = 3;
	public static int score = 0;
}
