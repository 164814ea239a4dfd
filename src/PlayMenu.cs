using UnityEngine;

/// <summary>
/// The menu over the golf course.
/// </summary>
public class PlayMenu : MonoBehaviour
{
	private GolfCourseController controller;

	public void OpenMenu(GolfCourseController controller)
	{
		this.controller = controller;
		gameObject.SetActive(true);
	}

	public void CloseMenu()
	{
		gameObject.SetActive(false);
	}
}
