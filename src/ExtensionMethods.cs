using UnityEngine;

public static class ExtensionMethods
{
	/// <summary>
	/// True when every channel differs by no more than tolerance.
	/// </summary>
	public static bool IsEqualTo(this Color color, Color other, float tolerance)
	{
		return Mathf.Abs(color.r - other.r) <= tolerance && Mathf.Abs(color.g - other.g) <= tolerance
			&& Mathf.Abs(color.b - other.b) <= tolerance && Mathf.Abs(color.a - other.a) <= tolerance;
	}

	public static void DestroyChildrens(this Transform transform)
	{
		for (int i = transform.childCount - 1; i >= 0; i--)
		{
			Object.Destroy(transform.GetChild(i).gameObject);
		}
	}
}
