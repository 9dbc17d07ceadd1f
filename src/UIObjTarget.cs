/*
 * Keeps this UI element placed over a world target each LateUpdate by projecting the target
 * through the main camera and mapping it into the UI camera's space. Offset can be set through the
 * SetTarget overloads.
 */
using System;
using UnityEngine;

	
	[Serializable]
    public class UIObjTarget : MonoBehaviour
    {
        public Transform target;

        public SkinnedMeshRenderer render;

        public Vector3 screenPos;

        public Vector3 ViewPos;

        public Vector2 Offset;

        public bool useScreen;

        public Camera uicamera;

        public Camera maincamera;




        public virtual void LateUpdate()
     {
            // maincamera is used without a check, so it must be assigned along with uicamera and
            // target.
            if (uicamera && target)
            {
                // In this branch Offset shifts only the screen position, so in view mode it has no
                // effect.
                if (render && render.isVisible)
                {
                    screenPos = maincamera.WorldToScreenPoint(target.position);
                    ViewPos = uicamera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, uicamera.nearClipPlane));
					ViewPos.z=0;
                    screenPos.x = screenPos.x + Offset.x;
                    screenPos.y = screenPos.y + Offset.y;
					
                    if (useScreen)
                        transform.position = screenPos;
                    else
                        transform.position = ViewPos;
                }
                else
					transform.localPosition = new Vector3(-100, -100, -100);

                // With no renderer, the else branch above runs first and this block then
                // overwrites it. Offset is added in pixels in screen mode, or in UI world units
                // otherwise.
                if (!render)
                {
                    screenPos = maincamera.WorldToScreenPoint(target.position);
                    ViewPos = uicamera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, uicamera.nearClipPlane));
					ViewPos.z=0;
					if (!useScreen)
					screenPos =ViewPos;
                    screenPos.x = screenPos.x + Offset.x;
                    screenPos.y = screenPos.y + Offset.y;
					transform.position = screenPos;
                }
            }
    }


        public virtual void SetTarget(Transform target)
        {
            SetTarget(target, Vector2.zero);
        }

        /// <summary>
        /// The height becomes a vertical-only offset; for example, h 20 gives (0,20).
        /// </summary>
        public virtual void SetTarget(Transform _target, float h)
        {
            Vector2 offset = new Vector2(0, h);
            SetTarget(_target, offset);
        }


        public virtual void SetTarget(Transform _target, Vector2 offset)
        {
            target = _target;
            Offset = offset;
        }


        public virtual void SetUIcamera(Camera uicam)
        {
            uicamera = uicam;
        }


        public virtual void SetMaincamera(Camera maincam)
        {
            maincamera = maincam;
        }
    }
