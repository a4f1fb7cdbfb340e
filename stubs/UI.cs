// Stand-in for the engine's UI module (UnityEngine.UI): buttons, texts and images, drawn nowhere.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Button : Behaviour {
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent {
			readonly List<Action> calls = new List<Action>();

			public void AddListener (Action call) { calls.Add(call); }
			public void RemoveAllListeners () { calls.Clear(); }
			public void Invoke () { calls.ForEach(call => call()); }
		}
	}

	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public Color color = Color.white;
	}
}
