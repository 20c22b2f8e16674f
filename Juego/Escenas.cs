/*
 * Builds every scene in code: Registrar gives SceneManager the scene names in build order, each
 * with a builder that runs when that scene loads. Builders create objects with Objeto, add
 * components, and set the components' fields by name through Campos, which reaches private fields
 * by reflection. Menus and Panel lay out numbered menu buttons, Hud serves both Principal and
 * Ayudante, and the static clips and mixer are the same objects in every scene built.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the part of the editor's scene files: registers the scenes in build order, each creating
/// the objects that the scripts look up, bind or show, with their fields set as the editor sets
/// them.
/// </summary>
public static class Escenas
{
    static readonly AudioClip seleccion = new AudioClip { name = "seleccion" };
    static readonly AudioClip presion = new AudioClip { name = "presion" };
    static readonly AudioMixer mezclador = new AudioMixer { name = "Mezclador" };

    public static void Registrar()
    {
        // List position is the build index: MenuPrincipal 0, Introduccion 1, Fondo 2, Principal 3,
        // Shop 4, Ayudante 5, Tutorial 6, FinalBueno 7, FinalMalo 8. This must run before
        // LoadScene, which looks the name up in this list.
        SceneManager.SetBuild(
            ("MenuPrincipal", () => Menus(true)),
            ("Introduccion", Tutorial),
            ("Fondo", () => Objeto("Juego").AddComponent<game>()),
            ("Principal", Principal),
            ("Shop", Tienda),
            ("Ayudante", Ayudante),
            ("Tutorial", Tutorial),
            ("FinalBueno", () => Objeto("FinalBueno")),
            ("FinalMalo", () => Objeto("FinalMalo")));
    }

    /// <summary>
    /// Without padre the object is a scene root. With activo false it is created inactive, so its
    /// scripts get no Awake, Start or Update until it is activated.
    /// </summary>
    static GameObject Objeto(string nombre, GameObject padre = null, float x = 0, float y = 0, bool activo = true)
    {
        var objeto = new GameObject(nombre);
        objeto.transform.SetParent(padre?.transform);
        objeto.transform.position = new Vector3(x, y, 0);
        objeto.SetActive(activo);
        return objeto;
    }

    /// <summary>Sets the fields by name, public or [SerializeField], as the inspector does.</summary>
    static T Campos<T>(T componente, params object[] campos)
    {
        // Name and value come in turns, so an odd count throws at campos[i + 1]. A name not found
        // on T gives a null FieldInfo and SetValue throws; a value of another type throws
        // ArgumentException. Example: Campos(slider, "minValue", 0.0001f) sets Slider.minValue.
        for (int i = 0; i < campos.Length; i += 2)
            typeof(T).GetField((string)campos[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(componente, campos[i + 1]);
        return componente;
    }

    static T Componente<T>(GameObject objeto, params object[] campos) where T : Component, new() =>
        Campos(objeto.AddComponent<T>(), campos);

    static Text Texto(string nombre, GameObject padre) => Objeto(nombre, padre).AddComponent<Text>();

    /// <summary>A button's clips, which its states' animation events play.</summary>
    static Animator Animador(GameObject boton)
    {
        // These events go to the button's own scripts: PlaySound(seleccion) when selected turns
        // true, PlaySound(presion) when pressed turns true, and PlaySound(seleccion) again when
        // pressed turns back to false.
        var animador = boton.AddComponent<Animator>();
        animador.AddEvent("selected", true, "PlaySound", seleccion);
        animador.AddEvent("pressed", true, "PlaySound", presion);
        animador.AddEvent("pressed", false, "PlaySound", seleccion);
        return animador;
    }

    /// <summary>The menu layout: main or pause menu, options and resolution panels.</summary>
    static void Menus(bool esPrincipal)
    {
        var objeto = Objeto("MenuButtonController");
        var control = objeto.AddComponent<MenuButtonController>();
        var canvas = Objeto("Canvas");
        var titulo = Objeto("Titulo", canvas);
        var bg = Objeto("BG", canvas);
        // Slots 1 and 3 are Opciones and Salir in both layouts; slots 0 and 2 are Jugar and
        // Tutorial, or Reanudar and Menu principal. Only this panel starts active, and maxIndex 3
        // is its last button index.
        var principal = esPrincipal
            ? Panel(canvas, "Menu", control, 3, true, "Jugar", "jugar", "Opciones", "opciones", "Tutorial", "tutorial", "Salir", "salir")
            : Panel(canvas, "Menu", control, 3, true, "Reanudar", "reanudar", "Opciones", "opciones", "Menu principal", "menuprincipal", "Salir", "salir");
        var opciones = Panel(canvas, "Opciones", control, 2, false, "Volumen", "volumen", "Resolucion", "resolucion", "Volver", "volver");
        var resolucion = Panel(canvas, "Resolucion", control, 2, false,
            "Cambiar resolucion", "cambiaresolucion", "Pantalla completa", "cambiarventana", "Volver", "volveropciones");
        var slider = Componente<Slider>(Objeto("Slider", opciones.transform.GetChild(0).gameObject), "minValue", 0.0001f);
        // Each change of the slider's value calls EstablecerNivel with the new value. The volume
        // script sits on the controller's object, with the shared mixer.
        slider.onValueChanged.AddListener(Componente<EstablecerVolumen>(objeto, "mixer", mezclador, "slider", slider).EstablecerNivel);
        // Child 1 of Resolucion, Pantalla completa, gets a Toggle that starts on. Child 0, Cambiar
        // resolucion, gets the Text bound as resolucionTest.
        Campos(control, "esPrincipal", esPrincipal, "audioSource", objeto.AddComponent<AudioSource>(), "titulo", titulo,
            "menuPrincipal", principal, "menuOpciones", opciones, "menuResolucion", resolucion, "bg", bg, "sliderVolumen", slider,
            "pantallaCompleta", Componente<Toggle>(Objeto("Toggle", resolucion.transform.GetChild(1).gameObject), "isOn", true),
            "resolucionTest", Texto("Texto", resolucion.transform.GetChild(0).gameObject), "maxIndex", 3);
    }

    /// <summary>
    /// botones alternates label and action. Example: "Menu principal" at i = 4 becomes a button of
    /// that name with thisIndex 2 and accion "menuprincipal".
    /// </summary>
    static GameObject Panel(GameObject canvas, string nombre, MenuButtonController control, int maxIndex, bool activo, params string[] botones)
    {
        var panel = Objeto(nombre, canvas, activo: activo);
        Componente<Menu>(panel, "menuButtonController", control, "maxIndex", maxIndex);
        for (int i = 0; i < botones.Length; i += 2)
        {
            var boton = Objeto(botones[i], panel);
            // The arguments run first, so a button's components are Transform, Animator,
            // AnimatorFunctions and then MenuButton, all bound to the same controller.
            Componente<MenuButton>(boton, "menuButtonController", control, "animator", Animador(boton),
                "animatorFunctions", Componente<AnimatorFunctions>(boton, "menuButtonController", control),
                "thisIndex", i / 2, "accion", botones[i + 1]);
        }
        return panel;
    }

    /// <summary>The tutorial layout, also the intro's.</summary>
    static void Tutorial()
    {
        var objeto = Objeto("ControladorTutorial");
        var control = objeto.AddComponent<ControladorTutorial>();
        objeto.AddComponent<AudioSource>();
        var canvas = Objeto("Canvas");
        Campos(control, "panelTutorial", Objeto("PanelTutorial", canvas), "energia", Objeto("Energia", canvas),
            "prestigio", Objeto("Prestigio", canvas), "dinero", Objeto("Dinero", canvas), "tiempo", Objeto("Tiempo", canvas),
            "jugadorUpper", Objeto("JugadorUpper").AddComponent<Animator>(),
            "jugadorUpperStatic", Objeto("JugadorUpperStatic").AddComponent<Animator>(),
            "jugadorLower", Objeto("JugadorLower").AddComponent<Animator>());
        // Each name is both a field of ControladorTutorial and the name of its object; only
        // tutorialUno starts active.
        string[] pasos = { "tutorialUno", "tutorialDos", "tutorialTres", "tutorialCuatro", "tutorialCinco", "tutorialSeis", "tutorialSiete" };
        for (int i = 0; i < pasos.Length; i++)
            Campos(control, pasos[i], Objeto(pasos[i], canvas, activo: i == 0));
        var siguiente = Objeto("Siguiente", canvas);
        Componente<ControladorSiguiente>(siguiente, "controladorTutorial", control, "animator", Animador(siguiente),
            "animatorFunctions", Componente<Animator2>(siguiente, "controladorTutorial", control));
    }

    /// <summary>The HUD: time and money texts, prestige and energy images.</summary>
    static (GameObject tiempo, Image prestigio, Image energia) Hud()
    {
        var hud = Objeto("HUD");
        var tiempo = Texto("Tiempo", hud).gameObject;
        Componente<Hud_controller>(hud, "timeObject", tiempo, "TextScore", Texto("Dinero", hud));
        return (tiempo, Objeto("Prestigio", hud).AddComponent<Image>(), Objeto("Energia", hud).AddComponent<Image>());
    }

    /// <summary>The juggler: hands 10 units apart, arcs 6 high between them, two balls in the hands.</summary>
    static void Principal()
    {
        var jugador = Objeto("Jugador");
        Objeto("Anim_Up", Objeto("JugadorAnim", jugador)).AddComponent<Animator>();
        var contenedor = Objeto("ContenedorSpace");
        var espacio = Objeto("Espacio", contenedor);
        var cansado = Objeto("Cansado", activo: false);
        // ParabolaController reads a path's first, middle (childCount / 2 = 1) and last children.
        // Here these are Inicio (desde, 0), Cima (0, 6) and Fin (-desde, 0), a height of 6 over
        // their midpoint.
        GameObject Camino(string nombre, float desde)
        {
            var camino = Objeto(nombre, jugador);
            Objeto("Inicio", camino, desde);
            Objeto("Cima", camino, 0, 6);
            Objeto("Fin", camino, -desde);
            return camino;
        }
        GameObject Bola(string nombre, float x, float y, GameObject camino)
        {
            var bola = Objeto(nombre, jugador, x, y);
            bola.tag = "bola";
            Componente<bolaController>(bola, "Espacio", espacio, "Cansado", cansado, "contenedorSpace", contenedor);
            Componente<ParabolaController>(bola, "ParabolaRoot", camino);
            Componente<Rigidbody2D>(bola, "gravityScale", 0f);
            // Against a hand's default 1 × 1 box, contact needs both |dx| and |dy| under (0.5 + 1)
            // / 2 = 0.75. So Bolita and Bolita2 start inside ManoIzq and ManoDer.
            Componente<BoxCollider2D>(bola, "size", new Vector2(0.5f, 0.5f));
            return bola;
        }
        GameObject Mano(string nombre, float x, GameObject bolaInformadora)
        {
            var mano = Objeto(nombre, jugador, x);
            mano.tag = "mano";
            Componente<manoController>(mano, "bolaInformadora", bolaInformadora);
            mano.AddComponent<BoxCollider2D>();
            return mano;
        }
        // Bolita, at x = -5, follows the path from 5 to -5, and Bolita2, at 5, follows the one
        // from -5 to 5. Bolita3 gets no path.
        var camino1 = Camino("Bolita1 PATH", -5);
        var bolita = Bola("Bolita", -5, 0, Camino("Bolita2 PATH", 5));
        Bola("Bolita2", 5, 0, camino1);
        Bola("Bolita3", 0, -4, null);
        var script = Componente<JugadorScript>(jugador, "manoIzq", Mano("ManoIzq", -5, bolita), "manoDer", Mano("ManoDer", 5, bolita));
        var hud = Hud();
        Componente<GameController>(Objeto("GameController"), "ImagenP", hud.prestigio, "ImagenE", hud.energia, "jugador", script);
        Menus(false);
    }

    static void Tienda()
    {
        var tienda = Objeto("Shop");
        var shop = Componente<Shop_buttons>(tienda, "TextScore", Texto("Aguante", tienda));
        // Item i binds field Type_(i+1) and adds a button, named after the item, that calls the
        // public parameterless Shop_buttons method of that name. Example: i = 2 binds Type_3 and
        // makes the Agua button call shop.Agua().
        string[] articulos = { "vive100", "cocosete", "Agua", "festival", "ayudante", "salvavidas" };
        for (int i = 0; i < articulos.Length; i++)
        {
            // Declared inside the loop, so each listener captures its own method rather than the
            // last one.
            var metodo = typeof(Shop_buttons).GetMethod(articulos[i]);
            Campos(shop, "Type_" + (i + 1), Objeto("Type_" + (i + 1), tienda));
            Objeto(articulos[i], tienda).AddComponent<Button>().onClick.AddListener(() => metodo.Invoke(shop, null));
        }
    }

    static void Ayudante()
    {
        var hud = Hud();
        Componente<Ayudante_controller>(Objeto("Ayudante"), "timeObject", hud.tiempo);
        Componente<PauseMenu>(Objeto("PauseMenu"), "menuPausaUI", Objeto("MenuPausa"), "jugador", Objeto("Jugador"));
    }
}
