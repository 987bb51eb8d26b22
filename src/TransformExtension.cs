using UnityEngine;

/// <summary>
/// Moves a transform along one local axis, the others kept.
/// </summary>
public static class TransformExtension
{
    public static void SetLocalPositionX(this Transform transform, float x)
    {
        Vector3 position = transform.localPosition;
        position.x = x;
        transform.localPosition = position;
    }
}
