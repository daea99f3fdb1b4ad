/*
 * Keeps a GUIStyle on a prefab and, through the implicit conversion, lets it be passed wherever a
 * GUIStyle is expected. ToolTip writes its text to GUIControl.specialToolTip every frame from
 * StartHover until EndHover.
 */
using UnityEngine;

public class GUIStylePrefab : MonoBehaviour
{
	public GUIStyle style;

	public static implicit operator GUIStyle(GUIStylePrefab prefab)
	{
		return prefab.style;
	}
}

namespace NsGUI
{
		public class ToolTip : MonoBehaviour
		{
			[HideInInspector]
			public bool hovering;
			public string tooltip = "";
	
			public void StartHover()
			{
				StopAllCoroutines();
				StartCoroutine(setTooltip());
				hovering = true;
			}
	
			public void EndHover()
			{
				StopAllCoroutines();
				hovering = false;
			}
	
			System.Collections.IEnumerator setTooltip()
			{
				while (tooltip != "")
				{
					GUIControl.inst.specialToolTip = tooltip;
					yield return null;
				}
			}
        }
}
