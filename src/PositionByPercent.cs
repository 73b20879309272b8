/*
 * Places transforms at a point given as fractions of screen width and height, converted to world
 * space through a camera. The static helpers do this on demand; the component does it once in
 * Awake, for the chosen axes plus offsets, then removes itself.
 */
using UnityEngine;

public class PositionByPercent : MonoBehaviour
{
    private enum POSITION_TO_CHANGE { BOTH, X, Y }

    [SerializeField] private Camera targetCamera;
    [SerializeField] private float x;
    [SerializeField] private float y;
    [SerializeField] private float offsetX;
    [SerializeField] private float offsetY;
    [SerializeField] private POSITION_TO_CHANGE direction;

    public static float GetRatio()
    {
        return (float)Screen.width / Screen.height;
    }

    public static Vector2 Get(float x, float y)
    {
        var v3 = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * x, Screen.height * y));
        return new Vector2(v3.x, v3.y);
    }

    public static void Set(Transform t, Vector2 v, Camera c)
    {
        Set(t, v.x, v.y, c);
    }

    public static void Set(Transform t, float x, float y, Camera c)
    {
        if (c == null)
        {
            c = Camera.main;
        }

        var pos = c.ScreenToWorldPoint(new Vector3(Screen.width * x, Screen.height * y));
        // Keeps the transform's own depth; only x and y follow the screen point.
        pos.z = t.position.z;
        t.position = pos;
    }

    private void Awake()
    {
        if (targetCamera == null)
        {
            targetCamera = Camera.main;
        }

        var t = transform.position;
        // Example: x of 0.25 on an 800-pixel-wide screen gives pixel 200 before conversion.
        var p = targetCamera.ScreenToWorldPoint(new Vector3(Screen.width * x, Screen.height * y));

        if (direction == POSITION_TO_CHANGE.BOTH || direction == POSITION_TO_CHANGE.X)
        {
            t.x = p.x + offsetX;
        }

        if (direction == POSITION_TO_CHANGE.BOTH || direction == POSITION_TO_CHANGE.Y)
        {
            t.y = p.y + offsetY;
        }

        transform.position = t;
        // Removes only this component, so positioning happens once per object.
        Destroy(this);
    }
}
