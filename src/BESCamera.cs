/*
 * An empty MonoBehaviour: Start, Update and Main do nothing.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class BESCamera : MonoBehaviour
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
