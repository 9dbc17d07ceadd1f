using System;
using UnityEngine;

[System.Serializable]
public class Test : MonoBehaviour
{
	// Use this for initialization
	public virtual void Start()
	{
		
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		
	}


	public virtual void Main() {}
}

/// <summary>
/// Empty component with no behavior.
/// </summary>
[Serializable()]
public class test : MonoBehaviour
{
	// Use this for initialization
	public void Start (){}
	
	// Update is called once per frame
	public void Update (){}
	}
