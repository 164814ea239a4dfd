// Placeholder until Hole.cs enters the build with the golf course: only what the home screen's files name. Delete it then.
public class Hole
{
	public static readonly string sharedKeyUnlockHoleList = "UnlockHoleList";
}
