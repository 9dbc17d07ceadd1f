/*
 * Parses JSON text, either from a TextAsset loaded from Resources under Data/ or from a string
 * passed in.
 */
using UnityEngine;
using JSON;
[System.Serializable]
public class JsonRead : MonoBehaviour {
    public static JSONNode ir(string fileName) {
        TextAsset textAsset = (TextAsset)Resources.Load("Data/" + fileName);
        return JSONNode.Parse(textAsset.text);
    }

    public static JSONNode JsonParse(string json) {
        return JSONNode.Parse(json);
    }

    public virtual void Main() {
    }
}
