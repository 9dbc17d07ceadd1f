/*
 * Holds a texture, an optional sprite name and a delay read through GetCD, which the constructor
 * sets to 0.2. GetSpriteName never returns null.
 */
using UnityEngine;
using Boo.Lang.Runtime;
[System.Serializable]
public class TextureData {
    public TextureData() {
        yieldT = 0.2f;
    }

    public virtual void Ini() {
    }

    public virtual float GetCD() {
        return yieldT;
    }

    public virtual UnityEngine.Texture2D GetTexture() {
        return texture2d;
    }

    public virtual string GetSpriteName() {
        return string.IsNullOrEmpty(spritename) ? string.Empty : spritename;
    }

    public UnityEngine.Texture2D texture2d;
    public float yieldT;
    public string spritename;
}
