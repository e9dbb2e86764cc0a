using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using RSG;
using UnityEngine;
using UnityEngine.UI;

public static class Extensions
{
	//-------------- Enums and strings --------------

	/// <summary>
	/// The [StringValue] of an enum member; null for a member without one (e.g. Level.None).
	/// </summary>
	public static string GetStringValue(this Enum value) {
		var field = value.GetType().GetField(value.ToString());
		if (field == null) {
			return null;
		}
		var attributes = (StringValueAttribute[])field.GetCustomAttributes(typeof(StringValueAttribute), false);
		return attributes.Length > 0 ? attributes[0].StringValue : null;
	}

	/// <summary>
	/// The level whose scene has this name ("Level1" gives Tar); None for any other scene.
	/// </summary>
	public static Level LevelBySceneName(this string sceneName) {
		return GetValues<Level>().FirstOrDefault(level => level != Level.None && level.GetStringValue() == sceneName);
	}

	/// <summary>
	/// The member of that name; throws for a name the enum lacks.
	/// </summary>
	public static T ParseEnum<T>(this string value) {
		return (T)Enum.Parse(typeof(T), value, true);
	}

	/// <summary>
	/// The member whose [StringValue] is the text ("treeQuest" gives QuestName.FindAxe), else the
	/// member of that name; throws when neither stands.
	/// </summary>
	public static T EnumValue<T>(string value) {
		foreach (T member in Enum.GetValues(typeof(T))) {
			if (((Enum)(object)member).GetStringValue() == value) {
				return member;
			}
		}
		return ParseEnum<T>(value);
	}

	public static IEnumerable<T> GetValues<T>() {
		return Enum.GetValues(typeof(T)).Cast<T>();
	}

	//-------------- Collections --------------

	public static string ExtToString<T>(this IEnumerable<T> collection) {
		if (collection == null) {
			return "null";
		}
		return "[" + string.Join(", ", collection.Select(item => item == null ? "null" : item.ToString()).ToArray()) + "]";
	}

	public static T GetRandomValue<T>(this IList<T> list) {
		return list[UnityEngine.Random.Range(0, list.Count)];
	}

	/// <summary>
	/// A random element other than except, unless nothing else is there.
	/// </summary>
	public static T GetRandomValue<T>(this IList<T> list, T except) {
		var others = list.Where(item => !Equals(item, except)).ToList();
		return others.Count > 0 ? others.GetRandomValue() : list.GetRandomValue();
	}

	public static bool IsFirst<T>(this IList<T> list, T item) {
		return list.Count > 0 && Equals(list[0], item);
	}

	/// <summary>
	/// The element after current, the first after the last one; the first one when current is not
	/// in the list.
	/// </summary>
	public static T next<T>(this IList<T> list, T current) {
		return list[(list.IndexOf(current) + 1) % list.Count];
	}

	/// <summary>
	/// The element with the least key; default(T) for an empty collection.
	/// </summary>
	public static T MinBy<T>(this IEnumerable<T> collection, Func<T, float> key) {
		T best = default(T);
		float bestKey = float.PositiveInfinity;
		bool any = false;
		foreach (var item in collection) {
			float k = key(item);
			if (!any || k < bestKey) {
				best = item;
				bestKey = k;
				any = true;
			}
		}
		return best;
	}

	/// <summary>
	/// A deep copy of [Serializable] data, made the way the saves are written.
	/// </summary>
	public static T Clone<T>(this T source) {
		if (source == null) {
			return default(T);
		}
		var formatter = new BinaryFormatter();
		using (var stream = new MemoryStream()) {
			formatter.Serialize(stream, source);
			stream.Position = 0;
			return (T)formatter.Deserialize(stream);
		}
	}

	public static void SafeExecute(this Action action) {
		if (action != null) {
			action();
		}
	}

	//-------------- Scene objects --------------

	/// <summary>
	/// The names from the root down, e.g. "Level/Props/Rock".
	/// </summary>
	public static string Path(this Transform transform) {
		string path = transform.name;
		for (var parent = transform.parent; parent != null; parent = parent.parent) {
			path = parent.name + "/" + path;
		}
		return path;
	}

