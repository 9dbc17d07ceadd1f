/*
 * Holds one named setting whose type code picks which of the Int, Float, Bool or Str fields
 * carries its value. SetData keeps a list of these, looked up by name. AddValue builds each entry
 * from the staged newValue and newtype.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

[System.Serializable]
public class SetDataValue
{

    public string name;
    public int Int;
    public string Str;
    public float Float;
    public bool Bool;
    /// <summary>
    /// Type codes: 0 Int, 1 Float, 2 Bool, 3 Str. GetValue returns null for any other code, and
    /// SetValue ignores it.
    /// </summary>
    public int type;

    public virtual void Ini( object _obj ,  int _type )
    {
        // type is assigned first because SetValue uses it to choose which field to write.
        type = _type;
        SetValue( _obj );
    }

    public virtual object GetValue()
    {
       object           result;

       if ( type == 0 )
       {

           result =  Int ;
       }
       else if ( type == 1 )
       {

           result =  Float ;
       }
       else if ( type == 2 )
       {

           result =  Bool ;
       }
       else if ( type == 3 )
       {

           result =  Str ;
       }
       else
       {
           result = null;
       }

       return result;
    }

    public virtual void SetValue( object value )
    {
       if ( type == 0 )
       {

           Int =  (Boo.Lang.Runtime.RuntimeServices.UnboxInt32(value)) ;
       }
       else if ( type == 1 )
       {

           Float =  (Boo.Lang.Runtime.RuntimeServices.UnboxSingle(value)) ;
       }
       else if ( type == 2 )
       {

           Bool =  (Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(value)) ;
       }
       else if ( type == 3 )
       {

           Str =  ((string)(value is string ? value : Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(string)))) ;
       }
    }
}
[System.Serializable]
public class SetData
{

    public string name;
    public bool EditorShow;
    /// <summary>
    /// Staged type code and value that AddValue copies into each new entry.
    /// </summary>
    public int newtype;
    public object newValue;

    public SetDataValue data;

    public System.Collections.Generic.List<  SetDataValue > DataValue;

    public SetData()
    {
        newValue = new object();
        data = new SetDataValue();
        DataValue = new System.Collections.Generic.List<SetDataValue>();
    }

    public virtual bool CheckName( string key )
    {
        return  ( (GetData(key) == null) ? false : true ) ;
    }

    /// <summary>
    /// Each AddValue adds a new data instance, so earlier entries keep their names and values.
    /// </summary>
    public virtual void AddValue( string name )
    {
        data = new SetDataValue();
        data.name = name;
        data.Ini(newValue, newtype);
        DataValue.Add(data);
    }

    public virtual object GetValue_Str( string KEY )
    {
        return GetData(KEY).GetValue();
    }

    /// <summary>
    /// Linear search that returns the first entry with a matching name, or null; later entries that
    /// share that name are never returned.
    /// </summary>
    public virtual SetDataValue GetData( string name )
    {
        foreach ( SetDataValue temp_item in DataValue )
        {
            if ( temp_item.name == name )
            {
                return  temp_item ;
            }
        }
        return  null ;
    }

    /// <summary>
    /// Removes by list position, not name, and the entries after it shift down by one.
    /// </summary>
    public virtual void Remove( int id )
    {
        DataValue.RemoveAt(id);
    }
}
