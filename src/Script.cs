using UnityEngine;

[System.Serializable]
public class Script : MonoBehaviour
{
	/// <summary>
	/// Empty behaviour: Start and Update add no logic to its GameObject.
	/// </summary>
	public Script ()
	{
	}

	// Use this for initialization
	public virtual void Start ()
	{
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	}
}
