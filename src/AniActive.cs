/*
 * Switches a fixed set of scene objects on or off, either all together or one at a time by index
 * into the model array set in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class AniActive : MonoBehaviour
{
	public GameObject[] model;
	//----------------------全部显示
	public virtual void ShowAll()
	{
		for (int i=0; i<model.Length; i++)  
		{
			model[i].SetActive(true);
		}
	}
	//----------------------全部隐藏
	public virtual void HideAll()
	{
		for (int i=0; i<model.Length; i++)  
		{
			model[i].SetActive(false);
		}
	}
	//----------------------隐藏部件
	public virtual void SetModelHide(int id){
		// id must lie within 0..model.Length-1, otherwise the array access throws.
		model[id].SetActive(false);
	}
	//----------------------显示部件
	public virtual void SetModelShow(int id){
		model[id].SetActive(true);
	}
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
