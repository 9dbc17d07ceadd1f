/*
 * Returns the 3D camera, looked up once through HUB.GetHUB("Camera") and then cached in Camera_3D.
 */
using UnityEngine;

[System.Serializable]
public class GameCamera : GameComponent
{
	public Camera Camera_3D;
	
	public virtual void Start()
	{
		
	}
	
	public virtual void Update()
	{
		
	}
	
	public virtual Camera GetCamera_3D()
	{
        if(Camera_3D == null)
            Camera_3D = this.HUB.GetHUB("Camera").gameObject.GetComponent<Camera>();
        return Camera_3D;
     }
	
}
