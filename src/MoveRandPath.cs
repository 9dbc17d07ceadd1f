/*
 * Moves an object along an iTween path by driving a progress value with an iTween value tween, and
 * can keep evenly spaced follower objects trailing it on the same path, fading and scaling with
 * their progress. A setup call (the three-argument Play, Ini or IniEX) stores the object, path and
 * duration, and Play starts SlideTo, whose tween calls SlidePercentage each frame. Update then
 * places the mover at percentage and a helper Target slightly ahead at percentageTarget, so LookAt
 * turns the mover along the path. checkOtherObj then places, fades and scales the followers and
 * the mover.
 */
using System;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
    public class MoveRandPath : MonoBehaviour
    {
        /// <summary>
        /// Path nodes handed to iTween.PutOnPath; CheckmovePath needs at least three nodes, and
        /// GetDIRZ reads the first and last.
        /// </summary>
        public Transform[] movePath;

        /// <summary>
        /// Look-ahead point the mover faces; it is created from GTool.addChildNull on the first
        /// path node, only while still null.
        /// </summary>
        private GameObject Target;

        /// <summary>
        /// One look-ahead point per follower, indexed like Otherobj; it is built only in IniEX.
        /// </summary>
        public Transform[] othertarget;

        public GameObject MoveObj;

        public GameObject[] Otherobj;

        /// <summary>
        /// Progress spacing between followers, 1/(follower count + 1); for example, 3 followers
        /// give 0.25.
        /// </summary>
        public float jiange;

        private float time;

        public ModelEffect[] modeleffect;

        public ModelEffect objmodeleffect;

        public float bili;

        public float h;

        public float x;

        /// <summary>
        /// Current path progress of the mover, written by SlidePercentage or reset by checkAgg.
        /// </summary>
        public float percentage;

        public float percentageTarget;

        private bool playing;

        public bool CheckmovePathbool;

        public bool LoopFormStart;

        public Transform end;

        public float StartValue;

        public float EndValue;

        public iTween.LoopType itweenLoopType;

        /// <summary>
        /// Base terms of the scale formulas; GetScaleX and GetScaleY read x and y as offsets, and
        /// GetScaleZ reads z.
        /// </summary>
        public Vector3 value31;

        /// <summary>
        /// Progress-dependent terms of the scale formulas; z is divided by progress in GetScaleZ.
        /// </summary>
        public Vector3 value32;

        /// <summary>
        /// Factor applied to the first-to-last path distance in GetDIRZ.
        /// </summary>
        public float DirZ;

        /// <summary>
        /// Toggle used by checkAgg so that only every other arrival at 1 resets progress.
        /// </summary>
        public bool @bool;

        public MoveRandPath()
        {
            bili = 0.5f;
            h = 1;
            x = 2;
            CheckmovePathbool = true;
            EndValue = 1;
            DirZ = 0.2f;
            @bool = true;
        }

        public virtual void Start()
        {
        }

        /// <summary>
        /// Sets up and starts in one call; Default resets h and x, so values from an earlier Ini
        /// are lost on this path.
        /// </summary>
        public virtual void Play(GameObject obj, Transform[] movepath, float playtime)
        {
            if (Target == null)
                Target = GTool.addChildNull(movepath[0]);
            MoveObj = obj;
            movePath = movepath;
            time = playtime;
            Default();
            coPlay();
        }

        /// <summary>
        /// Only stores settings and does not start movement; call the parameterless Play afterwards
        /// to keep h, x and bili from data.
        /// </summary>
        public virtual void Ini(GameObject obj, Transform[] movepath, float playtime, Vector3 data)
        {
            if (Target == null)
                Target = GTool.addChildNull(movepath[0]);
            MoveObj = obj;
            movePath = movepath;
            time = playtime;
            h = data.y;
            x = data.x;
            bili = data.z;
        }

        /// <summary>
        /// Sets up the looping follower mode. Target, end and the follower arrays are created only
        /// while they are still null, so repeat calls reuse them. otherobj must be non-null,
        /// because its length sets jiange.
        /// </summary>
        public virtual void IniEX(GameObject obj, GameObject[] otherobj, Transform[] movepath, float playtime)
        {
            if (Target == null )
            {
                Target = GTool.addChildNull(movepath[0]);
                Target.name="target";
            }
            if (end == null)
                end=GTool.addChildNull(movepath[movepath.Length-1]).transform;
            if (othertarget == null && otherobj!=null && otherobj.Length>0)
            {
				othertarget=new Transform[otherobj.Length];
				modeleffect=new ModelEffect[otherobj.Length];
                
				for (int  i=0;i<othertarget.Length;i++){
					othertarget[i]=GTool.addChildNull(null).transform;
					modeleffect[i]=(ModelEffect)otherobj[i].GetComponent(typeof(ModelEffect));
				}
            }
			objmodeleffect=(ModelEffect)obj.GetComponent(typeof(ModelEffect));
            MoveObj = obj;
            Otherobj = otherobj;
            jiange = 1.0f/(otherobj.Length+1);
            time = playtime;
            movePath = movepath;
            // With this off, Update no longer reshapes the middle node, so the path stays as
            // given.
            CheckmovePathbool = false;
			LoopFormStart=true;
			itweenLoopType=iTween.LoopType.loop;
			value31=new Vector3(0.1f,0.1f,0.7f);
			value32=new Vector3(0.21f,0,-0.02f);
        }

        public virtual void Play()
        {
            coPlay();
        }

        private void Default()
        {
            h = 1;
            x = 2;
        }

        private void coPlay()
        {
            playing = true;
            SlideTo();
        }

        public virtual void Update()
        {
            // Nothing moves until coPlay sets playing.
            if (MoveObj && playing)
            {
                if (CheckmovePathbool)
                    CheckmovePath();
                iTween.PutOnPath(MoveObj, movePath, percentage);
                iTween.PutOnPath(Target, movePath, percentageTarget);
                // Facing the point 0.01 of the range ahead keeps the mover oriented along the path
                // direction.
                MoveObj.transform.LookAt(Target.transform);
                checkOtherObj();
            }
        }

        /// <summary>
        /// Places each follower jiange*(i+1) behind the mover, wrapping past 0 to the end of the
        /// path. For example, with jiange 0.25, percentage 0.1 and i=0, the offset is 0.25, so the
        /// follower sits at 1-0.25+0.1=0.85. It fades in below 0.2 and out above 0.8, and is scaled
        /// per axis. When Otherobj is null, the mover's fade and scale are skipped too.
        /// </summary>
        public virtual void checkOtherObj()
        {
			float temp=0;
			if (Otherobj!=null){
				for (int i=0;i<Otherobj.Length;i++){
					float temppercentage=0;
					temp=jiange*(i+1);
					if (percentage>temp){
						temppercentage=percentage-temp;
					}else{
						temppercentage=1-temp+percentage;
						
					}
					iTween.PutOnPath(Otherobj[i], movePath,temppercentage );
					iTween.PutOnPath(othertarget[i], movePath,temppercentage+0.01f );
					Otherobj[i].transform.LookAt(othertarget[i].transform);
					// The state checks stop a show or hide from being restarted on every frame
					// while it is already running.
					if (temppercentage<0.2f && modeleffect[i].mystate!=state.showing)
						modeleffect[i].ItweenShow(0.2f);
					if (temppercentage>0.8f && modeleffect[i].mystate!=state.hideing)
						modeleffect[i].ItweenHide(0.2f);
					float  scaleX=GetScaleX(temppercentage);
					Vector3 scaleWithX=Otherobj[i].transform.localScale;
					scaleWithX.x =(scaleX);
					Otherobj[i].transform.localScale =(scaleWithX);
					float  scaleY=GetScaleY(temppercentage);
					Vector3 scaleWithY=Otherobj[i].transform.localScale;
					scaleWithY.y =(scaleY);
					Otherobj[i].transform.localScale =(scaleWithY);
					float  scaleZ=GetScaleZ(temppercentage);
					Vector3 scaleWithZ=Otherobj[i].transform.localScale;
					scaleWithZ.z =(scaleZ);
					Otherobj[i].transform.localScale =(scaleWithZ);
					
					}
				// The mover uses the same fade thresholds, but on its own percentage.
				if (percentage<0.2f && objmodeleffect!=null && objmodeleffect.mystate!=state.showing)
							objmodeleffect.ItweenShow(0.2f);
				if (percentage>0.8f && objmodeleffect!=null && objmodeleffect.mystate!=state.hideing)
							objmodeleffect.ItweenHide(0.2f);
				float  objScaleX=GetScaleX(percentage);
				Vector3 objScaleWithX=MoveObj.transform.localScale;
				objScaleWithX.x =(objScaleX);
				MoveObj.transform.localScale =(objScaleWithX);
				
				float  objScaleY=GetScaleY(percentage);
				Vector3 objScaleWithY=MoveObj.transform.localScale;
				objScaleWithY.y =(objScaleY);
				MoveObj.transform.localScale =(objScaleWithY);
				
				float  objScaleZ=GetScaleZ(percentage);
				Vector3 objScaleWithZ=MoveObj.transform.localScale;
				objScaleWithZ.z =(objScaleZ);
				MoveObj.transform.localScale =(objScaleWithZ);
			}
        }
		
		/// <summary>
		/// Linear in progress; with the IniEX values, 0.1+v*0.21 runs from 0.1 at v=0 to 0.31 at
		/// v=1.
		/// </summary>
		public virtual float GetScaleX(float value){
			return value31.x+value*value32.x;
		}
		
		public virtual float GetScaleY(float value){
			return value31.y+value*value32.y;
		}
		public virtual float GetDIRZ(){
			// For example, a path 10 units long from end to end, with DirZ 0.2, gives 2.
			return Vector3.Distance(movePath[0].position, movePath[movePath.Length-1].position)*DirZ;
		}
		
		/// <summary>
		/// With the IniEX values and a GetDIRZ of 2: (0.7-0.02/0.1)*2=1.0 at v=0, and about
		/// (0.7-0.018)*2=1.36 at v=1. Adding 0.1 keeps the divisor at 0.1 or more for progress 0
		/// and above.
		/// </summary>
		public virtual float GetScaleZ(float value){
			return (value31.z+value32.z/(value+0.1f))*GetDIRZ();
		}
		

        /// <summary>
        /// Puts node 1 at distance bili from node 0 toward node 2, then lifts it by h. For example,
        /// node 0 at (0,0,0), node 2 at (4,0,0), bili 0.5 and h 1 give (0.5,1,0).
        /// </summary>
        public virtual void CheckmovePath()
        {
            movePath[1].position = Vector3.Normalize(movePath[2].position - movePath[0].position)*bili + movePath[0].position;
            float raisedY = (movePath[1].position.y + h);
			Vector3 middlePos=movePath[1].position;
	        middlePos.y =(raisedY);
			movePath[1].position =(middlePos);
        }

        public virtual void OnDrawGizmos()
        {
            if (movePath != null)
            {
                iTween.DrawPath(movePath, Color.magenta);
                Gizmos.color = Color.black;
            }
        }

        /// <summary>
        /// Both progress values restart at StartValue. The tween runs 0.1 seconds shorter than time
        /// and repeats according to itweenLoopType.
        /// </summary>
        public virtual void SlideTo()
        {
            percentage =StartValue;
            percentageTarget = StartValue;
            iTween.ValueTo(gameObject, iTween.Hash(new object[] { "from", StartValue, "to",EndValue, "time", time-0.1f, "easetype", iTween.EaseType.linear, "onupdate", "SlidePercentage" ,"looptype",itweenLoopType}));
        }
		
        public virtual void SlideToTarget()
        {
            // Drives percentageTarget on its own tween, checking for the end of each loop through
            // checkAgg.
            iTween.ValueTo(gameObject, iTween.Hash(new object[] { "from", StartValue, "to", EndValue, "time", time, "easetype", iTween.EaseType.linear, "onupdate", "SlidePercentageTarget" ,"looptype",itweenLoopType}));
        }

        public virtual void SlidePercentage(float p)
        {
            percentage = p;
            // Leads by 1% of the range in the direction of travel; for example, p=0.5 gives 0.51,
            // and p=0.995 gives 1.005, which is clamped to 1.
            percentageTarget = p + 0.01f*(EndValue-StartValue);
            if (!(percentageTarget <= 1))
                percentageTarget = 1;
            if (!(percentageTarget >= 0))
                percentageTarget = 0;
        }
		/// <summary>
		/// Only acts in LoopFormStart mode when p is exactly 1. The first such hit resets both
		/// progress values to 0, and the next hit only re-arms the toggle.
		/// </summary>
		public virtual void checkAgg(float p){
			if (LoopFormStart && p==1){
				if (@bool){
					percentage =0;
		            percentageTarget = 0;
					@bool=false;
				}else @bool=true;
			}
		}

        public virtual void SlidePercentageTarget(float p)
        {
            percentageTarget = p;
			checkAgg(p);
        }
    }
