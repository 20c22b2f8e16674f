/*
 * Shows a seven-step tutorial: index selects a step, and Update calls that step's method every
 * frame, so each step only toggles panels and HUD pieces with SetActive calls that are safe to
 * repeat. The steps build on each other: each one hides only the panel of the step before it and
 * leaves earlier HUD elements on, so index has to advance one step at a time, as
 * ControladorSiguiente does. Start hides the four HUD elements so they appear one at a time, from
 * index 2 to index 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControladorTutorial : MonoBehaviour
{
    /// <summary>
    /// Set by ControladorSiguiente; values outside 0 to 6 match no case and leave the screen as it
    /// is.
    /// </summary>
    public int index;

    [SerializeField] bool keyDown;
    [SerializeField] int maxIndex;
    [SerializeField] GameObject panelTutorial;
    [SerializeField] GameObject energia;
    [SerializeField] GameObject prestigio;
    [SerializeField] GameObject dinero;
    [SerializeField] GameObject tiempo;

    [SerializeField] Animator jugadorUpper;
    [SerializeField] Animator jugadorUpperStatic;
    [SerializeField] Animator jugadorLower;
    
    [SerializeField] GameObject tutorialUno;
    [SerializeField] GameObject tutorialDos;
    [SerializeField] GameObject tutorialTres;
    [SerializeField] GameObject tutorialCuatro;
    [SerializeField] GameObject tutorialCinco;
    [SerializeField] GameObject tutorialSeis;
    [SerializeField] GameObject tutorialSiete;
    

    public AudioSource audioSource;

    

    
    void Start()
    {
        jugadorLower.enabled = true;
        
        energia.SetActive(false);
        prestigio.SetActive(false);
        dinero.SetActive(false);
        tiempo.SetActive(false);
        // Overwrites any audio source assigned in the inspector with this object's AudioSource,
        // which Animator2 plays through.
        audioSource = GetComponent<AudioSource>();
    }
    
    void Update()
    {
        switch (index)
        {
            case 0:
            TutorialUno();
            break;

            case 1:
            TutorialDos();
            break;

            case 2:
            TutorialTres();
            break;

            case 3:
            TutorialCuatro();
            break;

            case 4:
            TutorialCinco();
            break;

            case 5:
            TutorialSeis();
            break;

            case 6:
            TutorialSiete();
            break;
        }
    }

    

    void TutorialUno()
    {
        // The upper-body animator stays frozen during the first step, and TutorialDos enables it
        // again.
        jugadorUpper.enabled = false;  
    }

    void TutorialDos()
    {
        panelTutorial.SetActive(false);
        tutorialUno.SetActive(false);
        jugadorUpper.enabled = true;
        tutorialDos.SetActive(true);
    }

    void TutorialTres()
    {
        tutorialDos.SetActive(false);
        energia.SetActive(true);
        tutorialTres.SetActive(true);
    }

    void TutorialCuatro()
    {
        tutorialTres.SetActive(false);
        prestigio.SetActive(true);
        tutorialCuatro.SetActive(true);
    }

    void TutorialCinco()
    {
        tutorialCuatro.SetActive(false);
        dinero.SetActive(true);
        tutorialCinco.SetActive(true);
    }

    void TutorialSeis()
    {
        tutorialCinco.SetActive(false);
        tiempo.SetActive(true);
        tutorialSeis.SetActive(true);
    }
    
    void TutorialSiete()
    {
        tutorialSeis.SetActive(false);
        tutorialSiete.SetActive(true);
    }
}
