// Stand-in for the weapon-trail effect component (namespace Xft) that SkillClip switches on and off.
using UnityEngine;

namespace Xft
{
	public class XWeaponTrail : MonoBehaviour
	{
		/// <summary>Starts drawing the trail (there is nothing to draw here, so it only enables the component).</summary>
		public void Activate() { enabled = true; }

		public void Deactivate() { enabled = false; }
	}
}
