/*
 * Unity component base whose empty virtual Start, Update and Main hooks subclasses may override,
 * holding a Model object.
 */
using System;
using UnityEngine;

[Serializable]
public class Role : MonoBehaviour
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

	public GameObject Model;
}
