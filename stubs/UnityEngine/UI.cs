// Stand-in for the Unity engine: the UI components that the scripts set (UnityEngine.UI) and the
// UnityEngine.Events namespace that ScoreSystem imports.
namespace UnityEngine.UI {
	public sealed class Button : Behaviour { }

	public sealed class Text : Behaviour {
		public string text = "";
	}

	public sealed class Image : Behaviour {
		public Sprite sprite;
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();
}
