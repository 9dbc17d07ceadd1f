/*
 * Loads the GAMESet from Resources path Data/GAMESET once and caches it statically; GetValue looks
 * up a value by key, then name, through its Data field.
 */
using UnityEngine;
using System;

public static class GAMESET
{

    [NonSerialized]
    public static GAMESet gameset;

    public static GAMESet GetGAMESET()
    {
        if ( gameset == null )
        {
            gameset = (GAMESet)Resources.Load("Data/GAMESET", typeof(GAMESet));
        }
        return gameset;
    }

    public static object GetValue( string key ,  string name )
    {
        return GetGAMESET().Data.GetData(key).GetData(name).GetValue();
    }
}
[System.Serializable]
public class GAMESet : MonoBehaviour
{

    public SETData Data;

    public virtual void Main()
    {
    }
}
