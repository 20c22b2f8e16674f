/*
 * Runs a timed shop between rounds, working on the static state held in game. Start resets
 * per-round values, hides every purchase marker and counts a new round. Each buy method spends
 * game.dinero at most once per visit and applies its effect. After 15 seconds FixedUpdate adds the
 * next scene, Principal or Ayudante depending on the helper purchase, and unloads Shop.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Shop_buttons : MonoBehaviour
{

    int precio;
    public Text TextScore;
    public static int aguante;
    /// <summary>
    /// Static purchase flags, cleared in Start, so each item can be bought at most once per shop
    /// visit.
    /// </summary>
    static bool check1;
    static bool check2;
    static bool check3;
    static bool check4;
    static bool check5;
    static bool check6;

    public GameObject Type_1;
    public GameObject Type_2;
    public GameObject Type_3;
    public GameObject Type_4;
    public GameObject Type_5;
    public GameObject Type_6;

    public float time_start;



    void Start()
    {
        Type_1.gameObject.SetActive(false);
        Type_2.gameObject.SetActive(false);
        Type_3.gameObject.SetActive(false);
        Type_4.gameObject.SetActive(false);
        Type_5.gameObject.SetActive(false);
        Type_6.gameObject.SetActive(false);
        check1 = false;
        check2 = false;
        check3 = false;
        check4 = false;
        check5 = false;
        check6 = false;
        game.salva = false;
        game.ayuda = false;
        game.vivecien = false;
        // Entering the shop counts a new round and clears that round's timer, prestige and money
        // totals.
        game.asaltos++;
        game.tiempoAsalto = 0;
        game.prestigio = 0;
        game.dineroRonda = 0;
        game.dineroPrestigio = 0;
        Hud_controller.time = 15f;


    }

    private void FixedUpdate()
    {
        // Inside FixedUpdate Time.deltaTime returns the fixed step, so time_start counts game
        // seconds.
        time_start = time_start + Time.deltaTime;
        // Stamina is capped on every step, so bonuses clip: 60 plus Agua's 50 gives 110, which is
        // stored as 100.
        if (game.aguante > 100)
        {
            game.aguante = 100;
        }
        if (time_start >= 15)
        {
            // If the helper was bought, stamina is refilled to 100 and the Ayudante scene is
            // loaded instead of Principal.
            if (game.ayuda)
            {
                game.aguante = 100;
                SceneManager.LoadScene("Ayudante", LoadSceneMode.Additive);
            }
            else
            {
                SceneManager.LoadScene("Principal", LoadSceneMode.Additive);
                Hud_controller.time = 15f;
            }
            SceneManager.UnloadScene("Shop");
        }
        // Copies game.aguante into this class's static field and into the score label.
        aguante = game.aguante;
        if (TextScore != null)
        {
            TextScore.GetComponent<Text>().text = aguante.ToString();
        }

    }


    public void imprimirDinero()
    {
        print("dinero despues de compra" + game.dinero);
        print("aguante restante" + game.aguante);
    }

    public void vive100()
    {

        precio = 1500;
        // Every buy method follows this pattern: the price must not exceed current money, and the
        // item must not have been bought this visit.
        if (precio <= game.dinero && !check1)
        {
            game.dinero = game.dinero - precio;
            imprimirDinero();
            check1 = true;
            Type_1.gameObject.SetActive(true);
            game.aguante = game.aguante + 100;
            Debug.Log(game.vivecien);
        }





    }

    public void cocosete()
    {


        precio = 500;
        if (precio <= game.dinero && !check2)
        {
            game.dinero = game.dinero - precio;
            imprimirDinero();
            check2 = true;
            Type_2.gameObject.SetActive(true);
            game.aguante = game.aguante + 20;
            Debug.Log(game.aguante);
        }


    }

    public void Agua()
    {

        precio = 1000;
        if (precio <= game.dinero && !check3)
        {
            game.dinero = game.dinero - precio;
            imprimirDinero();
            check3 = true;
            Type_3.gameObject.SetActive(true);
            game.aguante = game.aguante + 50;
            Debug.Log(game.aguante);
        }

    }

    public void festival()
    {

        precio = 500;
        if (precio <= game.dinero && !check4)
        {
            game.dinero = game.dinero - precio;
            imprimirDinero();
            check4 = true;
            Type_4.gameObject.SetActive(true);
            // Sets velocidadb to 15; game starts it at 10.
            game.vivecien = true;
            game.velocidadb = 15;
            Debug.Log(game.aguante);
        }


    }

    public void ayudante()
    {

        precio = 4500;
        if (precio <= game.dinero && !check5)
        {
            game.dinero = game.dinero - precio;
            imprimirDinero();
            check5 = true;
            Type_5.gameObject.SetActive(true);
            game.ayuda = true;
            game.aguante = game.aguante + 100;
            Debug.Log(game.ayuda);
        }

    }

    /// <summary>
    /// Only sets game.salva and does not change stamina.
    /// </summary>
    public void salvavidas()
    {

        precio = 2000;
        if (precio <= game.dinero && !check6)
        {
            game.dinero = game.dinero - precio;
            imprimirDinero();
            check6 = true;
            Type_6.gameObject.SetActive(true);
            game.salva = true;
            Debug.Log(game.salva);
        }





    }
}
