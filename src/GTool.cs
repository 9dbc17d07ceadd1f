/*
 * Static helpers for spawning and pooling scene objects, reparenting transforms, setting layers,
 * building sprite-label strings, weighted random picks and MD5 checks. Most object creation goes
 * through addChild(GameObject, Transform), which instantiates a copy and snaps it onto its parent
 * with RT. Pooled spawning and despawning are handed to PoolGTool. One shared empty object,
 * PosObj, is reused to turn local offsets into world positions. OpenQueue and CloseQueue only set
 * the static SetQueue flag and value.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

public static class GTool
{

    /// <summary>
    /// Created from the Null prefab on first use by GetPosObj_Pos and kept for reuse.
    /// </summary>
    [NonSerialized]
    public static GameObject PosObj;
    [NonSerialized]
    public static bool SetQueue;
    [NonSerialized]
    public static float SetQueueValue;

    /// <summary>
    /// The shared empty is parented to tr with an identity local transform, moved to Ve, its world
    /// position read, and then detached. Example: tr at world (10,0,0), unrotated and unscaled,
    /// with Ve (0,2,0) gives (10,2,0).
    /// </summary>
    public static Vector3 GetPosObj_Pos( Transform tr ,  Vector3 Ve )
    {
        if ( PosObj == null )
        {
            PosObj = addChildNull(null);
        }
        RT(PosObj.transform, tr);
        PosObj.transform.localPosition = Ve;
        Vector3 position = PosObj.transform.position;
        // Detaching through RT with null also resets PosObj to the world origin, so it does not
        // follow tr afterwards.
        RT(PosObj.transform, null);
        return position;
    }

    /// <summary>
    /// Loads the prefab by Resources path and instantiates it under father; an unresolved path logs
    /// an error that names the path.
    /// </summary>
    public static GameObject addChild( string path ,  Transform father )
    {
        GameObject obj = (GameObject)Resources.Load(path);
        if ( obj == null )
        {
            Debug.LogError("找不到预制路径为:" + path);
        }
        obj = addChild(obj, father);
        return obj;
    }

    /// <summary>
    /// Spawns through PoolGTool, passing name twice along with path, YT, parent and poolparent.
    /// </summary>
    public static Transform addChild( string path ,  string name ,  Transform parent ,  float YT ,  Transform poolparent )
    {
        Transform obj = PoolGTool.AddChild(path, name, name, YT, parent, null, poolparent);
        // A reused pooled object may keep a ParticleTimeEffect from its last use, so that
        // component is stopped, destroyed and replaced by a fresh one. Destroy is deferred to the
        // end of the frame, so the old and new components briefly exist together.
        ParticleTimeEffect pa = (ParticleTimeEffect)obj.GetComponent(typeof(ParticleTimeEffect));
        if ( pa )
        {
            pa.Stop();
            UnityEngine.Object.Destroy(pa);
            pa = (ParticleTimeEffect)obj.gameObject.AddComponent(typeof(ParticleTimeEffect));
        }
        // The Despawner overloads that take an object use its name as the pool name, so renaming
        // here keeps the two sides matched.
        obj.name =  name ;
        return obj;
    }

    public static GameObject addChild( GameObject prefab ,  Transform father )
    {
        GameObject obj = (GameObject)UnityEngine.Object.Instantiate(prefab);
        if ( father )
        {
            RT(obj.transform, father);
        }
        return obj;
    }

    public static GameObject addChild( GameObject prefab )
    {
        return (GameObject)UnityEngine.Object.Instantiate(prefab);
    }

    public static void DespawnerPool( string poolname )
    {
        PoolGTool.DespawnerPool(poolname);
    }

    public static void Despawner( GameObject tr )
    {
        PoolGTool.Despawner(tr.name, tr.transform);
    }

    public static void Despawner( Transform tr )
    {
        PoolGTool.Despawner(tr.name, tr);
    }

    public static void Despawner( string name ,  Transform tr )
    {
        PoolGTool.Despawner(name, tr);
    }

    public static GameObject addChildNull( string name ,  Transform father )
    {
        GameObject obj = addChildNull(father);
        obj.name =  name ;
        return obj;
    }

    public static GameObject addChildNull( Transform father )
    {
        GameObject obj = (GameObject)Resources.Load("Prefab/Other/Null");
        obj = addChild(obj, father);
        return obj;
    }

    public static object addChildNull( Transform father ,  string name ,  string component )
    {
        GameObject obj = addChildNull(father);
        obj.name =  name ;
        return obj.AddComponent(component);
    }

    public static GameObject addGameObject( Transform father )
    {
        GameObject obj = GameObject.CreatePrimitive(PrimitiveType.Cube);
        RT(obj.transform, father);
        return obj;
    }

    public static void RT( Transform child ,  Transform father )
    {
        RT(child, father, true);
    }

    /// <summary>
    /// Setting parent to null keeps the child's world pose, unlike RT with a null father, which
    /// first resets the local values.
    /// </summary>
    public static void RT( Transform child )
    {
        child.transform.parent = null;
    }

    /// <summary>
    /// Parents the child and resets its local position, rotation and scale. With _bool false, the
    /// child is then detached but keeps that world pose, so it lines up with father without staying
    /// attached.
    /// </summary>
    public static void RT( Transform child ,  Transform father ,  bool _bool )
    {
        child.parent = father;
        child.localPosition = Vector3.zero;
        child.localEulerAngles = Vector3.zero;
        child.localScale = Vector3.one;
        if ( !_bool )
        {
            child.parent = null;
        }
    }

    public static void Destroy( GameObject obj )
    {
        UnityEngine.Object.Destroy(obj);
    }

    public static string GetObjLayerName( GameObject obj )
    {
        int layer = default(int);
        string layName = null;
        layer =  obj.layer ;
        layName =  LayerMask.LayerToName(layer) ;
        return layName;
    }

    public static void SetLayer( GameObject obj ,  string layerName )
    {
        int layer = LayerMask.NameToLayer(layerName);
        obj.layer = layer;
    }

    public static void SetLayerModel( GameObject obj ,  string layName )
    {
        SkinnedMeshRenderer[] skins = null;
        // Only objects that hold a SkinnedMeshRenderer under obj change layer; obj itself changes
        // only if it holds one.
        UnityScript.Lang.Array skins_arr = (UnityScript.Lang.Array)obj.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
        skins = ((SkinnedMeshRenderer[])(skins_arr.ToBuiltin(typeof(SkinnedMeshRenderer))));
        for ( int i = 0; i < skins_arr.length; i++ )
        {
            SetLayer(skins[ i ].gameObject, layName);
        }
    }

    public static string GetLayerName( GameObject obj )
    {
        int layer = obj.layer;
        return  LayerMask.LayerToName(layer) ;
    }

    public static void OpenQueue( int value )
    {
        SetQueueValue =  value ;
        SetQueue = true;
    }

    public static void CloseQueue()
    {
        SetQueue = false;
    }

    public static string BoolToStr( bool value ,  string False ,  string True )
    {
        return  ( (!value) ? False : True ) ;
    }

    /// <summary>
    /// Example: _string "s" and num -25 give "s-s2s5"; num 0 counts as positive and gives "s+s0".
    /// </summary>
    public static string GetHpString( string _string ,  int num )
    {
        string outstring = null;
        if ( num < 0 )
        {
            outstring =  _string + "-" ;
        }
        else
        {
            outstring =  _string + "+" ;
        }
        outstring = outstring + GetSpriteLab(_string, num);
        return outstring;
    }

    /// <summary>
    /// Puts _string before each decimal digit of the absolute value. Example: 307 with "x" gives
    /// "x3x0x7".
    /// </summary>
    public static string GetSpriteLab( string _string ,  int num )
    {
        string returns = null;
        string outstring = null;
        num =  Mathf.Abs(num) ;
        returns =  num.ToString() ;
        if ( !(string.IsNullOrEmpty(returns)) )
        {
            {
                int i = 0;
                while ( i < returns.Length )
                {
                    outstring = outstring + _string;
                    outstring = outstring + returns[ i ];
                    ++i;
                }
            }
        }
        else
        {
            outstring = "没有东西";
        }
        return outstring;
    }

    /// <summary>
    /// Children must be named "1", "2" and so on. The first count are activated and the rest are
    /// deactivated. Example: with 5 children and count 3, 1–3 are shown and 4–5 hidden; a count
    /// above childCount is clamped.
    /// </summary>
    public static void ShowChild( Transform tr ,  int count )
    {
        int _count = default(int);
        int i = default(int);
        _count =  tr.childCount ;
        GameObject obj = null;
        if ( count > _count )
        {
            count = _count;
        }
        i = 0;
        for ( ; i < count; i++ )
        {
            obj =  tr.Find( ((i + 1)).ToString() ).gameObject ;
            obj.SetActive(true);
        }
        if ( count < _count )
        {
            i = count;
            for ( ; i < _count; i++ )
            {
                obj =  tr.Find( ((i + 1)).ToString() ).gameObject ;
                obj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Random.Range with int arguments rolls 0 to 98, and each index owns the range from the
    /// running total up to the total plus its weight. Example: {30, 70} with a roll of 45 skips
    /// index 0 and picks index 1. A roll at or above the sum of the weights falls back to 0.
    /// </summary>
    public static int GetSkillRand( float[] target )
    {
        float skillRand = default(float);
        float temp_count = default(float);
        skillRand =  UnityEngine.Random.Range(0, 99) ;
        int i = default(int);
        for ( i = 0; i < target.Length; i++ )
        {
            if ( skillRand < (temp_count + target[ i ]) )
            {
                return  i ;
            }
            temp_count += target[ i ];
        }
        return 0;
    }

    public static int GetSkillRandEx( float[] target )
    {
        float skillRand = default(float);
        float temp_count = default(float);
        skillRand =  UnityEngine.Random.Range(0, 99) ;
        int i = default(int);
        for ( i = 0; i < target.Length; i++ )
        {
            // A roll equal to a running total falls in the next range; a roll past all of them
            // gives -1.
            if ( skillRand < (temp_count + target[ i ]) && skillRand >= temp_count )
            {
                return  i ;
            }
            temp_count += target[ i ];
        }
        return -1;
    }

    public static bool CheckMD5( string md5 ,  int input )
    {
        return  CheckMD5(md5, input.ToString()) ;
    }

    /// <summary>
    /// Uses ordinal equality, so md5 must be in the uppercase hex form that Md5Sum produces.
    /// </summary>
    public static bool CheckMD5( string md5 ,  string input )
    {
        return  ( (md5 == SETMD5(input)) ? true : false ) ;
    }

    public static string SETMD5( string input )
    {
        return  Md5Sum(input) ;
    }

    /// <summary>
    /// The int becomes text through a Boo runtime addition with an empty string and is then hashed
    /// as that text.
    /// </summary>
    public static string SETMD5( int input )
    {
        return  Md5Sum(Boo.Lang.Runtime.RuntimeServices.op_Addition((object)input, (string.Empty))) ;
    }

    public static string SETMD5( float input )
    {
        return  Md5Sum(Boo.Lang.Runtime.RuntimeServices.op_Addition((object)input, (string.Empty))) ;
    }

    /// <summary>
    /// Hashes the ASCII bytes of input, so non-ASCII characters become '?' first. Each of the 16
    /// hash bytes is written as two uppercase hex digits, giving 32 characters.
    /// </summary>
    public static string Md5Sum( string input )
    {
        MD5 md5 = null;
        md5 =  MD5.Create() ;
        byte[] inputBytes = null;
        byte[] hash = null;
        inputBytes =  Encoding.ASCII.GetBytes(input) ;
        hash =  md5.ComputeHash(inputBytes) ;
        StringBuilder sb = null;
        sb =  new StringBuilder() ;
        for ( int i = 0; i < hash.Length; i++ )
        {
            sb.Append(hash[ i ].ToString("X2"));
        }
        return  sb.ToString() ;
    }

    /// <summary>
    /// UICamera.hoveredObject must be non-null when this is called.
    /// </summary>
    public static string GetUIInputObjName()
    {   
        return UICamera.hoveredObject.name;
    }
}
