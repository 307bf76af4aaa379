using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stands in for the scene and prefab assets that Unity builds from files the scripts don't hold:
/// the "Preloader" and "Game" scenes and the prefabs that the game loads, in their plainest form:
/// objects, the game's components on them and the named children and inspector fields that the code reads. No art.
/// The engine stand-in calls LoadScene and LoadPrefab.
/// </summary>
public static class GameContent
{
	#region Scenes

	public static void LoadScene(string name)
	{
		switch (name)
		{
			case "Preloader":
				_BuildPreloader();
				break;
			case "Game":
				_BuildGame();
				break;
			default:
				Debug.LogError("GameContent: no scene " + name);
				break;
		}
	}

	static void _BuildPreloader()
	{
		GameObject root = _Make("PreloaderUI", null);
		Preloader preloader = _Make("Preloader", null).AddComponent<Preloader>();
		preloader.nguiRoot = root;
		preloader.label = _Make("Label", root.transform).AddComponent<UILabel>();
		preloader.fill = _Make("Fill", root.transform).AddComponent<UISprite>();
	}

	static void _BuildGame()
	{
		GameObject mainCamera = _Make("Main Camera", null);
		mainCamera.tag = "MainCamera";
		Camera camera = mainCamera.AddComponent<Camera>();
		camera.orthographicSize = 20f;

		GameObject gui = _Make("GUI", null);
		_Make("GuiCamera", gui.transform).AddComponent<Camera>();
		_Make("TopGUICamera", null).AddComponent<Camera>();

		GameObject gameWorld = _Make("GameWorld", null);
		_Make("Floor", gameWorld.transform);
		_Make("CameraContainer", null);

		_Make("GameFlow", null).AddComponent<GameFlow>();
	}

	#endregion

	#region Prefabs

	static readonly Dictionary<string, Func<GameObject>> _prefabs = new Dictionary<string, Func<GameObject>>()
	{
	};

	public static GameObject LoadPrefab(string path)
	{
		Func<GameObject> build;
		if (!_prefabs.TryGetValue(path, out build))
		{
			return null;
		}
		return Engine.BuildAsset(build);
	}

	#endregion

	#region Helpers

	static GameObject _Make(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent;
		}
		foreach (Type type in components)
		{
			go.AddComponent(type);
		}
		return go;
	}

	#endregion
}
