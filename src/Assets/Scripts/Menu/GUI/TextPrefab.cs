/*
 * Component that only stores a text string for other code to read.
 */
using UnityEngine;

public class TextPrefab : MonoBehaviour
{
	public string text;
}
