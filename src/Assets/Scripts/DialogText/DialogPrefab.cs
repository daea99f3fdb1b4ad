/*
 * Turns an inspector string into a new DialogText on each access, with one page per '>'-separated
 * part and the section tagged Boss_Start.
 */
using UnityEngine;
using System.Collections.Generic;


public class DialogPrefab : MonoBehaviour {
	public Texture2D bgTex;
	public string title;
	public string texts;

	public DialogText dialogText
	{
		get
		{
			List<string> _texts = new List<string>(texts.Split('>'));
			// For example, title Guard with texts Halt>Go gives the pages "<b>Guard</b>\nHalt" and
			// "Go".
			_texts[0] =  (title == string.Empty? string.Empty : "<b>" + title + "</b>\n") + _texts[0];
			// The base SetupDialogs is empty, so DialogC keeps this prebuilt section.
			return new DialogText{dialog = new DialogSection(_texts, new List<string>(), new List<DialogSection>(), 0, "Boss_Start"), dialogBackground = bgTex};
		}
	}
}
