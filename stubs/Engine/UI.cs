// Stand-in for the engine: UI data holders (nothing is drawn), events, text and image effects.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityEngine.Events {
	/// <summary>
	/// No AddListener here, unlike Unity's UnityEvent, so only the stored method name can run.
	/// </summary>
	public class UnityEvent {
		public string methodName;
		internal Component owner;
		internal UnityEvent Copy() { UnityEvent e = (UnityEvent)Activator.CreateInstance(GetType()); e.methodName = methodName; return e; }

		// A view's "onClick": the public parameterless method of that name on the nearest component, self then parents.
		public void Invoke() {
			if (methodName != null) Persistent();
		}
		void Persistent() {
			for (Transform t = owner.transform; t is not null; t = t.parent)
				foreach (Component c in t.gameObject.GetComponents<Component>()) {
					MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
					if (m != null && m.ReturnType == typeof(void)) { m.CreateDelegate<Action>(c)(); return; }
				}
			throw new MissingMethodException("onClick: no component above " + owner.name + " has " + methodName + "()");
		}
	}
}

namespace UnityEngine.EventSystems {
	public class UIBehaviour : MonoBehaviour {
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour {
		public static EventSystem current;
		public int pixelDragThreshold = 10;
		void Awake() { current = this; }
		/// <summary>
		/// Both overloads give false, while Unity reports whether the pointer is over a UI object.
		/// </summary>
		public bool IsPointerOverGameObject() { return false; }
		public bool IsPointerOverGameObject(int pointerId) { return false; }
	}

	public class PointerEventData {}
}

namespace UnityEngine {
	public class Canvas : Behaviour {}
	public class CanvasGroup : Behaviour {
		public float alpha = 1;
		public bool interactable = true;
	}
}

namespace UnityEngine.UI {
	public class Graphic : UIBehaviour {
		public Color color = Color.white;
	}

	public class Image : Graphic {
		public Sprite sprite;
		Sprite over;
		public Sprite overrideSprite { get { return over != null ? over : sprite; } set { over = value; } }
	}

	public class Selectable : UIBehaviour {
		public bool interactable = true;
		public Graphic targetGraphic;
		/// <summary>
		/// Unity gives targetGraphic as Image only; this stub falls back to the object's own Image.
		/// </summary>
		public Image image { get { return (targetGraphic != null ? targetGraphic : GetComponent<Image>()) as Image; } set { targetGraphic = value; } }
		// Interactable unless turned off here or by a CanvasGroup above.
		public bool IsInteractable() {
			for (Transform t = transform; t is not null; t = t.parent) {
				CanvasGroup g = t.GetComponent<CanvasGroup>();
				if (g != null && !g.interactable) return false;
			}
			return interactable;
		}
	}

	public class Button : Selectable {
		public class ButtonClickedEvent : Events.UnityEvent {}
		ButtonClickedEvent click = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { click.owner = this; return click; } set { click = value; } }
	}

	public class LayoutElement : UIBehaviour {
		public float preferredHeight = -1;
	}

	public class VerticalLayoutGroup : UIBehaviour {
		public float spacing;
	}
}

namespace TMPro {
	public class TMP_Text : UnityEngine.UI.Graphic {
		public string text = "";
		public float alpha { get { return color.a; } set { color.a = value; } }
	}
	public class TextMeshProUGUI : TMP_Text {}
}

namespace UnityStandardAssets.ImageEffects {
	public class VignetteAndChromaticAberration : MonoBehaviour {}
	public class TiltShift : MonoBehaviour {}
}
