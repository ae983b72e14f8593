using UnityEngine;

/// <summary>
/// Tells the scripts which scene they run in; each scene sets _eCurrentScene.
/// </summary>
public class GameSceneManager : MonoBehaviour
{
	public static GameSceneManager Instance;

	/// <summary>
	/// GamePlay and Game both name the scene the match is played in.
	/// </summary>
	public enum eCurrentScene
	{
		Game,
		Tutorials,
		GamePlay = Game
	}

	public eCurrentScene _eCurrentScene;

	/// <summary>
	/// Set here, as GuiHandler does, so the instance is there before any Awake runs.
	/// </summary>
	private GameSceneManager()
	{
		Instance = this;
	}
}
