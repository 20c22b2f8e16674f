/*
 * Drives the tutorial's "next" button: it keeps the button highlighted and, when Submit is
 * released, advances the tutorial step, returning to the main menu after the last step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ControladorSiguiente : MonoBehaviour
{
    [SerializeField] ControladorTutorial controladorTutorial;

    Scene scene = SceneManager.GetActiveScene();

    [SerializeField] Animator animator;
    [SerializeField] Animator2 animatorFunctions;

    [SerializeField] int thisIndex;

    void Start()
    {
        scene = SceneManager.GetActiveScene();
    }
    
    void Update()
    {
        animator.SetBool("selected", true);

        // Only an axis value of exactly 1 counts as held; the press is acted on in the frame after
        // Submit drops below that value.
        if(Input.GetAxis("Submit") == 1)
        {
            animator.SetBool("pressed", true);
        }

        else if(animator.GetBool("pressed") == true)      //cuando levanta el boton
        {
            
            if (scene.name == "Introduccion")
            {
                SceneManager.LoadScene("Fondo");
            }
            animator.SetBool("pressed", false);
            // Makes Animator2 skip its next PlaySound call, once.
            animatorFunctions.disableOnce = true;
            // ControladorTutorial has steps 0 to 6, so 5 becomes 6, but at 6 the index resets to 0
            // and the main menu loads.
            if(controladorTutorial.index < 6)
            {
                controladorTutorial.index += 1;
                Debug.Log(controladorTutorial.index);
            }

            else
            {
                controladorTutorial.index = 0;
                SceneManager.LoadScene("MenuPrincipal");
            }
        }
    }
}
