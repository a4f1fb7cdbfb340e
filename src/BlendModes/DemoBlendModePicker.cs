/*
 * Labels the child buttons with blend mode names and highlights the selected mode in green. A
 * click stores the chosen mode in a static field that other scripts poll.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace BlendModes
{
	public class DemoBlendModePicker : MonoBehaviour
	{
		public static BlendMode SelectedBlendMode = BlendMode.ColorDodge;

		private const int BLENDMODE_COUNT = 26;

		void Start () {
			List<Button> buttons = new List<Button> (BLENDMODE_COUNT);
	
			foreach (Transform child in transform) {
				if(child.GetComponent<Button>()) {
					buttons.Add(child.GetComponent<Button>());
				}
			}
	
			for(int i = 0; i < BLENDMODE_COUNT; i++) {
				// The copy gives each listener its own index; the for variable i is shared, so
				// capturing it would leave every listener reading 26.
				int currentButton = i; //Important!
		
				//Set Button Label Text
				buttons[currentButton].GetComponentInChildren<Text>().text = Regex.Replace((BlendMode) currentButton + "", "(\\B[A-Z])", " $1");
		
				if(((int)SelectedBlendMode) == currentButton) {
					buttons[currentButton].GetComponent<Image>().color = Color.green;
				}
		
				buttons[i].onClick.RemoveAllListeners();
		
				buttons[i].onClick.AddListener(() => {
					SelectedBlendMode = ((BlendMode) currentButton);
				
					foreach(Button b in buttons) {
						b.GetComponent<Image>().color = ((!b.Equals(buttons[currentButton])) ? Color.white : Color.green);
					}
				});
			}
		}
	}
}
