/*
 * Plain stand-in for Unity's UI components (UnityEngine.UI) and UnityEvent: values only, no drawing.
 */
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public bool raycastTarget = true;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();

		public Image image
		{
			// Unity gives targetGraphic as Image; this stub gives the first Image component.
			get { return GetComponent<Image>(); }
		}
	}

	public class CanvasScaler : Behaviour
	{
		public Vector2 referenceResolution;
		public float matchWidthOrHeight;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction calls;

		public void AddListener(UnityAction call)
		{
			calls += call;
		}

		public void Invoke()
		{
			calls?.Invoke();
		}
	}
}
