/*
 * Stores a bird entry's type, id and gailv weight, and Log joins type and id, each after its
 * label, into one string.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
[System.Serializable]
public class BirdIniData {
    public virtual string Log() {
        return Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("type", type), "id"), id);
    }

    public int type = 0;
    public int id = 0;
    public float gailv = 0;
}
