// Stand-in for the Unity engine: GUIStyle, GUIStyleState, GUIContent and GUISkin, plain data for IMGUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public sealed class GUIStyleState
	{
		[SerializeField] private Texture2D m_Background;
		[SerializeField] private Color m_TextColor = Color.black;

		public Texture2D background { get { return m_Background; } set { m_Background = value; } }
		public Color textColor { get { return m_TextColor; } set { m_TextColor = value; } }

		internal GUIStyleState Copy()
		{
			return new GUIStyleState { m_Background = m_Background, m_TextColor = m_TextColor };
		}
	}

	[Serializable]
	public class GUIStyle
	{
		[SerializeField] private TextAnchor m_Alignment;
		[SerializeField] private Vector2 m_ContentOffset;
		[SerializeField] private int m_FontSize;
		[SerializeField] private GUIStyleState m_Normal = new GUIStyleState();

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			if (other == null) return;
			m_Alignment = other.m_Alignment;
			m_ContentOffset = other.m_ContentOffset;
			m_FontSize = other.m_FontSize;
			m_Normal = other.normal.Copy();
		}

		public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
		public Vector2 contentOffset { get { return m_ContentOffset; } set { m_ContentOffset = value; } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }

		public GUIStyleState normal
		{
			get { return m_Normal ?? (m_Normal = new GUIStyleState()); }
			set { m_Normal = value; }
		}

		// A plain estimate: lines of text (wrapped at the width) times a line height from the font size.
		public float CalcHeight(GUIContent content, float width)
		{
			float size = m_FontSize > 0 ? m_FontSize : 13f;
			string text = content == null || content.text == null ? "" : content.text;
			int charsPerLine = Math.Max(1, (int)(width / (size * 0.55f)));
			int lines = 0;
			foreach (string line in text.Split('\n'))
				lines += Math.Max(1, (line.Length + charsPerLine - 1) / charsPerLine);
			return lines * size * 1.3f;
		}

		// A style named in the current skin, e.g. (GUIStyle)"label".
		public static implicit operator GUIStyle(string str)
		{
			return GUI.skin.GetStyle(str);
		}
	}

	public class GUIContent
	{
		public string text { get; set; } = "";
		public string tooltip { get; set; } = "";
		public Texture image { get; set; }

		/// <summary>
		/// Internal in this stub, so code outside the engine cannot call it, unlike Unity, where
		/// the parameterless GUIContent constructor is public.
		/// </summary>
		internal GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public GUIContent(Texture image, string tooltip) { this.image = image; this.tooltip = tooltip; }

		/// <summary>
		/// Gives a new empty GUIContent on each read in this stub, unlike Unity, where none is one
		/// shared instance.
		/// </summary>
		public static GUIContent none { get { return new GUIContent(); } }
	}

	// Styles found by name (case-insensitive); a name it does not hold gets a default style, kept from then on.
	public sealed class GUISkin : Object
	{
		private readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>(StringComparer.OrdinalIgnoreCase);

		public GUISkin() { }

		public GUIStyle box { get { return GetStyle("box"); } set { styles["box"] = value; } }

		public GUIStyle GetStyle(string styleName)
		{
			string key = styleName ?? "";
			GUIStyle style;
			if (!styles.TryGetValue(key, out style) || style == null)
				styles[key] = style = new GUIStyle();
			return style;
		}
	}
}
