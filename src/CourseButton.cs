using Eagle;
using UnityEngine;

/// <summary>
/// A course on the course select map: a tap opens the hole select of that course.
/// </summary>
public class CourseButton : MonoBehaviour
{
	public static readonly string sharedKeySelectCourse = "SelectCourse";

	[SerializeField] private int courseNum;

	public int CourseNum
	{
		get { return courseNum; }
		set { courseNum = value; }
	}

	void OnClick()
	{
		SharedObjectManager.Register(sharedKeySelectCourse, courseNum);
		SceneSelector.LoadHoleSelect();
	}
}
