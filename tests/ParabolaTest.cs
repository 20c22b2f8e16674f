/*
 * Checks that ParabolaController moves a ball along the three child points of its root in order.
 * The ball must stay above the straight line halfway, end exactly on the last point, and finish in
 * fewer frames at a higher game.velocidadb. The assembly attribute runs all tests one at a time,
 * since both test classes mutate static game state.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ParabolaTest
{
    /// <summary>Flies a ball from (0,0) over a top at (5,5) to (10,2); the frames it took.</summary>
    static int Vuelo(int velocidad, out ParabolaController bola, out Vector3 mitad)
    {
        UnityPlayer.Reset();
        game.velocidadb = velocidad;
        // The three points are children of this root in order: start, top, end.
        var raiz = new GameObject("PATH");
        foreach (var (x, y) in new[] { (0f, 0f), (5f, 5f), (10f, 2f) })
        {
            var punto = new GameObject("punto");
            punto.transform.SetParent(raiz.transform);
            punto.transform.position = new Vector3(x, y, 0);
        }
        bola = new GameObject("Bola").AddComponent<ParabolaController>();
        bola.ParabolaRoot = raiz;
        // The arc is built from the root's points before following starts; Animation stays true
        // until the ball arrives.
        bola.ReDoParabola();
        bola.FollowParabola();
        mitad = default;
        int frames = 0;
        // The 1000-frame cap ends the loop even if the ball never stops.
        for (; bola.Animation && frames < 1000; frames++)
        {
            UnityPlayer.Frame();
            // Keeps the last position with x up to 5, near the top of the arc.
            if (bola.transform.position.x <= 5) mitad = bola.transform.position;
        }
        return frames;
    }

    [Fact]
    public void SigueElArcoHastaElFinAlaVelocidadDelJuego()
    {
        int lento = Vuelo(10, out _, out _);
        int rapido = Vuelo(15, out var bola, out var mitad);

        // The straight line from (0,0) to (10,2) is y = 0.2x, so a midpoint above it shows the
        // path curves.
        Assert.True(mitad.y > 0.2f * mitad.x, "por encima de la recta a mitad de vuelo: " + mitad);
        Assert.Equal((10f, 2f, 0f), (bola.transform.position.x, bola.transform.position.y, bola.transform.position.z));
        Assert.False(bola.Animation);
        Assert.True(rapido < lento, rapido + " frames a 15, " + lento + " a 10");
    }
}
