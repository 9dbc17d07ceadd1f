using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

/// <summary>
/// One named setting whose live value sits in the field picked by type: 0 Int, 1 Float, 2 Bool, 3
/// Str.
/// </summary>
[System.Serializable]
public class SetDataValue
{

    public string name;
    public int Int;
    public string Str;
    public float Float;
    public bool Bool;
    public int type;

    /// <summary>
    /// Type must be set before SetValue, since SetValue picks the field to write from it.
    /// </summary>
    public virtual void Ini( object _obj ,  int _type )
    {
        type = _type;
        SetValue( _obj );
    }

    public virtual object GetValue()
    {
       int temp0_ = this.type;

       object           _runtimeResult0;

       // Any type outside 0..3 gives null here.
       if ( temp0_ == 0 )
       {

           _runtimeResult0 =  Int ;
       }
       else if ( temp0_ == 1 )
       {

           _runtimeResult0 =  Float ;
       }
       else if ( temp0_ == 2 )
       {

           _runtimeResult0 =  Bool ;
       }
       else if ( temp0_ == 3 )
       {

           _runtimeResult0 =  Str ;
       }
       else
       {
           _runtimeResult0 = null;
       }

       return _runtimeResult0;
    }

    public virtual void SetValue( object value )
    {
       int temp1_ = this.type;
       // For a type outside 0..3 nothing is stored and no error is raised.
       if ( temp1_ == 0 )
       {

           Int =  (Boo.Lang.Runtime.RuntimeServices.UnboxInt32(value)) ;
       }
       else if ( temp1_ == 1 )
       {

           Float =  (Boo.Lang.Runtime.RuntimeServices.UnboxSingle(value)) ;
       }
       else if ( temp1_ == 2 )
       {

           Bool =  (Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(value)) ;
       }
       else if ( temp1_ == 3 )
       {

           // Strings pass through as they are; any other value is coerced to string through the
           // Boo runtime.
           Str =  ((string)(value is string ? value : Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(string)))) ;
       }
    }
}
/// <summary>
/// A named list of SetDataValue entries, looked up by name with a linear scan.
/// </summary>
[System.Serializable]
public class SetData
{

    public string name;
    public bool EditorShow;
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
        // Throws a null reference when KEY is not present, because GetData returns null.
        return GetData(KEY).GetValue();
    }

    public virtual SetDataValue GetData( string name )
    {
        // With duplicate names the first match wins.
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
    /// Removes by list position, not by name.
    /// </summary>
    public virtual void Remove( int id )
    {
        DataValue.RemoveAt(id);
    }
}
