/*
 * Takes a localisation key from the attached UILabel's text, or else from the UISprite's sprite
 * name, and passes this component to GameLanguage.SetString.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class LanguageLab : MonoBehaviour
{
    public string key;
    public UILabel uilabel;
    public UISprite uisprite;

    
    public virtual void Start()
    {
        uilabel = (UILabel) GetComponent(typeof(UILabel));
        // The label is checked first. If neither a label nor a sprite is attached, key keeps its
        // serialized value, but SetString is still called.
        if (uilabel)
            key = uilabel.text;
        else
        {
            uisprite = (UISprite) GetComponent(typeof(UISprite));
            if (uisprite)
                key = uisprite.spriteName;
        }
        GameLanguage.SetString(this);
    }

    
    /// <summary>
    /// Needs a UILabel on the same object, because the result of the lookup is used without a null
    /// check.
    /// </summary>
    public virtual void Set()
    {
        key = ((UILabel) GetComponent(typeof(UILabel))).text;
        GameLanguage.SetString(this);
    }

    
    public virtual void Main()
    {
    }
}
