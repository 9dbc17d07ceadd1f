// Stand-in for NGUI's UICamera: sits on the UI camera; finds the UI object under a touch and sends NGUI's messages (OnClick) to it.
// Prefab fields: eventReceiverMask (layer mask, default all layers).
using System.Linq;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public LayerMask eventReceiverMask = -1;

	/// <summary>The UI object under the last touch (null if none).</summary>
	public static GameObject hoveredObject;

	/// <summary>A touch at a screen point: casts a ray through each active UI camera (deepest first)
	/// against its event mask and sets hoveredObject to the object hit.</summary>
	public static GameObject Hover(Vector2 screenPos)
	{
		hoveredObject = null;
		var cams = FindObjectsOfType(typeof(UICamera)).Cast<UICamera>()
			.Select(u => (ui: u, cam: u.GetComponent<Camera>()))
			.Where(p => p.ui.enabled && p.cam && p.cam.enabled)
			.OrderByDescending(p => p.cam.depth);
		foreach (var (ui, cam) in cams)
			if (Physics.Raycast(cam.ScreenPointToRay(screenPos), out RaycastHit hit, cam.farClipPlane, ui.eventReceiverMask & cam.cullingMask))
				return hoveredObject = hit.collider.gameObject;
		return null;
	}

	/// <summary>Sends an NGUI message (e.g. "OnClick") to an active object's scripts.</summary>
	public static void Notify(GameObject go, string message, object param)
	{
		if (go && go.activeInHierarchy) go.SendMessage(message, param, SendMessageOptions.DontRequireReceiver);
	}
}
