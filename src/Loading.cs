using UnityEngine;

/// <summary>
/// Script of the scene LoadingScene: loads the level named in levelName.
/// </summary>
public class Loading : MonoBehaviour
{
	public static string levelName;
	
	void Start ()
	{
		Application.LoadLevel(levelName);
	}
}
