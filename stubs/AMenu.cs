// Stand-in for the AMenu plug-in that the main menu asks for every frame: it makes its one instance the
// first time and nothing after.
public class AMenu
{
	static AMenu instance;

	public static void CreateInstance()
	{
		if (instance == null) instance = new AMenu();
	}
}