	public static IEnumerable<Transform> Children(this Transform transform) {
		var children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++) {
			children.Add(transform.GetChild(i));
		}
		return children;
	}

	/// <summary>
	/// The nearest descendant of that name, searched level by level.
	/// </summary>
	public static Transform FindDeepChild(this Transform transform, string name) {
		var queue = new Queue<Transform>(transform.Children());
		while (queue.Count > 0) {
			var child = queue.Dequeue();
			if (child.name == name) {
				return child;
			}
			foreach (var grandChild in child.Children()) {
				queue.Enqueue(grandChild);
			}
		}
		return null;
	}

	public static void SetLayer(this Transform transform, int layer) {
		transform.gameObject.layer = layer;
	}

	public static void SetLayerToAllSubtree(this Transform transform, int layer) {
		transform.SetLayer(layer);
		foreach (var child in transform.Children()) {
			child.SetLayerToAllSubtree(layer);
		}
	}

	/// <summary>
	/// The T components on the direct children, active or not; the object itself and deeper
	/// descendants are left out, so a composed condition gets only its own parts.
	/// </summary>
	public static List<T> GetComponentsInMyChildren<T>(this Component component) {
		var result = new List<T>();
		foreach (var child in component.transform.Children()) {
			result.AddRange(child.GetComponents<T>());
		}
		return result;
	}

	/// <summary>
	/// Sets whether this collider ignores every collider on other and its children.
	/// </summary>
	public static void IgnoreCollision(this Collider2D collider, GameObject other, bool ignore) {
		foreach (var otherCollider in other.GetComponentsInChildren<Collider2D>(true)) {
			Physics2D.IgnoreCollision(collider, otherCollider, ignore);
		}
	}

	public static void ChangeAlpha(this Material material, float alpha) {
		var color = material.color;
		color.a = alpha;
		material.color = color;
	}

	public static void ChangeAlpha(this SpriteRenderer renderer, float alpha) {
		var color = renderer.color;
		color.a = alpha;
		renderer.color = color;
	}

	public static void ChangeAlpha(this Graphic graphic, float alpha) {
		var color = graphic.color;
		color.a = alpha;
		graphic.color = color;
	}

	/// <summary>
	/// The name a LinkSaver registered the object under, to store in saved state; null for no object.
	/// </summary>
	public static string link(this GameObject gameObject) {
		if (gameObject == null) {
			return null;
		}
		var saver = gameObject.GetComponent<LinkSaver>();
		return saver != null ? saver.name : null;
	}

	/// <summary>
	/// The object registered under a link; null for a null link.
	/// </summary>
	public static GameObject gameObject(this string link) {
		return link == null ? null : Singleton<LevelManager>.Instance.linkedGameObjects[link];
	}

	/// <summary>
	/// Animates a float from its current value to target over duration of game time. A running
	/// animation in the same animator is stopped first (its promise stays pending).
	/// </summary>
	public static IPromise AnimateFloat(this Component host, ref FloatAnimator animator, Action<float> set, Func<float> get, float target, float duration) {
		if (animator != null && animator.animating) {
			animator.Interrupt();
		}
		animator = new FloatAnimator(get(), target, duration, set);
		return animator.WaitFinished();
	}

	public static IPromise AnimateVector3(this Component host, ref Vector3Animator animator, Action<Vector3> set, Func<Vector3> get, Vector3 target, float duration) {
		if (animator != null && animator.animating) {
			animator.Interrupt();
		}
		animator = new Vector3Animator(get(), target, duration, set);
		return animator.WaitFinished();
	}

	//-------------- Vectors and rects --------------

	public static Vector3 change(this Vector3 vector, float? x = null, float? y = null, float? z = null) {
		return new Vector3(x ?? vector.x, y ?? vector.y, z ?? vector.z);
	}

	public static Vector2 xy(this Vector3 vector) {
		return new Vector2(vector.x, vector.y);
	}

	public static Vector3 xy0(this Vector2 vector) {
		return new Vector3(vector.x, vector.y, 0f);
	}

	public static Vector3 withZ(this Vector2 vector, float z) {
		return new Vector3(vector.x, vector.y, z);
	}

	public static Vector2 mult(this Vector2 a, Vector2 b) {
		return new Vector2(a.x * b.x, a.y * b.y);
	}

	/// <summary>
	/// a - b in the plane (z is 0).
	/// </summary>
	public static Vector3 DifferenceXY(this Vector3 a, Vector3 b) {
		return new Vector3(a.x - b.x, a.y - b.y, 0f);
	}

	public static Vector3 SetZeroXY(this Vector3 vector) {
		return new Vector3(0f, 0f, vector.z);
	}

	public static Vector2 Clamp(this Rect rect, Vector2 point) {
		return new Vector2(Mathf.Clamp(point.x, rect.xMin, rect.xMax), Mathf.Clamp(point.y, rect.yMin, rect.yMax));
	}

	public static void Clamp(this Rect rect, ref float x, ref float y) {
		x = Mathf.Clamp(x, rect.xMin, rect.xMax);
		y = Mathf.Clamp(y, rect.yMin, rect.yMax);
	}

	/// <summary>
	/// The rect moved by delta's position and shrunk by delta's size.
	/// </summary>
	public static Rect Reduced(this Rect rect, Rect delta) {
		return new Rect(rect.x + delta.x, rect.y + delta.y, rect.width - delta.width, rect.height - delta.height);
	}

	//-------------- Helpers --------------

	/// <summary>
	/// "#e6ccac" or "e6ccac", with an optional alpha byte after the colour.
	/// </summary>
	public static Color hexToColor(string hex) {
		hex = hex.TrimStart('#');
		byte r = Convert.ToByte(hex.Substring(0, 2), 16);
		byte g = Convert.ToByte(hex.Substring(2, 2), 16);
		byte b = Convert.ToByte(hex.Substring(4, 2), 16);
		byte a = hex.Length >= 8 ? Convert.ToByte(hex.Substring(6, 2), 16) : (byte)255;
		return new Color32(r, g, b, a);
	}

	public static Vector2 GetDirectionVector2DFromAngle(float degrees) {
		float radians = degrees * Mathf.Deg2Rad;
		return new Vector2(Mathf.Cos(radians), Mathf.Sin(radians));
	}

	/// <summary>
	/// The angle of the vector from the x axis, in degrees.
	/// </summary>
	public static float PolarAngle(Vector2 vector) {
		return Mathf.Atan2(vector.y, vector.x) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// The mask with the bit set (value 1) or cleared (value 0).
	/// </summary>
	public static int setbit(int mask, int bit, int value) {
		return value != 0 ? mask | (1 << bit) : mask & ~(1 << bit);
	}

	/// <summary>
	/// The screen's aspect as the nearest of the ratios the art is made for ("16x9", "16x10", "4x3");
	/// the original names can't be recovered from the files.
	/// </summary>
	public static string AspectRatio() {
		float aspect = Screen.height > 0 ? (float)Screen.width / Screen.height : 16f / 9f;
		var ratios = new Dictionary<string, float> { { "16x9", 16f / 9f }, { "16x10", 16f / 10f }, { "4x3", 4f / 3f } };
		return ratios.MinBy(pair => Mathf.Abs(pair.Value - aspect)).Key;
	}
}
