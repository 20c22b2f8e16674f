/*
 * Drives a keyboard-navigated menu that serves both as the main menu (esPrincipal) and as an
 * in-game pause overlay. Update sends arrow input to one of three modes, in priority order:
 * cycling screen resolutions, nudging the volume slider, or moving the selection index. UI button
 * handlers switch panels and reset index and maxIndex to match the panel shown. Pausing slows time
 * through Time.timeScale and scales Time.fixedDeltaTime from the base value captured in Start, so
 * Start must run before any pause or resume. A chosen resolution is applied and saved to
 * PlayerPrefs only when resolution editing is toggled off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Threading;


public class MenuButtonController : MonoBehaviour
{
    /// <summary>
    /// Selected entry, kept between 0 and maxIndex inclusive by Update's wrap-around; every panel
    /// switch resets it to 0.
    /// </summary>
    public int index;
    /// <summary>
    /// Latch for the arrow keys: it is set after one step is taken and cleared only when the axis
    /// returns to 0, so holding a key moves one entry per press.
    /// </summary>
    [SerializeField] private bool keyDown;
    [SerializeField] private bool keyRight;
    [SerializeField] private int maxIndex;

    [SerializeField]
    private Toggle pantallaCompleta;
    [SerializeField]
    private Text resolucionTest;
    public GameObject jugador;
    public MenuButton botonWindows;
    /// <summary>
    /// Static, so it is shared by every instance; outside the main menu, Update allows arrow
    /// navigation and volume changes only while this is true.
    /// </summary>
    public static bool estaPausado;

    public AudioSource audioSource;

    public GameObject titulo;
    public GameObject menuPrincipal, menuOpciones, menuResolucion;
    public GameObject bg;

    public Slider sliderVolumen;
    public bool activoVolumen;

    private bool sePuedeCambiarResol;
    /// <summary>
    /// True on the main-menu scene: Start does not hide the panels, Escape does not pause, and
    /// navigation works without being paused.
    /// </summary>
    public bool esPrincipal;
    private Vector2 velocidadTemp = new Vector2(0, 0);

    private void Start()
    {
        // Base physics step before any slowdown; Pausar, Reanudar, Tutorial and MenuPrincipal all
        // rescale from this value rather than from the current one.
        fixedDeltaTime = Time.fixedDeltaTime;

        resoluciones = Screen.resolutions;

		// Index into Screen.resolutions as stored by AplicarResol, or 0 when nothing has been
		// saved or the saved index is past this display's list.
		indResolActual = PlayerPrefs.GetInt(RESOLUCION_PREF, 0);
		if (indResolActual >= resoluciones.Length) indResolActual = 0;

        // As a pause overlay the menu starts hidden, and the slider is loaded from the saved music
        // volume, defaulting to 0.75.
        if (!esPrincipal)
        {
            audioSource = GetComponent<AudioSource>();
            titulo.SetActive(false);
            menuPrincipal.SetActive(false);
            menuOpciones.SetActive(false);
            bg.SetActive(false);

            sliderVolumen.value =  PlayerPrefs.GetFloat("MusicVolume", 0.75f);
        }
        
    }

    private void Update()
    {        

        // detectar si la tecla escape fue presionada
        if (Input.GetKeyDown(KeyCode.Escape) && !esPrincipal)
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

        // activar cambio de resolucion de pantalla con las flechas izq-der
        if (sePuedeCambiarResol)
        {
            // para la flecha hacia izquierda -1, derecha 1, arriba no existe
            if (Input.GetAxis("Horizontal") != 0)
            {

                // Left steps back and right steps forward through the list, changing only the
                // label; nothing is applied until CambiarResolucion turns editing off.
                if (!keyDown)
                {
                    if (Input.GetAxis("Horizontal") < 0)
                    {
                        Debug.Log("intentando establecer anteriorResol");
                        EstablecerAntResol();
                        Debug.Log("anteriorResol establecida");
                    }
                    else if (Input.GetAxis("Horizontal") > 0)
                    {
                        Debug.Log("intentando establecer siguientResol");

                        
                        EstablecerSigResol();
                        Debug.Log("siguientResol establecida");
                    }


                    // registrar si la tecla es presionada
                    keyDown = true;
                }
            }
            else
                keyDown = false;
        }

        else if ((activoVolumen && estaPausado) || (activoVolumen && esPrincipal))
        {
            // para la flecha hacia izquierda -1, derecha 1, arriba no existe
            if (Input.GetAxis("Horizontal") != 0 && activoVolumen)
            {
                // si la flecha es la hacia la derecha
                if (Input.GetAxisRaw("Horizontal") == 1)
                {
                    // Holding right raises the value by 0.01 every frame, with no latch; at 1 or
                    // above the whole Update returns early.
                    if (sliderVolumen.GetComponent<Slider>().value >= 1f)
                    {
                        return;
                    }

                    sliderVolumen.value = sliderVolumen.value + 0.01f;

                    Debug.Log("bajando volumen...");
                    Debug.Log(sliderVolumen.value);
                }
                else if (Input.GetAxisRaw("Horizontal") == -1 && sliderVolumen.value <= 1)
                {
                    sliderVolumen.value = sliderVolumen.value - 0.01f;

                    Debug.Log("subiendo volumen...");
                    Debug.Log(sliderVolumen.value);

                }
            }
        }

        else if ((!activoVolumen && estaPausado && !sePuedeCambiarResol) || (!activoVolumen && esPrincipal && !sePuedeCambiarResol))
        {
            // para la flecha hacia abajo -1, arriba 1
            if (Input.GetAxis("Vertical") != 0)
            {

                // Wrap-around selection: with maxIndex 2, down from 2 goes to 0 and up from 0 goes
                // to 2.
                if (keyDown == false)
                {
                    // si la flecha es la hacia abajo
                    if (Input.GetAxis("Vertical") < 0)
                    {
                        if (index < maxIndex)
                        {
                            index++;
                        }
                        else
                        {
                            index = 0;
                        }
                    }
                    // si la flecha es la hacia arriba
                    else if (Input.GetAxis("Vertical") > 0)
                    {
                        if (index > 0)
                        {
                            index--;
                        }
                        else
                        {
                            index = maxIndex;
                        }
                    }


                    // registrar si la tecla es presionada
                    keyDown = true;
                }
            }
            else
                keyDown = false;
        }
    }

    public void setMaxIndex(int newMaxIndex)
    {
        maxIndex = newMaxIndex;
    }

    public int getMaxIndex()
    {
        return maxIndex;
    }

    public void Jugar()
    {
        // Loads the scene that follows the current one in build order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);

    }

    public void MenuPrincipal()
    {
        // Restores the normal time scale and physics step before leaving, since the pause state
        // would otherwise carry over into the loaded scene.
        Time.timeScale = 1f;
        Time.fixedDeltaTime = fixedDeltaTime * Time.timeScale;
        estaPausado = false;
        SceneManager.LoadScene("MenuPrincipal");
    }

    public void SalirJuego()
    {
        Debug.Log("Salir");
        Application.Quit();
    }

    /// <summary>
    /// Opens the options panel, which has three entries (indices 0 to 2); the 40 ms sleep blocks
    /// the main thread between hiding one panel and showing the next.
    /// </summary>
    public void Opciones()
    {
        menuPrincipal.SetActive(false);
        Thread.Sleep(40);
        menuOpciones.SetActive(true);
        this.index = 0;
        setMaxIndex(2);
    }

    public void Tutorial()
    {
        Time.timeScale = 1f;
        Time.fixedDeltaTime = fixedDeltaTime * Time.timeScale;
        SceneManager.LoadScene("Tutorial");
    }

    /// <summary>
    /// Returns to the main panel, which has four entries (indices 0 to 3).
    /// </summary>
    public void Volver()
    {
        menuOpciones.SetActive(false);
        Thread.Sleep(40);
        menuPrincipal.SetActive(true);
        this.index = 0;
        setMaxIndex(3);
    }

    /// <summary>
    /// Toggles volume mode; while it is on, Update sends horizontal input to the slider instead of
    /// moving the selection.
    /// </summary>
    public void Volumen()
    {
        if (activoVolumen)
        {
            activoVolumen = false;
            sliderVolumen.enabled = false;
        }
        else
        {
            activoVolumen = true;
            sliderVolumen.enabled = true;
        }
    }

    /// <summary>
    /// Flips the full-screen toggle and then applies the matching mode through cambiarModoPantalla.
    /// </summary>
    public void CambiarVentana()
    {
        if (pantallaCompleta.isOn)
        {
            pantallaCompleta.isOn = false;
            cambiarModoPantalla();
        }
        else
        {
            pantallaCompleta.isOn = true;
            cambiarModoPantalla();
        }
    }

    public void Reanudar()
    {
        titulo.SetActive(false);
        menuPrincipal.SetActive(false);
        menuOpciones.SetActive(false);

        bg.SetActive(false);

        Time.timeScale = 1f;
        Time.fixedDeltaTime = fixedDeltaTime * Time.timeScale;
        estaPausado = false;
    }

    public void Pausar()
    {
        titulo.SetActive(true);
        menuPrincipal.SetActive(true);
        menuOpciones.SetActive(false);

        bg.SetActive(true);

        // Slows time to 1% instead of stopping it and shrinks the physics step by the same factor:
        // a 0.02 s base step becomes 0.0002 s, so fixed updates still run about as often per real
        // second.
        Time.timeScale = .01f;
        Time.fixedDeltaTime = fixedDeltaTime * Time.timeScale;
        estaPausado = true;
    }

    /// <summary>
    /// Seccion resoluciones
    /// </summary>
    private float fixedDeltaTime;
    private Resolution[] resoluciones;
    private int indResolActual;
    private const string RESOLUCION_PREF = "resolucion";

    public void VolverOpciones()
    {
        menuResolucion.SetActive(false);
        Thread.Sleep(40);
        menuOpciones.SetActive(true);
        this.index = 0;
        sePuedeCambiarResol = false;
        maxIndex = 2;

        }

    /// <summary>
    /// Opens the resolution panel with editing off, so the arrows move the selection until
    /// CambiarResolucion is triggered.
    /// </summary>
    public void Resolucion()
    {
        menuOpciones.SetActive(false);
        Thread.Sleep(40);
        menuResolucion.SetActive(true);
        this.index = 0;
        sePuedeCambiarResol = false;
        maxIndex = 2;
    }

    /// <summary>
    /// Two-press toggle: the first call lets Update cycle resolutions, and the second applies and
    /// saves the one currently shown.
    /// </summary>
    public void CambiarResolucion()
    {
        if (sePuedeCambiarResol)
        {
            Debug.Log("sepuedeCambiarResol = false");
            sePuedeCambiarResol = false;
            EstablecerYAplicarResol(this.indResolActual);
            }
        else
        {
            Debug.Log("sepuedeCambiarResol = true");
            sePuedeCambiarResol = true;
            
        }
    }

   /// <summary>
   /// Maps the toggle to exclusive full screen or windowed mode.
   /// </summary>
   public void cambiarModoPantalla()
        {
        if ( pantallaCompleta.isOn)
        {
            Screen.fullScreenMode = FullScreenMode.ExclusiveFullScreen;
        }
        else
        {
            Screen.fullScreenMode = FullScreenMode.Windowed;
        }
    }

    private void EstablecerYAplicarResol(int nuevoIndice)
    {
        this.indResolActual = nuevoIndice;
        AplicarResolActual();
    }

    public void EstablecerSigResol()
    {
        this.indResolActual = ObtenerSigResol(this.resoluciones, this.indResolActual);
        EstablecerResolTxt(this.resoluciones[this.indResolActual]);
    }

    public void EstablecerAntResol()
    {
        this.indResolActual = ObtenerAntResol(this.resoluciones, this.indResolActual);
        EstablecerResolTxt(this.resoluciones[this.indResolActual]);
    }

    private void AplicarResolActual()
    {
        AplicarResol(this.resoluciones[this.indResolActual]);
    }

    /// <summary>
    /// Keeps the current full-screen flag and stores the index, not the size, so the saved value
    /// refers to this display's resolution list.
    /// </summary>
    private void AplicarResol(Resolution resolucion)
    {
        EstablecerResolTxt(resolucion);
        Screen.SetResolution(resolucion.width, resolucion.height, Screen.fullScreen);
        PlayerPrefs.SetInt(RESOLUCION_PREF, this.indResolActual);
    }

    private void EstablecerResolTxt(Resolution resolucion)
    {
        this.resolucionTest.text = resolucion.width + "x" + resolucion.height;
    }


    /// <summary>
    /// Forward step with wrap-around: for 5 entries, index 4 gives 0; an empty list gives 0.
    /// </summary>
    private int ObtenerSigResol<T>(IList<T> collection, int indiceActual)
    {
        if (collection.Count < 1)
            return 0;
        return (indiceActual + 1) % collection.Count;
    }

    /// <summary>
    /// Backward step with wrap-around: for 5 entries, index 0 gives 4 and index 3 gives 2; an empty
    /// list gives 0.
    /// </summary>
    private int ObtenerAntResol<T>(IList<T> collection, int indiceActual)
    {
        if (collection.Count < 1)
            return 0 ;
        if (indiceActual - 1 < 0)
            return collection.Count - 1;
        return (indiceActual - 1) % collection.Count;
    }
}
