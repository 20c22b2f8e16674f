/*
 * Reads the throw keys for both hands and turns them into game state: A throws from the left hand
 * and L from the right, and each press costs one point of game.aguante. A counted throw fires the
 * upper-body animation trigger, adds 1 to game.combo and 50 to game.dineroRonda, and sends the
 * hand's first ball back through DevolverBola. When either hand reports that it is full of balls,
 * it raises GameController.perdi and clears puedoSpawnear, and GameController answers by calling
 * ReSpawner.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;




public class JugadorScript : MonoBehaviour
{
    public List<GameObject> Bolas = new List<GameObject>();

    public GameObject jugador;
    public GameObject manoIzq;
    public GameObject manoDer;
    public bool puedoSpawnear;

    private Animator m_Animator;

    void Start()
    {
        m_Animator = GameObject.Find("/Jugador/JugadorAnim/Anim_Up").GetComponent<Animator>();
        puedoSpawnear = true;
        Bolas.Add(GameObject.Find("/Jugador/Bolita"));
        Bolas.Add(GameObject.Find("/Jugador/Bolita2"));
        Bolas.Add(GameObject.Find("/Jugador/Bolita3"));
    }

    void Update()
    {
       // Clearing puedoSpawnear stops this from firing again until GameController sets it back to
       // true.
       if((manoDer.GetComponent<manoController>().meLleneDeBolas == true || manoIzq.GetComponent<manoController>().meLleneDeBolas == true)&&puedoSpawnear == true)
        {
            puedoSpawnear = false;
            GameObject.Find("/GameController").GetComponent<GameController>().perdi = true;
        }
        // Both keys depend on the left hand's bolaInformadora, and no input counts once aguante
        // reaches 0.
        if(manoIzq.GetComponent<manoController>().bolaInformadora.GetComponent<bolaController>().desactivateSpace && game.aguante > 0)
        {
            // Counts on the key press, and also on the release if the hand still holds a ball;
            // because of the else-if, A takes priority when both keys act in the same frame.
            if(Input.GetKeyDown(KeyCode.A) || (Input.GetKeyUp(KeyCode.A) && manoIzq.GetComponent<manoController>().bolaEnMano == true))
            {
                // Stamina is spent even when the hand is not ready or holds no balls.
                game.aguante -= 1;
                if(manoIzq.GetComponent<manoController>().listo == true)
                {
                    if(manoIzq.GetComponent<manoController>().Bolas.Count != 0)
                    {
                        m_Animator.ResetTrigger("Descanso");
                        m_Animator.ResetTrigger("Derecha");
                        m_Animator.SetTrigger("Izquierda");
                        // Thirty counted throws add 30 to combo and 1500 to dineroRonda, which
                        // GameController pays out when the round ends.
                        game.combo += 1;
                        game.dineroRonda += 50;
                        GameObject bola = (manoIzq.GetComponent<manoController>().Bolas[0]);
                        // A ball with lanzamientoInicial set still scores, but it is not sent back
                        // and the hand keeps it.
                        if(bola.GetComponent<bolaController>().lanzamientoInicial == false)
                        {
                            bola.GetComponent<bolaController>().DevolverBola();
                            bola.GetComponent<bolaController>().sePuedeLanzar = false;
                            manoIzq.GetComponent<manoController>().bolaEnMano = false;
                            
                        }
                    }
                }
            }
            else if(Input.GetKeyDown(KeyCode.L) || (Input.GetKeyUp(KeyCode.L) && manoDer.GetComponent<manoController>().bolaEnMano == true))
            {
                // Mirrors the left-hand branch, resetting the Izquierda trigger and firing
                // Derecha.
                game.aguante -= 1;
                if(manoDer.GetComponent<manoController>().listo == true)
                {
                    if(manoDer.GetComponent<manoController>().Bolas.Count != 0)
                    {
                        m_Animator.ResetTrigger("Descanso");
                        m_Animator.ResetTrigger("Izquierda");
                        m_Animator.SetTrigger("Derecha");
                        game.combo += 1;
                        game.dineroRonda += 50;
                        GameObject bola =  (manoDer.GetComponent<manoController>().Bolas[0]);
                        if(bola.GetComponent<bolaController>().lanzamientoInicial == false)
                        {
                            bola.GetComponent<bolaController>().DevolverBola();
                            bola.GetComponent<bolaController>().sePuedeLanzar = false;
                            manoDer.GetComponent<manoController>().bolaEnMano = false;
                        }
                    }
                }

            }
        }
    }
}
