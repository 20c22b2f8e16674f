/*
 * Runs a separate, simpler pause menu: Escape toggles a single panel and either freezes time
 * completely (timeScale 0) or restores it to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{

    /// <summary>
    /// This class's own static flag, independent of MenuButtonController.estaPausado.
    /// </summary>
    public static bool estaPausado;
    public GameObject menuPausaUI;
    public GameObject  jugador;
        // Start is called before the first frame update
        void Start()
        {
            menuPausaUI.SetActive(false);
        }




       
        // Update is called once per frame
        void Update()
        {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (estaPausado)
            {
                Reanudar();

            }

            else
            {
                Pausar();
               

            }

        }


        
    }



        void Reanudar()
        {
        menuPausaUI.SetActive(false);
        Time.timeScale = 1f;
        estaPausado = false;
    }

        void Pausar()
    {
        menuPausaUI.SetActive(true);
        // Unlike MenuButtonController, this leaves fixedDeltaTime unchanged.
        Time.timeScale = 0f;
        estaPausado = true;
    }
}
