/*
 * Drives visual effects on the Renderers under this GameObject: hit flashes and pulses on the
 * emission colour, and fades out or in by swapping shaders and tweening material alpha. Ren is the
 * shared renderer cache; Start fills it, and check fills it lazily for the hide and show paths.
 * The fades send iTween value updates to Itween_Color. The hit flash uses Itween_Color2 and is
 * guarded by ISChangeColorIng, so a second hit during a flash is ignored.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class ModelEffect : MonoBehaviour
{
    public PetDropState myPetDropState;
    public Renderer[] Ren;
    public Color UsemyColor_FightCanDrop;
    public Color UsemyColor_FightCanNoDrop;
    public float HitShanTime = 0.2f;
    public string ShaderName = "_Emission";
    public iTween.NamedValueColor iTweenName;
    public state mystate;

	public virtual void Start ()
	{
         UnityScript.Lang.Array renderers = gameObject.GetComponentsInChildren(typeof(Renderer));
         Ren = (renderers.ToBuiltin(typeof(Renderer))  as Renderer[]);

        
        // With StartPlay set, the emission pulse begins as soon as the renderers are cached.
        if(StartPlay)
          coPlay();
	}
	 
	/// <summary>
	/// Sets mystate and tweens every renderer's alpha from 1 down to 0 over time through
	/// Itween_Color; ItweenShow does the reverse.
	/// </summary>
	public virtual void ItweenHide(float time){
	    mystate = state.hideing;
	    iTween.ValueTo(gameObject,iTween.Hash("from",1,"to",0,"time",time,"onupdate","Itween_Color","onupdatetarget",gameObject));
	}
	public virtual void ItweenShow(float time){
	    mystate = state.showing;
	    iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",1,"time",time,"onupdate","Itween_Color","onupdatetarget",gameObject));
	}
	
	public float playtime;


    /// <summary>
    /// Starts the emission at the can-drop colour, then ping-pongs the _Emission colour toward the
    /// cannot-drop colour, taking playtime seconds per leg, without end.
    /// </summary>
    public virtual  void coPlay(){
         SetColor(ShaderName,UsemyColor_FightCanDrop);
         iTween.ColorTo(gameObject, iTween.Hash("color", UsemyColor_FightCanNoDrop,"namedcolorvalue",iTween.NamedValueColor._Emission,"time",playtime, "loopType", "pingPong"));
    }

       
 
    /// <summary>
    /// Waits dieYtime seconds and switches every renderer to a white Transparent/Diffuse material,
    /// then fades alpha from 1 to 0 over 1.5 seconds. FuHuo does the reverse with the cutout
    /// shader.
    /// </summary>
    public virtual  IEnumerator Death(float dieYtime){
        yield return new WaitForSeconds(dieYtime);
        
            Shader shader = Shader.Find("Transparent/Diffuse");
            for(int i = 0;i<Ren.Length;i++){
                Ren[i].material.color = Color.white;
                Ren[i].material.shader = shader;
            }
       
        iTween.ValueTo(gameObject,iTween.Hash("from",1,"to",0,"time",1.5f,"onupdate","Itween_Color","onupdatetarget",gameObject));
     }
     
     public virtual  IEnumerator FuHuo(float fuhuoYtime){
        yield return new WaitForSeconds(fuhuoYtime);
        
            Shader shader = Shader.Find("Transparent/Cutout/VertexLit");
            for(int i = 0;i<Ren.Length;i++){
                Ren[i].material.color = Color.white;
                Ren[i].material.shader = shader;
            }
       
        iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",1,"time",1.5f,"onupdate","Itween_Color","onupdatetarget",gameObject));
    }
    
    /// <summary>
    /// Starts the fade-in after a fixed two-second delay; Death() below does the same for the
    /// fade-out.
    /// </summary>
    public virtual  void FuHuo(){
        StartCoroutine(FuHuo(2));
    }
    
    	 
    public virtual  void Death(){
        StartCoroutine(Death(2));
    }
 
    /// <summary>
    /// Only the alpha channel is replaced, so the material's RGB, which Death and FuHuo set to
    /// white, is kept.
    /// </summary>
    public virtual  void Itween_Color(float value){
         for(int i = 0;i<Ren.Length;i++)
            {
                Color col = Ren[i].material.color;
                col.a = value;
                Ren[i].material.color = col;
            }

    }

     /// <summary>
     /// Writes a grey emission whose level is the tween value, so during a hit the glow falls from
     /// white toward the saved red level.
     /// </summary>
     public virtual  void Itween_Color2(float value){
         Color col1 = new Color(value,value,value,1);
         SetColor("_Emission",col1);
         // The flash is over once the tweened grey value reaches the saved red level. The saved
         // emission is put back and the lock released so the next hit can flash.
         if(value <= colorr)
         {
            SetColor("_Emission",hitEmission);
            ISChangeColorIng = false;
         }

    }
  
	     /// <summary>
	     /// Null or destroyed renderers are skipped, and a null cache does nothing.
	     /// </summary>
	     public virtual  void SetColor(string name,Color color)
	    {
	        if(Ren != null)
	        {
	            for(int i = 0;i<Ren.Length;i++)
	                if(Ren[i])
	                    Ren[i].material.SetColor(name,color);
	        }
    }
    public virtual  void PetCanNoDrop(){
      myPetDropState= PetDropState.cannot;
      SetColor("_Emission",UsemyColor_FightCanNoDrop);
    }
    public virtual  void PetCanDrop(){
      myPetDropState= PetDropState.can;
      SetColor("_Emission",UsemyColor_FightCanDrop);
    
    }
     /// <summary>
     /// Reads from the first renderer only; with no cache or no first renderer it returns a colour
     /// with all channels 0.
     /// </summary>
     public virtual  Color GetColor(string name)
	    {
	        if(Ren != null && Ren[0])
	                return Ren[0].material.GetColor(name);
	          else 
	            return new Color();
    }
	     public virtual  void SetColor(Color color)
	    {
         SetColor("_MainColor",color);
    	}
	

	 public virtual void Update()
	 {
	    if(Input.GetKeyDown("1"))
	    {
	        Hit_ShanSuo();
	    }
	 }
	  public Texture tex;
	  public Color hitcolor;
	  public virtual void Hit_ShanSuoEX(){
         StartCoroutine(coYToSetTex());
     }
     /// <summary>
     /// Blanks the first renderer's main texture for 0.1 seconds, then puts back the texture saved
     /// in tex; only Ren[0] is affected.
     /// </summary>
     public virtual IEnumerator coYToSetTex(){
            tex = Ren[0].material.mainTexture;
            hitcolor = Ren[0].material.color;
         Ren[0].material.mainTexture = null;
          yield return new WaitForSeconds(0.1f);
          Ren[0].material.mainTexture = tex;
     }
	  public float colorr;
	  public Color hitEmission;
	  public bool ISChangeColorIng;
	 /// <summary>
	 /// Example: an emission of (0.3, 0.1, 0.1) flashes to white and fades through greys from 1
	 /// down to 0.3 over HitShanTime. Then the full (0.3, 0.1, 0.1) is put back.
	 /// </summary>
	 public virtual void Hit_ShanSuo(){
	      if(!ISChangeColorIng)
	      {
	          ISChangeColorIng = true;
              Color emission = Ren[0].material.GetColor("_Emission");
              // The grey fade runs down to the red level of the original emission, which is put
              // back whole when the fade ends.
              colorr = emission.r;
              hitEmission = emission;
	          SetColor("_Emission",Color.white);
	          iTween.ValueTo(gameObject,iTween.Hash("from",1,"to",colorr,"time",HitShanTime,"onupdate","Itween_Color2","onupdatetarget",gameObject));
	      }
	 }

  public Transform cameraLookPos;
  
     public virtual Transform GetCameraPos(){
	    return cameraLookPos;
	}
	  public bool StartPlay;
     public virtual void SetColorHide(float time,Color color){
         iTween.ColorTo(gameObject,iTween.Hash("color",color, "time", time));
     }
     /// <summary>
     /// Fills the renderer cache only when it is null, so hide and show work even if Start has not
     /// run yet.
     /// </summary>
     public virtual void check(){
         if(Ren==null)
              coFindRen();
     }
     public virtual  void coFindRen(){
       UnityScript.Lang.Array renderers = gameObject.GetComponentsInChildren(typeof(Renderer));
         Ren = (renderers.ToBuiltin(typeof(Renderer))  as Renderer[]);
    
    }
	 public virtual void HideModelA(float time){
     StartCoroutine(_HideModelA(time));
 }
	 /// <summary>
	 /// The wait comes before the shader swap, so the model stays unchanged for the given time
	 /// before the 1.5-second fade to alpha 0.
	 /// </summary>
	 public virtual IEnumerator _HideModelA(float time){
       check();
         yield return new WaitForSeconds(time);
        _material = new UnityScript.Lang.Array();
        for(int i = 0 ;i<Ren.Length;i++ ){
                // Each call keeps only the current materials in _material.
                _material.push(Ren[i].material);
                Ren[i].material.color= Color.white;
                Ren[i].material.shader = Shader.Find("Transparent/Diffuse");
        }
        
         iTween.ValueTo(gameObject,iTween.Hash("from",1,"to",0,"time",1.5f,"onupdate","Itween_Color","onupdatetarget",gameObject));
 }
   public UnityScript.Lang.Array _material = new UnityScript.Lang.Array();
   /// <summary>
   /// Unlike HideModelA this is immediate: there is no delay and no tween, and the alpha jumps
   /// straight to 1.
   /// </summary>
   public virtual void ShowModelA(float time){
       check();
       for(int i = 0 ;i<Ren.Length ;i++ )
        {
                 // The shader is swapped back; Itween_Color below restores the alpha the fade left.
                 Ren[i].material.shader = Shader.Find("Transparent/Cutout/VertexLit");
        }
        Itween_Color(1);
        
 }
}
