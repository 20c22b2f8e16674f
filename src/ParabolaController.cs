using UnityEngine;

/// <summary>
/// Flies its object along the arc of ParabolaRoot, whose first, middle and last children are the
/// start, the top and the end, at game.velocidadb units a second along the line from start to end.
/// </summary>
public class ParabolaController : MonoBehaviour
{
    public GameObject ParabolaRoot;
    public bool Animation;

    Vector3 inicio;
    Vector3 fin;
    float altura;
    float recorrido;

    /// <summary>
    /// Takes the arc from the current ParabolaRoot; the height is the top's above the midpoint of
    /// start and end.
    /// </summary>
    public void ReDoParabola()
    {
        Transform raiz = ParabolaRoot.transform;
        inicio = raiz.GetChild(0).position;
        fin = raiz.GetChild(raiz.childCount - 1).position;
        altura = raiz.GetChild(raiz.childCount / 2).position.y - (inicio.y + fin.y) / 2;
    }

    public void FollowParabola()
    {
        recorrido = 0;
        transform.position = inicio;
        Animation = true;
    }

    void Update()
    {
        if (Animation)
        {
            recorrido += game.velocidadb * Time.deltaTime;
            float t = Mathf.Min(recorrido / Vector3.Distance(inicio, fin), 1f);
            transform.position = t < 1f ? MathParabola.Parabola(inicio, fin, altura, t) : fin;
            Animation = t < 1f;
        }
    }
}
