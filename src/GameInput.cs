/*
 * Turns FingerGestures touch and drag events into raycast picks and forwards each hit object to
 * the GameMain. Every handler raycasts from PickCamera, or Camera.main when none is set, against
 * Mask up to 1000 units, and calls GameMain only when a collider is hit. GameMain sets the camera
 * and the mask while loading, and SetGM must have run before any touch arrives.
 */
using UnityEngine;

[System.Serializable]
public class GameInput : GameComponent
{
	public Camera PickCamera;
	public RaycastHit hit;
	public LayerMask Mask;

	/// <summary>
	/// Handlers are added on every enable and removed on every disable (destroy disables too), so
	/// each handler stays bound once.
	/// </summary>
	public virtual void OnEnable()
	{
		// listen for finger touch events
		FingerGestures.OnFingerDragBegin += OnFingerDragBeginHandler;
		FingerGestures.OnFingerDragMove += OnFingerDragMove;
		FingerGestures.OnFingerDragEnd += OnFingerDragEnd;
		
		FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
	}
	
	
	public virtual void OnDisable()
	{
		// unregister finger touch events
		FingerGestures.OnFingerDragBegin -= OnFingerDragBeginHandler;
		FingerGestures.OnFingerDragMove -= OnFingerDragMove;
		FingerGestures.OnFingerDragEnd -= OnFingerDragEnd;
		
		FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
	}
	
	/// <summary>
	/// Adapts the three-argument drag-begin event to OnFingerDragBegin and drops startPos, so the
	/// pick uses the current finger position.
	/// </summary>
	private void OnFingerDragBeginHandler( int fingerIndex , Vector2 fingerPos , Vector2 startPos )
	{
		OnFingerDragBegin(fingerIndex, fingerPos);
	}
	
	/// <summary>
	/// Overwritten by every handler with its own pick, so it reflects only the latest event,
	/// including null after a miss.
	/// </summary>
	GameObject picked;
	
	public virtual void FingerGestures_OnFingerDown( int fingerIndex , Vector2 fingerPos )
	{
		picked = PickObject(fingerPos);
		if(picked)
		    GetGM().OnFingerDowm( fingerIndex , fingerPos , picked );
	}
	
	/// <summary>
	/// Picks again at the release position, so an object touched on down is reported on up only if
	/// the finger is still over it.
	/// </summary>
	public virtual void FingerGestures_OnFingerUp( int fingerIndex , Vector2 fingerPos , float timeHeldDown )
	{
		picked = PickObject(fingerPos);
		if(picked)
		    GetGM().OnFingerUp( fingerIndex , fingerPos , timeHeldDown , picked );
	}
	
	
	public virtual void OnFingerDragBegin( int fingerIndex , Vector2 fingerPos )
	{
		picked = PickObject(fingerPos);
		if(picked)
		    GetGM().OnDragBegin( fingerIndex , fingerPos , picked );
    }
	
	public virtual void OnFingerDragMove( int fingerIndex , Vector2 fingerPos , Vector2 delta )
	{
		picked = PickObject(fingerPos);
		if(picked)
	        GetGM().OnDragMove( fingerIndex , fingerPos , delta , picked );
    }
	
	public virtual void OnFingerDragEnd( int fingerIndex , Vector2 fingerPos )
	{
		picked = PickObject(fingerPos);
		if(picked)
		    GetGM().OnDragEnd( fingerIndex , fingerPos , picked );
    }
	
	public virtual void FingerGestures_OnRotationBegin(Vector2 fingerPos1, Vector2 fingerPos2)
	{
		
	}
	
	public virtual void FingerGestures_OnRotationMove(Vector2 fingerPos1, Vector2 fingerPos2, float rotationAngleDelta)
	{	
	}
	
	public virtual void FingerGestures_OnRotationEnd(Vector2 fingerPos1, Vector2 fingerPos2, float totalRotationAngle)
	{
	}
	
	public virtual void SetLayerMask( LayerMask mask )
	{
		Mask = mask;
	}
	
	public virtual void SetCamera( Camera cam )
	{
		PickCamera = cam;
	}
	
	/// <summary>
	/// Camera.main is used and stored only when no camera was set; if neither exists, null is
	/// returned without a raycast.
	/// </summary>
	public virtual GameObject PickObject( Vector2 screenPos )
	{
		if(PickCamera == null)
			PickCamera = Camera.main;
		if(PickCamera)
		{
		    Ray ray = PickCamera.ScreenPointToRay(screenPos);
		    if (Physics.Raycast(ray, out hit , 1000 , Mask.value))
    		    return hit.collider.gameObject;
		}
        return null;
	}
}
