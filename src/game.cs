/*
 * Holds the game's shared state in static fields, so the values survive scene loads and are read
 * and changed by the shop and ball scripts; on Start it adds the Principal scene on top of the
 * current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class game : MonoBehaviour
{
    public static bool salva = false;
    public static bool ayuda = false;
    public static bool vivecien = false;
    public static int aguante = 100;
    public static int velocidadb = 10;
    public static int asaltos = 1;
    public static float combo = 0;
    public static float prestigio = 0;
    public static float dineroRonda = 0;
    public static float dineroPrestigio = 0;
    public static float dinero = 0;
    public static float tiempoAsalto = 0;

    public static bool perfect;
    // Start is called before the first frame update
    void Start()
    {
        SceneManager.LoadScene("Principal", LoadSceneMode.Additive);
    }

    // Update is called once per frame
    void FixedUpdate()
    {

    }
}
