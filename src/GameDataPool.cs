/*
 * A MonoBehaviour whose Start, Update and Main are virtual methods that do nothing.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GameDataPool : MonoBehaviour
{

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
