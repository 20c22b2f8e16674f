/*
 * Controls a ball thrown between two parabola paths under the Jugador object, using a
 * ParabolaController on the same object. Space starts the first throw once, and only while
 * game.aguante is positive. FixedUpdate then counts fixed steps; after more than 120, the ball is
 * sent back along the other path if it is touching a hand and no parabola animation is running.
 * With no stamina left, the prompt is hidden and the tired indicator is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bolaController : MonoBehaviour
{
    public bool sePuedeLanzar;
    IEnumerator coroutine;
    public int temporizador;

    public bool lanzamientoInicial;
    public bool desactivateSpace;

    public GameObject Espacio;
    public GameObject Cansado;

    [SerializeField]
    private GameObject contenedorSpace;
    // Start is called before the first frame update
    void Start()
    {
        desactivateSpace = false;
        lanzamientoInicial = false;
        Espacio.SetActive(true);
        Cansado.SetActive(false);
    }

    private void FixedUpdate()
    {
        if (lanzamientoInicial == true)
        {
            // Counts to at most 121 steps, which is about 2.4 seconds at a 0.02 s fixed step.
            if (temporizador < 121)
            {
                temporizador = temporizador + 1;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && !desactivateSpace && game.aguante > 0)
        {
            lanzamientoInicial = true;
            desactivateSpace = true;
            Espacio.SetActive(false);
            contenedorSpace.SetActive(false);
        }
        else if (game.aguante <= 0)
        {
            Espacio.SetActive(false);
            contenedorSpace.SetActive(false);
            Cansado.SetActive(true);
        }
        // lanzamientoInicial is cleared whether or not the ball is returned, so this check acts
        // only once after the count.
        if (temporizador > 120 && lanzamientoInicial == true)
        {
            lanzamientoInicial = false;
            if (!GetComponent<ParabolaController>().Animation && sePuedeLanzar)
            {
                DevolverBola();
            }


        }
    }

    IEnumerator EsperarCiclo(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
    }

    public void DevolverBola()
    {
        // Swaps the path root by name and rebuilds the curve; a root with neither name is left
        // unchanged.
        if (GetComponent<ParabolaController>().ParabolaRoot.name == "Bolita1 PATH")
        {
            GetComponent<ParabolaController>().ParabolaRoot = GameObject.Find("/Jugador/Bolita2 PATH");
            GetComponent<ParabolaController>().ReDoParabola();
            GetComponent<ParabolaController>().FollowParabola();
        }
        else if (GetComponent<ParabolaController>().ParabolaRoot.name == "Bolita2 PATH")
        {
            GetComponent<ParabolaController>().ParabolaRoot = GameObject.Find("/Jugador/Bolita1 PATH");
            GetComponent<ParabolaController>().ReDoParabola();
            GetComponent<ParabolaController>().FollowParabola();
        }
    }

    /// <summary>
    /// sePuedeLanzar tracks contact with a collider tagged mano.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "mano")
        {
            sePuedeLanzar = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "mano")
        {
            sePuedeLanzar = false;
        }
    }

}
