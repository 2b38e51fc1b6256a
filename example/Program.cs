using UnityEngine;

#region start

public static class Program
{
	public static void Main()
	{
		StartGame();
	}

	/// <summary>
	/// The host's part: loads the entrance scene, lays it (the sound controllers and the Game
	/// object) and runs a few frames.
	/// </summary>
	public static void StartGame()
	{
		Application.LoadLevel(Config.ENTRANCE_SCENE);
		var scene = new GameObject("__Game");
		var sfx = new GameObject("__SFXController");
		sfx.AddComponent<SFXController>();
		sfx.transform.parent = scene.transform;
		var music = new GameObject("__MusicController");
		music.AddComponent<MusicController>();
		music.transform.parent = scene.transform;
		scene.AddComponent<Game>();
		for (var i = 0; i < 3; i++)
		{
			Engine.Frame();
		}
	}
}

#endregion
