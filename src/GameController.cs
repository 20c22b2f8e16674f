/*
 * Runs one timed round of the Principal scene and its HUD. FixedUpdate adds time to the shared
 * game state, ends the round by paying out the round's money scaled by prestige and loading the
 * shop or an ending, and restarts the scene whenever perdi is raised. JugadorScript raises perdi
 * when a hand fills with balls, and the ReSpawner coroutine raises it one second after the balls
 * are dropped. Update redraws the prestige and stamina icons from game.combo and game.aguante.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// ReSpawner fills this list and EsperarBolitas empties it as soon as it starts, so it holds
    /// the three balls only during that call.
    /// </summary>
    public List<GameObject> Bolas = new List<GameObject>();
    /// <summary>
    /// Static, and looked up again on each load through estoyPerdido, so the search for /Jugador
    /// runs only on the first FixedUpdate.
    /// </summary>
    public static GameObject jugadorE;
    System.Collections.IEnumerator coroutine;
    public JugadorScript jugador;
    public bool estoyPerdido;
    public bool perdi;
    public Image ImagenP;
    public Image ImagenE;

    void Start()
    {
        // A reload after a dropped catch keeps the prestige that CargarScena banked.
        if(game.perfect)
        {
            // perfect is still true here only when the previous round ended without going through
            // CargarScena, so prestige starts again from 0.
            game.prestigio = 0;
        }
        if(game.vivecien)
        {
            // CargarScena sets vivecien when game.salva was on, so the reloaded round runs with
            // velocidadb 15 instead of the 10 that CargarScena sets otherwise.
            game.velocidadb = 15;
        }
        game.perfect = true;
        perdi = false;
        estoyPerdido = true;
    }

    void FixedUpdate()
    {
        
        // Neither Start nor CargarScena resets tiempoAsalto, so the round clock keeps running
        // across restarts.
        game.tiempoAsalto += Time.deltaTime;

        if(perdi)
        {
            game.perfect = false;
            CargarScena();
        }
        // Ends the round after 15 s. Example: combo 30 in a perfect round adds 0.3 to prestige;
        // with prestigio at 0.3 and dineroRonda at 1500, dineroPrestigio is 450 and dinero grows
        // by 1950.
        if(game.tiempoAsalto > 15f)
        {
            

            if(game.perfect)
            {
                game.prestigio += (game.combo / 100f);
                game.combo = 0;
                
            }
            game.dineroPrestigio = game.dineroRonda * game.prestigio;
            
            print("dinero ronda" + game.dineroRonda);
            game.dinero += (game.dineroRonda + game.dineroPrestigio);
            print("presstigio" + game.prestigio);
            print("dinero" + game.dinero);
            print("dinero prestigio" + game.dineroPrestigio);
            game.vivecien = false;
            print("aguante restante" + game.aguante);
            // This is an exact float comparison, so asaltos must equal 10 to pick an ending; a
            // total above 10000 loads FinalBueno.
            if(game.asaltos == 10f)
            {
                SceneManager.UnloadScene("Principal");
                if(game.dinero > 10000f)
                {
                    SceneManager.LoadScene("FinalBueno", LoadSceneMode.Single);
                }
                else
                {
                    SceneManager.LoadScene("FinalMalo", LoadSceneMode.Single);
                }
            }
            else
            {
                SceneManager.UnloadScene("Principal");
                SceneManager.LoadScene("Shop", LoadSceneMode.Additive);

            }  
        }
        if(estoyPerdido)
        {
            jugadorE = GameObject.Find("/Jugador");
            estoyPerdido = false;
        }
        if(jugadorE != null)
        {
            // JugadorScript clears puedoSpawnear when a hand fills; setting it back here makes
            // ReSpawner run once for each drop.
            if(jugadorE.GetComponent<JugadorScript>().puedoSpawnear == false)
            {
                ReSpawner();
                jugadorE.GetComponent<JugadorScript>().puedoSpawnear = true;
            }
        }
    }
    
    void Update()
    {
        // Clamps stamina at 0; the icon bands below cover 0 to 100 in steps of 20, and values
        // above 100 keep the last icon.
        if(game.aguante < 0)
        {
            game.aguante = 0;
        }
        // Only combos of exactly 0, 20, 30, 40, 50 or 60 change the icon. A combo of 25, for
        // example, keeps p1 from 20, and each match loads the sprite from Resources again on every
        // frame.
        if(Mathf.Approximately(game.combo / 100f, 0f))
        {
            ImagenP.sprite = Resources.Load<Sprite>("Arte/Hud/p0");
        }
        if(Mathf.Approximately(game.combo / 100f, 0.2f))
        {
            ImagenP.sprite = Resources.Load<Sprite>("Arte/Hud/p1");
        }
        if(Mathf.Approximately(game.combo / 100f, 0.3f))
        {
            ImagenP.sprite = Resources.Load<Sprite>("Arte/Hud/p2");
        }
        if(Mathf.Approximately(game.combo / 100f, 0.4f))
        {
            ImagenP.sprite = Resources.Load<Sprite>("Arte/Hud/p3");
        }
        if(Mathf.Approximately(game.combo / 100f, 0.5f))
        {
            ImagenP.sprite = Resources.Load<Sprite>("Arte/Hud/p4");
        }
        if(Mathf.Approximately(game.combo / 100f, 0.6f))
        {
            ImagenP.sprite = Resources.Load<Sprite>("Arte/Hud/p6");
        }
        if(game.aguante == 0)
        {
            ImagenE.sprite = Resources.Load<Sprite>("Arte/Hud/e0");
        }
        if(game.aguante > 0 && game.aguante <= 20)
        {
            ImagenE.sprite = Resources.Load<Sprite>("Arte/Hud/e1");
        }
        if(game.aguante > 20 && game.aguante <= 40)
        {
            ImagenE.sprite = Resources.Load<Sprite>("Arte/Hud/e2");
        }
        if(game.aguante > 40 && game.aguante <= 60)
        {
            ImagenE.sprite = Resources.Load<Sprite>("Arte/Hud/e3");
        }
        if(game.aguante > 60 && game.aguante <= 80)
        {
            ImagenE.sprite = Resources.Load<Sprite>("Arte/Hud/e4");
        }
        if(game.aguante > 80 && game.aguante <= 100)
        {
            ImagenE.sprite = Resources.Load<Sprite>("Arte/Hud/e6");
        }

    }
    /// <summary>
    /// Turns gravity on for the three balls so they fall, then starts EsperarBolitas.
    /// </summary>
    public void ReSpawner()
    {

        Bolas.Add(GameObject.Find("/Jugador/Bolita"));
        Bolas.Add(GameObject.Find("/Jugador/Bolita2"));
        Bolas.Add(GameObject.Find("/Jugador/Bolita3"));
        foreach (GameObject _b in Bolas)
        {
            _b.GetComponent<Rigidbody2D>().gravityScale = 1;
        }
        this.coroutine = EsperarBolitas(1.0f);
        StartCoroutine(this.coroutine);
    }

    /// <summary>
    /// Bolas.Clear runs synchronously inside StartCoroutine, before the wait, so repeated calls
    /// never stack duplicates; after waitTime seconds perdi triggers a restart.
    /// </summary>
    private IEnumerator EsperarBolitas(float waitTime)
    {
        Bolas.Clear();
        yield return new WaitForSeconds(waitTime);
        perdi = true;
    }

    /// <summary>
    /// Restarts the round: banks the combo as prestige (combo 45 adds 0.45), then chooses the next
    /// round's ball speed from game.salva and clears that flag.
    /// </summary>
    void CargarScena()
    {
        if(game.salva)
        {
            game.vivecien = true;
        }

        else
        {
            game.vivecien = false;
            game.velocidadb = 10;
        }
        game.prestigio += (game.combo / 100f);
        print("el largo del combo fue: " + game.combo);
        game.combo = 0;
        game.salva = false;
        perdi = false;
        SceneManager.LoadScene("Principal", LoadSceneMode.Additive);
        SceneManager.UnloadScene("Principal");
    }
}
