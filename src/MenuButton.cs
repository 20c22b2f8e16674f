/*
 * One selectable menu entry: it highlights itself while MenuButtonController.index equals
 * thisIndex, and when Submit is released it runs the controller action named by accion. The press
 * is handled over two frames: holding Submit at exactly 1 sets the animator's pressed flag, and in
 * the frame after the axis drops, the flag is cleared and the action runs. The animator bool
 * therefore also stores whether the button is being pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuButton : MonoBehaviour
{
    [SerializeField] MenuButtonController menuButtonController;
    [SerializeField] Animator animator;

    [SerializeField] AnimatorFunctions animatorFunctions;
    [SerializeField] int thisIndex;

    [SerializeField] string accion;
    

    public string getAccion()
    {
        return accion;
    }
    
    void Update()
    {
        if(menuButtonController.index == thisIndex)
        {
            animator.SetBool("selected", true);

            if(Input.GetAxis("Submit") == 1)
            {
                animator.SetBool("pressed", true);
            }

            else if(animator.GetBool("pressed") == true)      //cuando levanta el boton
            {
                animator.SetBool("pressed", false);
                // Makes the next AnimatorFunctions.PlaySound call silent, once.
                animatorFunctions.disableOnce = true;
                // Blocks the main thread for 50 ms, freezing the frame before the action runs.
                System.Threading.Thread.Sleep(50);

                // Strings must match exactly, in lowercase; any other value does nothing beyond
                // resetting the pressed animation.
                switch(accion)
                {
                    case "jugar":
                    menuButtonController.Jugar();
                    break;

                    case "opciones":
                    menuButtonController.Opciones();
                    break;

                    case "tutorial":
                    menuButtonController.Tutorial();
                    break;

                    case "volumen":
                    menuButtonController.Volumen();
                    break;
                    
                    case "salir":
                    menuButtonController.SalirJuego();
                    break;

                    case "menuprincipal":
                    menuButtonController.MenuPrincipal();
                    break;

                    case "cambiarventana":
                    menuButtonController.CambiarVentana();
                    break;

                    case "reanudar":
                    menuButtonController.Reanudar();
                    break;

                    case "volver":
                    menuButtonController.Volver();
                    break;

                    case "volveropciones":
                    menuButtonController.VolverOpciones();
                    break;

                    case "resolucion":
                    menuButtonController.Resolucion();
                    break;

                    case "cambiaresolucion":
                    menuButtonController.CambiarResolucion();
                    break;
                }
            }
        }

        else
        {
            // Runs every frame, so any button whose index does not match loses its highlight.
            animator.SetBool("selected", false);
        }
    }
}
