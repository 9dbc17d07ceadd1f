using UnityEngine;
using JSON;
using Boo.Lang.Runtime;
[System.Serializable]
public class JsonRead : MonoBehaviour {
    /// <summary>
    /// Loads Resources/Data/&lt;fileName&gt; as a TextAsset. A missing asset makes textAsset null,
    /// and reading text then throws.
    /// </summary>
    public static JSONNode ir(string fileName) {
        JSONNode node = new JSONClass();
        TextAsset textAsset = null;
        textAsset = ((TextAsset)(Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition("Data/", fileName))));
        node = JSONNode.Parse(textAsset.text);
        return node;
    }

    public static JSONNode JsonParse(string json) {
        JSONNode node = new JSONClass();
        node = JSONNode.Parse(json);
        return node;
    }

    public virtual void Main() {
    }
}
