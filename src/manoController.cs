/*
 * Tracks objects tagged "bola" that overlap this object's 2D trigger and keeps them in Bolas. Each
 * physics step it also counts time while the bolaInformadora's bolaController reports
 * desactivateSpace. Once at least two are held and the count passes 15, meLleneDeBolas becomes
 * true, and nothing here sets it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class manoController : MonoBehaviour
{

    public bool bolaEnMano, meLleneDeBolas;
    public int tiempoSeguro;
    public IEnumerator coroutine;

    public bool listo = true;

    public GameObject bolaInformadora;
    public List<GameObject> Bolas = new List<GameObject>();
    public BoxCollider2D mano;
    void Start()
    {
        mano = GetComponent<BoxCollider2D>();
        coroutine = Alistando(0.45f);
        tiempoSeguro=0;
        meLleneDeBolas = false;
    }
    IEnumerator Alistando(float waitTime)
    {
        listo = false;
        yield return new WaitForSeconds(waitTime);
        listo = true;
    }

    public void SinEnergia()
    {   
        if (game.aguante ==0) {}
    }
    void FixedUpdate()
    {
        SinEnergia();
        if (bolaInformadora.GetComponent<bolaController>().desactivateSpace) 
        {
            tiempoSeguro+=1;
        }
        // For example, with two held, the flag turns true on the sixteenth counted step, when
        // tiempoSeguro reaches 16.
        if (Bolas.Count>=2 && tiempoSeguro>15)
        {
            meLleneDeBolas=true;
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if(other.tag =="bola") {
            Bolas.Add(other.gameObject);
            bolaEnMano = true;
        }

    }
    private void OnTriggerStay2D(Collider2D other) {
        if(other.tag =="bola") {
            bolaEnMano = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other) {
        if(other.tag =="bola") {
            // List.Remove drops only the first matching entry, so each exit cancels one earlier
            // enter.
            Bolas.Remove(other.gameObject);
        }
    }
}
