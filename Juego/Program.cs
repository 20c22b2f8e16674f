/*
 * Starts the game from the console: builds the scene list, loads the scene named by the first
 * argument (MenuPrincipal when there is none) and runs one frame so the load and the scripts'
 * Awake and Start happen. It then runs each line of standard input as a command until input ends
 * or UnityPlayer.quit is set. A command holds input for some frames, clicks a button, waits, or
 * prints the active hierarchy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's start: does the engine's part with the stand-in of UnityEngine, loading the scene
/// named by the first argument and then reading the player's commands, one a line.
/// </summary>
public static class Program
{
    static readonly Dictionary<string, (string eje, float valor)> ejes = new Dictionary<string, (string, float)>
    {
        ["Up"] = ("Vertical", 1), ["Down"] = ("Vertical", -1), ["Left"] = ("Horizontal", -1),
        ["Right"] = ("Horizontal", 1), ["Submit"] = ("Submit", 1),
    };

    public static void Main(string[] args)
    {
        Iniciar(args.Length > 0 ? args[0] : "MenuPrincipal");
        string linea;
        while (!UnityPlayer.quit && (linea = Console.ReadLine()) != null)
            Ejecutar(linea);
    }

    public static void Iniciar(string escena)
    {
        Escenas.Registrar();
        SceneManager.LoadScene(escena);
        // LoadScene only queues the scene; this frame creates it.
        UnityPlayer.Frame();
    }

    /// <summary>
    /// An axis or key held for N frames (5 when not given), then released for two; click NAME;
    /// wait N; show.
    /// </summary>
    public static void Ejecutar(string linea)
    {
        // The split gives at most two parts: "click Menu principal" keeps "Menu principal" whole
        // as the name, and "wait 30" gives 30 frames.
        var partes = linea.Trim().Split(' ', 2);
        string orden = partes[0], resto = partes.Length > 1 ? partes[1] : "";
        // Anything that is not a whole number, including no number at all, counts as 5; a negative
        // count runs no frames.
        int frames = int.TryParse(resto, out int n) ? n : 5;
        if (ejes.TryGetValue(orden, out var eje))
        {
            // Example: "Up 3" holds Vertical at 1 for three frames, then at 0 for two.
            Input.Hold(eje.eje, eje.valor);
            Frames(frames);
            Input.Hold(eje.eje, 0);
            Frames(2);
        }
        else if (orden == "wait")
            Frames(frames);
        else if (orden == "click")
        {
            Button boton = null;
            Recorrer((objeto, _) =>
            {
                // Scene headers come with a null object. Among the active objects of that name,
                // the last one in traversal order that has a Button wins; with none, nothing is
                // clicked but a frame still passes.
                if (objeto != null && objeto.name == resto) boton = objeto.GetComponent<Button>() ?? boton;
            });
            boton?.onClick.Invoke();
            Frames(1);
        }
        else if (orden == "show")
            Recorrer(Mostrar);
        else if (Enum.TryParse(orden, out KeyCode tecla))
        {
            // GetKeyDown is true on the first held frame, and GetKeyUp on the first frame after
            // release.
            Input.Hold(tecla, true);
            Frames(frames);
            Input.Hold(tecla, false);
            Frames(2);
        }
        else if (orden != "")
            Console.WriteLine("Órdenes: Up, Down, Left, Right, Submit, Escape, Space, A, L [N]; click NOMBRE; wait N; show");
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n && !UnityPlayer.quit; i++)
            UnityPlayer.Frame();
    }

    /// <summary>Each loaded scene, then its active objects by hierarchy.</summary>
    static void Recorrer(Action<GameObject, string> visitar)
    {
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            var escena = SceneManager.GetSceneAt(i);
            visitar(null, "[" + escena.name + "]");
            foreach (var raiz in escena.GetRootGameObjects())
                Recorrer(raiz.transform, "  ", visitar);
        }
    }

    static void Recorrer(Transform transform, string sangria, Action<GameObject, string> visitar)
    {
        // An inactive object is skipped together with all its children, even active ones.
        if (!transform.gameObject.activeSelf) return;
        visitar(transform.gameObject, sangria);
        for (int i = 0; i < transform.childCount; i++)
            Recorrer(transform.GetChild(i), sangria + "  ", visitar);
    }

    static void Mostrar(GameObject objeto, string sangria)
    {
        if (objeto == null)
        {
            Console.WriteLine(sangria);
            return;
        }
        // "> " marks an object whose Animator has selected on, such as the chosen menu button. A
        // position is printed only when it is not the origin, and a missing sprite prints as [].
        string linea = sangria + (objeto.GetComponent<Animator>()?.GetBool("selected") == true ? "> " : "") + objeto.name;
        var posicion = objeto.transform.position;
        if (posicion.x != 0 || posicion.y != 0 || posicion.z != 0) linea += " " + posicion;
        if (objeto.GetComponent<Text>() is Text texto) linea += " \"" + texto.text + "\"";
        if (objeto.GetComponent<Image>() is Image imagen) linea += " [" + imagen.sprite + "]";
        if (objeto.GetComponent<Slider>() is Slider slider) linea += " " + slider.value.ToString("0.00");
        if (objeto.GetComponent<Toggle>() is Toggle toggle) linea += toggle.isOn ? " [x]" : " [ ]";
        Console.WriteLine(linea);
    }
}
