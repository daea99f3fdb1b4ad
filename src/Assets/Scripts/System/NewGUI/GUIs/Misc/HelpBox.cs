/*
 * Copies the TextPrefab's text into its ToolTip once, on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace NsGUI {
    [RequireComponent(typeof(TextPrefab))]
    [RequireComponent(typeof(ToolTip))]
    public class HelpBox : MonoBehaviour {

        void Awake() {
            GetComponent<ToolTip>().tooltip = GetComponent<TextPrefab>().text;
        }
    }
}
