using System.Collections;
using LitJson;
using LitJsonExtension;
using UnityEngine;

#region Config

public static class Config
{
	public const bool LOGGING = true;

	public const string ENTRANCE_SCENE = "Entrance";

	/// <summary>
	/// Resource paths, from Resources/Configs/resources.json.
	/// </summary>
	public static readonly Hashtable ResourcesConf = ConfigLoader.LoadFromResource("Configs/resources");

	/// <summary>
	/// The server settings, from Resources/Configs/settings.json.
	/// </summary>
	public static readonly JsonData Table = ConfigLoader.LoadJson("Configs/settings");
}

public static class ConfigLoader
{
	/// <summary>
	/// The JSON object at Resources/path.json as a Hashtable.
	/// </summary>
	public static Hashtable LoadFromResource(string path)
	{
		return LoadJson(path).ToHashtable();
	}

	public static JsonData LoadJson(string path)
	{
		return JsonMapper.ToObject(Resources.Load<TextAsset>(path).text);
	}
}

#endregion
