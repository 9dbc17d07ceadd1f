using UnityEngine;

[System.Serializable]
public class GameScene : GameComponent
{
	public HomeUIButton HUB_3D;
	
	public iTween.EaseType effectType;
	// Use this for initialization
	public virtual void Start()
	{
		
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		
	}
}
