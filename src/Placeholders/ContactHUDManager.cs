// Placeholder until the contact form brings ContactHUDManager: only what the home screen's files name. Delete it then.
public static class ContactHUDManager
{
	public static void ShowPanel()
	{
	}
}
