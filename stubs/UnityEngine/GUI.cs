// Stand-in for Unity's immediate-mode GUI: clicks by position, and what a frame drew kept for the example host to print.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString()
		{
			return (int)x + "," + (int)y + " " + (int)width + "x" + (int)height;
		}
	}

	public class GUIStyle
	{
		public string name;
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static int depth;
		public static List<string> drawn = new List<string>();
		static Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 offset;
		static bool clickTaken;

		internal static void Clear()
		{
			drawn.Clear();
			clickTaken = false;
		}

		static Rect Place(Rect r)
		{
			return new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			drawn.Add("label " + text);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add("texture " + image.name);
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			return Button(position, image.name);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			// Logs the style's name instead of the text.
			return Button(position, style.name);
		}

		// True in the frame the mouse is released inside; the first button drawn there takes the click.
		static bool Button(Rect position, string look)
		{
			Rect r = Place(position);
			drawn.Add("button " + r + " " + look);
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			// Only the release is checked, unlike Unity, which also needs the press to start on
			// the same button.
			if (!Input.mouseUp || clickTaken || x < r.x || x >= r.x + r.width || y < r.y || y >= r.y + r.height) {
				return false;
			}
			clickTaken = true;
			return true;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			drawn.Add("window " + Place(clientRect) + " " + text);
			BeginGroup(clientRect);
			func(id);
			EndGroup();
			return clientRect;
		}

		public static void BeginGroup(Rect position)
		{
			groups.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup()
		{
			offset = groups.Pop();
		}
	}
}
