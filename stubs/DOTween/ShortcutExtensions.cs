// Stand-in for DOTween's DG.Tweening (not DOTween): only DOJump, written from the game's calls. The
// jump is a component on its object, run by the engine's Update over stand-in time.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		/// <summary>
		/// Moves target to endValue (world) over duration: x and z in a straight line, y in numJumps
		/// arcs of height jumpPower over that line, ending exactly on endValue.
		/// </summary>
		public static void DOJump (this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			Jump jump = target.gameObject.AddComponent<Jump> ();
			jump.from = target.position;
			jump.to = endValue;
			jump.power = jumpPower;
			jump.jumps = Math.Max (1, numJumps);
			jump.duration = duration;
		}
	}

	class Jump : MonoBehaviour
	{
		internal Vector3 from, to;
		internal float power, duration, elapsed;
		internal int jumps;

		void Update ()
		{
			elapsed += Time.deltaTime;
			if (duration <= 0 || elapsed >= duration) {
				transform.position = to;
				Destroy (this);
				enabled = false;
				return;
			}
			float p = elapsed / duration, f = p * jumps % 1;
			transform.position = Vector3.Lerp (from, to, p) + new Vector3 (0, power * 4 * f * (1 - f), 0);
		}
	}
}
