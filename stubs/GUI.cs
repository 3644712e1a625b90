// Engine stand-in: the immediate-mode GUI. Nothing is drawn: each DrawTexture and Label is
// recorded with its rect, texture or text, style, colour, matrix and depth for the host to read.
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		public Font font { get; set; }
		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
		public Vector2 contentOffset { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();

		internal GUIStyle Copy()
		{
			var s = (GUIStyle)MemberwiseClone();
			s.normal = new GUIStyleState { textColor = normal.textColor };
			return s;
		}
	}

	/// <summary>One recorded GUI draw.</summary>
	public class GUIDraw
	{
		public MonoBehaviour script;
		public Rect rect;
		public Texture texture;
		public string text;
		public GUIStyle style;
		public Color color;
		public Matrix4x4 matrix;
		public int depth;
	}

	public static class GUI
	{
		internal static MonoBehaviour current;
		public static Color color { get; set; }
		public static Matrix4x4 matrix { get; set; }
		public static int depth { get; set; }

		/// <summary>
		/// Calls are recorded from anywhere here, while Unity allows GUI calls only inside OnGUI
		/// and throws elsewhere.
		/// </summary>
		static void Record(Rect position, Texture image, string text, GUIStyle style) =>
			Engine.draws.Add(new GUIDraw { script = current, rect = position, texture = image, text = text, style = style, color = color, matrix = matrix, depth = depth });

		public static void DrawTexture(Rect position, Texture image) => Record(position, image, null, null);
		public static void Label(Rect position, string text, GUIStyle style) => Record(position, null, text, style);
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) =>
			GUI.matrix = Matrix4x4.TRS(pivotPoint, 0, new Vector2(1, 1)) * Matrix4x4.TRS(Vector2.zero, 0, scale) * Matrix4x4.TRS(new Vector2(-pivotPoint.x, -pivotPoint.y), 0, new Vector2(1, 1)) * GUI.matrix;

		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) =>
			GUI.matrix = Matrix4x4.TRS(pivotPoint, 0, new Vector2(1, 1)) * Matrix4x4.TRS(Vector2.zero, angle, new Vector2(1, 1)) * Matrix4x4.TRS(new Vector2(-pivotPoint.x, -pivotPoint.y), 0, new Vector2(1, 1)) * GUI.matrix;
	}
}
