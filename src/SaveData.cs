using UnityEngine;

/// <summary>
/// Data kept on the device: saved as JSON in PlayerPrefs under a key, and checked against the
/// game's tables each time it is loaded.
/// </summary>
[System.Serializable]
public class SaveData
{
	public virtual void CheckData() {
	}

	public static T Load<T>(string key) where T : SaveData, new() {
		string json = PlayerPrefs.GetString(key);
		T data = json == string.Empty ? new T() : JsonUtility.FromJson<T>(json);
		data.CheckData();
		return data;
	}

	public virtual void Save(string key) {
		PlayerPrefs.SetString(key, JsonUtility.ToJson(this));
	}
}
