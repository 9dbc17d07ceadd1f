/*
 * A projectile that BattlePlayer sets up with Ini and launches with Play. Play tweens it in a
 * straight line from StartPos to EndPos with iTween, ignoring the time scale. A child
 * TriggerManage is initialized with this object. An entering object tagged "Moster" sets isHit and
 * is passed to the player's HitBird. When the tween ends, MoveEnd reports isHit to the player and
 * hands the transform to GTool.Despawner.
 */
using UnityEngine;


[System.Serializable]
public class BattleFire : MonoBehaviour
{
	
	public BattlePlayer Player;
	
	public Vector3 StartPos = new Vector3(-253, -26, 0);
	
	Vector3 EndPos = new Vector3(-18, 372, 0);
	
	public bool isHit = false;
	  
	public BattleMoster moster;
	
	public virtual void Ini (BattlePlayer player)
	{
		Player = player;
		
		// Ini needs a TriggerManage among the children and a HomeUIButton on this object. The
		// bullet sprite comes from the player.
		TriggerManage TM = (TriggerManage)GetComponentInChildren(typeof(TriggerManage));
		
		TM.Initialize(this);
		((HomeUIButton)gameObject.GetComponent(typeof(HomeUIButton))).
				GetHUB("子弹").SetUISprite(player.GetZiDanName());

	}
	
	
	public virtual void Play ()
	{	
		//直射
		isHit = false;
		
		// Z is forced to 0 so the start lies on the same plane as the default EndPos. isHit is
		// reset first so that a hit from an earlier flight doesn't reach MoveEnd.
		StartPos.z = 0;
			
		transform.localPosition = StartPos;

		iTween.MoveTo(gameObject, iTween.Hash("position", EndPos, "islocal", true, 
						"time", GameValue.GetFireMoveTime(), 
						"easetype", iTween.EaseType.linear, 
						"oncomplete", "MoveEnd", 
						"oncompletetarget", gameObject,
						"ignoretimescale",true));
		
	}
	
	public virtual void MoveEnd ()
	{
       Player.MoveEnd(isHit);
	   
	   GTool.Despawner(transform);
		
	}
	
	public virtual void HitEnd (GameObject bird)
	{
		
      // The flight continues after a hit, so HitBird can be called once for each "Moster" entered
      // before MoveEnd.
      isHit = true;

      Player.HitBird(bird);
		
	}
	
	
	public virtual void  EventTriggerEnter(GameObject bird)
	{
		
		if (bird.CompareTag("Moster")) {
			
			HitEnd(bird);
			
		}		
	}
	
	public virtual void  EventTriggerStay(GameObject bird)
	{
	}
	
	 
	public virtual void  EventTriggerExit(GameObject bird)
	{
		 
	}
	
	
	public virtual void SetStartPos (Vector3 ve3)
	{
		StartPos = ve3;
	}
	
	
	public virtual void SetEndPos (Vector3 ve3)
	{
		EndPos = ve3;
	}
	
	public virtual void  Main()
	{
	}
}
