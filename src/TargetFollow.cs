/*
 * Moves this object toward a target with frame-rate-scaled smoothing, optionally keeping it facing
 * the target, and forwards screen effect calls to one of three CameraBGEffect slots by index.
 * Rotation, target height and a child direction transform are animated with iTween tweens that
 * call back into this component.
 */
using System;
using UnityEngine;

	
	/// <summary>
	/// Eases toward the target plus offset each LateUpdate, after targets have moved, and forwards
	/// screen effects to the CameraEffect slot chosen by id.
	/// </summary>
	[Serializable]
    public class TargetFollow : MonoBehaviour
    {
        public Transform target;

        public float smooth;

        public bool LookAt;

        public Transform CameraDirTr;

        public Vector3 offset;

        public MeshRenderer HeiPing;

        public MeshRenderer HeiPing_Middle;

        public MeshRenderer HeiPing_Top;

        private int I;

        private int ShanCishu;

        public int ChangeID;

		/// <summary>
		/// Three slots; every forwarding method indexes this array directly, so ids must be 0 to 2.
		/// </summary>
		public CameraBGEffect[] CameraEffect;

		public Vector3 end;


        public TargetFollow()
        {
            smooth = 5.0f;
            CameraEffect = new CameraBGEffect[3];
        }

        public virtual void Start()
        {
        }

        public virtual void SetOffset(Vector3 value)
        {
            offset = value;
        }

        public virtual void SetSpeed(float value)
        {
            SetSmooth( value);
        }


        public virtual void SetSmooth(float value)
        {
            smooth = value;
        }

        public virtual void SetTarget(Transform TR)
        {
            target = TR;
        }

        public virtual void LateUpdate()
       {

            // Each frame moves a fraction deltaTime*smooth of the remaining distance. For example,
            // smooth 5 at 60 frames per second closes about 8% per frame, and once that product
            // reaches 1 the object lands on the target.
            if (target && (target != null))
            {
                
                end = target.position;
                if (offset != Vector3.zero)
                    end = end + offset;
                gameObject.transform.position = Vector3.Lerp(gameObject.transform.position,end,
                                                 Time.deltaTime * smooth);
            }

            if (target && LookAt)
                gameObject.transform.LookAt(target);
		}
		
		
		public virtual void MoveUV( int id,Vector2 dir){
			CameraEffect[id].MoveUV(dir);
		}
		
		
		/// <summary>
		/// The float id is truncated, so 1.9 selects slot 1.
		/// </summary>
		public virtual void MoveUVEnd( float id){
			CameraEffect[(int)id].MoveUVEnd();
		}
		
		
		
		public virtual void SetCameraBack( int id,Texture2D tex){
		CameraEffect[id].SetCameraBack(tex);
		}

		
		
		public virtual void RestCameraBack(int id){
		CameraEffect[id].RestCameraBack();
		}
		
		
		
		public virtual void PlayShanPing(int id,Color colStart,Color colEnd,int num,float time){
			CameraEffect[id].PlayShanPing(colStart,colEnd,num,time);
		}
		
		
		public virtual void RoteStart( int id,int speed){
			CameraEffect[id].RoteStart(speed);
		}
		
		
		
		public virtual void RoteEnd(int id){
			CameraEffect[id].RoteEnd();
		}

        public virtual void RandComeBack(Vector3 CameraRandFirst, iTween.EaseType CameraRandType,float time)
        {
            iTween.RotateTo(gameObject,
                            iTween.Hash(new object[] {"rotation", CameraRandFirst, "time", time, "easetype", CameraRandType}));
        }


        /// <summary>
        /// Subtracts end from the current local Euler angles, then tweens the rotation to the
        /// result.
        /// </summary>
        public virtual void TargetSetRand(Vector3 end, float time, iTween.EaseType CameraRandType)
        {
            Vector3 rotation = gameObject.transform.localEulerAngles;
            rotation -= end;
            iTween.RotateTo(gameObject,
                            iTween.Hash(new object[] {"rotation", rotation, "time", time, "easetype", CameraRandType}));
        }

        /// <summary>
        /// The tween lives on the target's object, but its updates call ItweenTargetRest here,
        /// which lowers the target's local y to 0.
        /// </summary>
        public virtual void TargetRest(float time)
        {
            iTween.ValueTo(target.gameObject,
                           iTween.Hash(
                               new object[]
                                   {"from", target.gameObject.transform.localPosition.y, "to", 0, "time", time, "onupdate",
                                    "ItweenTargetRest",
                                    "onupdatetarget", gameObject}));
        }

        public virtual void ItweenTargetRest(float value)
        {
            Vector3 position = target.gameObject.transform.localPosition;
		position.y = value;
		target.gameObject.transform.localPosition =(position);
        }

        /// <summary>
        /// Tweens from the current GetDir value to value, calling MoveDir each update.
        /// </summary>
        public virtual void SetDir(float value, float time)
        {
            iTween.ValueTo(gameObject,
                           iTween.Hash(
                               new object[] {"from", GetDir(), "to", value, "time", time, "onupdate", "MoveDir",
                                             "onupdatetarget", gameObject}));
        }

        /// <summary>
        /// Writes the same value to both local y and local z, so the direction transform moves
        /// along a diagonal.
        /// </summary>
        public virtual void MoveDir(float value)
        {
            if (CameraDirTr)
            {
			Vector3 position = CameraDirTr.transform.localPosition;
			position.y = value;
			CameraDirTr.transform.localPosition =(position);
			
			Vector3 neweq2 = CameraDirTr.transform.localPosition;
			neweq2.z = value;
			CameraDirTr.transform.localPosition =(neweq2);
            }
        }

        /// <summary>
        /// Falls back to the first child when no direction transform is set; the object must have
        /// at least one child.
        /// </summary>
        public virtual float GetDir()
        {
            if (CameraDirTr == null)
                CameraDirTr = gameObject.transform.GetChild(0);
            return CameraDirTr.transform.localPosition.y;
        }
    }
