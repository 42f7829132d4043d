// Stand-in for Unity's UnityEngine.UI, UnityEngine.EventSystems and UnityEngine.SceneManagement
// (not Unity): only the members the game's scripts call.
using System;

namespace UnityEngine.UI
{
	/// <summary>
	/// fillAmount is clamped to 0..1. CrossFadeAlpha fades the colour's alpha over its duration.
	/// </summary>
	public class Image : MonoBehaviour
	{
		float _fillAmount = 1;
		float fadeFrom, fadeTo, fadeTime, fadeElapsed;
		public Sprite sprite;
		public Color color = Color.white;

		public float fillAmount {
			get { return _fillAmount; }
			set { _fillAmount = Math.Max (0, Math.Min (1, value)); }
		}

		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale)
		{
			fadeFrom = color.a;
			fadeTo = alpha;
			fadeTime = duration;
			fadeElapsed = 0;
		}

		void Update ()
		{
			if (fadeTime <= 0)
				return;
			fadeElapsed = Math.Min (fadeElapsed + Time.deltaTime, fadeTime);
			color.a = fadeFrom + (fadeTo - fadeFrom) * fadeElapsed / fadeTime;
			if (fadeElapsed >= fadeTime)
				fadeTime = 0;
		}
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class ScrollRect : Behaviour
	{
	}
}

namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler
	{
		void OnPointerDown (PointerEventData eventData);
	}

	public class PointerEventData
	{
	}
}

namespace UnityEngine.SceneManagement
{
	// The scripts only name this namespace in a using.
	static class SceneManagementUsing
	{
	}
}
