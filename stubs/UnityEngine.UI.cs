// A plain stand-in for Unity's UI components, not Unity: what the game and the host use of them.
using System;

namespace UnityEngine.UI {

	public class Text : Component {
		public string text = string.Empty;
	}

	public class Image : Component {
		public Sprite sprite;
	}

	// The host delivers a tap on a shown, enabled button to its onClick.
	public class Button : Behaviour {
		public Action onClick;
	}
}
