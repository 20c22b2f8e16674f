/*
 * Moves between two points along an arc of a given height as t goes from 0 to 1; only the vertical
 * axis gets the arc.
 */
using UnityEngine;
using UnityEngine.UI;

public class MathParabola
{
    public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
    {   //Relativo aa la ecuacion de la parabola
        // Equals 4h·x(1−x): 0 at t = 0 and t = 1, with a peak of h at 0.5; for h = 2 and t = 0.25
        // it gives 1.5.
        System.Func<float, float> f = x => -4 * height * x * x + 4 * height * x;

        var mid = Vector3.Lerp(start, end, t);

        return new Vector3(mid.x, f(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
    }

    public static Vector2 Parabola(Vector2 start, Vector2 end, float height, float t)
    {
        System.Func<float, float> f = x => -4 * height * x * x + 4 * height * x;

        return new Vector2(Vector2.Lerp(start, end, t).x, f(t) + Mathf.Lerp(start.y, end.y, t));
    }
}
