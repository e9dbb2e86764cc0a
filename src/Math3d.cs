using UnityEngine;

/// <summary>
/// Geometry helpers for ladders and camera bounds.
/// </summary>
public static class Math3d
{
	/// <summary>
	/// The point of the segment nearest to point: its projection on the line, kept between the ends.
	/// </summary>
	public static Vector3 ProjectPointOnLineSegment(Vector3 linePoint1, Vector3 linePoint2, Vector3 point) {
		Vector3 segment = linePoint2 - linePoint1;
		float sqrLength = segment.sqrMagnitude;
		if (sqrLength == 0f) {
			return linePoint1;
		}
		float t = Mathf.Clamp01(Vector3.Dot(point - linePoint1, segment) / sqrLength);
		return linePoint1 + segment * t;
	}

	/// <summary>
	/// How far the point lies outside the rect along x plus along y; 0 inside it.
	/// </summary>
	public static float ManhattanDistance(Vector3 point, Rect rect) {
		float dx = Mathf.Max(rect.xMin - point.x, 0f, point.x - rect.xMax);
		float dy = Mathf.Max(rect.yMin - point.y, 0f, point.y - rect.yMax);
		return dx + dy;
	}
}
