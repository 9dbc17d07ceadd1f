/*
 * Every cd seconds, despawns the current model and spawns the next name from modelname under this
 * transform, wrapping round to the first, then plays the next clip from aniname in the same
 * round-robin way. cd is then reset to that clip's length plus one second, so each clip finishes
 * before the next cycle.
 */
using UnityEngine;

[System.Serializable]
public class AniPlayRand : MonoBehaviour
{
	public float cd = 7;
	private float cdsave;
	
	public GameObject model;
	public string[] modelname;
	public int namei;
	
	public int anin = 0;
	public string[] aniname;
	// Use this for initialization
	public virtual void Start()
	{
		// Backdated by cd so the first cycle starts almost at once.
		cdsave = Time.time - cd;
	}
	// Update is called once per frame
	public virtual void Update()
	{
		if(Time.time - cdsave>cd){
			//播放
		    coNew();
		}
		
	}
	
	//---------------播放
	public virtual void coNew(){
		cdsave = Time.time ;
	namei++;
		if(namei>modelname.Length-1)
			namei = 0;
			if(model)
				GTool.Despawner(model);
		    model = GTool.addChild(GamePath.Path_Dragon,modelname[namei],transform,0.0f,transform).gameObject;
		    model.GetComponent<HomeUIButton>().GetHUB("Effect").SetUISprite("");
			
		anin++;
		if(anin>aniname.Length-1)
			anin = 0;
			animation.Play(aniname[anin]);
            cd = animation[aniname[anin]].length + 1;
	}
	
	//--------------
	public virtual void Play() {}
	
	public virtual void Main() {}
	
}
