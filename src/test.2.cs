using System;
using UnityEngine;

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
