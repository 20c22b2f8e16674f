/*
 * Drives the game end to end: each test loads a scene with Program.Iniciar and feeds it the same
 * text commands the start program reads. It then checks scene objects, the static game fields,
 * PlayerPrefs, Screen and Time. The constructor resets UnityPlayer and all shared static state,
 * because every test reads and writes the same static fields. The assembly-wide setting in
 * ParabolaTest keeps tests from running in parallel. Helpers capture console output to pick out
 * "♪" sound lines, list the loaded scenes and find objects by path.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The jobs of the game, played with the start program's own commands, one test a job.</summary>
public class JuegoTest
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one. It sets the
    /// defaults the tests assume: aguante 100, velocidadb 10, asaltos 1, every money, combo and
    /// time field 0, and no purchases.
    /// </summary>
    public JuegoTest()
    {
        UnityPlayer.Reset();
        (game.salva, game.ayuda, game.vivecien, game.aguante, game.velocidadb, game.asaltos) = (false, false, false, 100, 10, 1);
        game.combo = game.prestigio = game.dineroRonda = game.dineroPrestigio = game.dinero = game.tiempoAsalto = 0;
        // Both pause flags are static, so a test that ends while paused would otherwise start the
        // next one paused.
        MenuButtonController.estaPausado = false;
        PauseMenu.estaPausado = false;
    }

    /// <summary>
    /// Loads the scene, then runs the commands one after another in the given order.
    /// </summary>
    static void Iniciar(string escena, params string[] ordenes)
    {
        Program.Iniciar(escena);
        Ordenes(ordenes);
    }

    static void Ordenes(params string[] ordenes)
    {
        // Each command is passed whole to Program.Ejecutar, so strings with arguments such as
        // "wait 1" or "Right 90" stay one command.
        foreach (var orden in ordenes) Program.Ejecutar(orden);
    }

    /// <summary>
    /// Swaps Console.Out for a StringWriter only while the action runs. The finally block restores
    /// it even when an assertion inside throws, so later tests don't write into this writer.
    /// </summary>
    static string Salida(Action accion)
    {
        var antes = Console.Out;
        var salida = new StringWriter();
        Console.SetOut(salida);
        try { accion(); }
        finally { Console.SetOut(antes); }
        return salida.ToString();
    }

    /// <summary>
    /// Trimming drops a trailing '\r' left by splitting Windows line ends on '\n', so lines compare
    /// equal to "♪ seleccion".
    /// </summary>
    static string[] Sonidos(string salida) => salida.Split('\n').Where(l => l.StartsWith("♪")).Select(l => l.Trim()).ToArray();
    /// <summary>
    /// Scene names in load order, joined with commas, e.g. "Fondo,Principal" while both are loaded.
    /// </summary>
    static string Escenas() => string.Join(",", Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name));
    /// <summary>
    /// Returns null when nothing matches the path; every Assert.Null check on a panel relies on
    /// that.
    /// </summary>
    static GameObject Objeto(string ruta) => GameObject.Find(ruta);
    static bool Seleccionado(string boton) => Objeto("/Canvas/Menu/" + boton).GetComponent<Animator>().GetBool("selected");
    static string Texto(string ruta) => Objeto(ruta).GetComponent<Text>().text;
    static float X(string bola) => Objeto("/Jugador/" + bola).transform.position.x;
    static MenuButtonController Menu() => Objeto("/MenuButtonController").GetComponent<MenuButtonController>();

    [Fact]
    public void Menu_DownMarcaOpcionesYSubmitLaAbre()
    {
        // The menu starts on Jugar, so one Down marks Opciones; Submit then swaps the Menu panel
        // for the Opciones panel.
        Iniciar("MenuPrincipal", "Down");
        Assert.True(Seleccionado("Opciones"));
        Assert.False(Seleccionado("Jugar"));
        Ordenes("Submit");
        Assert.NotNull(Objeto("/Canvas/Opciones"));
        Assert.Null(Objeto("/Canvas/Menu"));
    }

    [Fact]
    public void Menu_DaLaVueltaPorAmbosExtremos()
    {
        // Up from the first button wraps to the last (Salir), and Down from Salir wraps back to
        // Jugar.
        Iniciar("MenuPrincipal", "Up");
        Assert.True(Seleccionado("Salir"));
        Ordenes("Down");
        Assert.True(Seleccionado("Jugar"));
    }

    [Fact]
    public void NuevaPartida_JugarLlevaPorLaIntroduccionAlJuego()
    {
        // Jugar loads Introduccion on its own; one Submit and one waited frame then load Fondo and
        // Principal together.
        Iniciar("MenuPrincipal", "Submit");
        Assert.Equal("Introduccion", Escenas());
        Ordenes("Submit", "wait 1");
        Assert.Equal("Fondo,Principal", Escenas());
    }

    [Fact]
    public void Opciones_ResolucionYPantallaCompleta()
    {
        // Right only changes the label to 1600x900; the screen stays 1920 wide until Submit
        // applies it and stores index 1 under "resolucion".
        Iniciar("MenuPrincipal", "Down", "Submit", "Down", "Submit", "Submit", "Right");
        Assert.Equal("1600x900", Texto("/Canvas/Resolucion/Cambiar resolucion/Texto"));
        Assert.Equal(1920, Screen.width);
        Ordenes("Submit");
        Assert.Equal((1600, 900, 1), (Screen.width, Screen.height, PlayerPrefs.GetInt("resolucion")));
        // The next entry toggles full screen off, which switches Screen.fullScreenMode to
        // Windowed.
        Ordenes("Down", "Submit");
        Assert.False(Objeto("/Canvas/Resolucion/Pantalla completa/Toggle").GetComponent<Toggle>().isOn);
        Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
        Ordenes("Down", "Submit");
        Assert.NotNull(Objeto("/Canvas/Opciones"));
        Ordenes("Down", "Down", "Submit");
        Assert.NotNull(Objeto("/Canvas/Menu"));
    }

    [Fact]
    public void Volumen_LasFlechasMuevenElSliderYElMezclador()
    {
        // The stored 0.1 is applied at start as -20 dB, i.e. 20·log10(0.1). One Right adds 0.05
        // (0.15), and 90 more clamp at 1, which is 0 dB.
        PlayerPrefs.SetFloat("MusicVolume", 0.1f);
        Iniciar("MenuPrincipal");
        float Decibelios()
        {
            Objeto("/MenuButtonController").GetComponent<EstablecerVolumen>().mixer.GetFloat("MasterVol", out float db);
            return db;
        }
        Assert.Equal(-20f, Decibelios(), 3);
        Ordenes("Down", "Submit", "Submit", "Right");
        Assert.Equal(0.15f, PlayerPrefs.GetFloat("MusicVolume"), 3);
        Ordenes("Right 90");
        Assert.Equal((1f, 0f), (Menu().sliderVolumen.value, Decibelios()));
        // Loading another scene still leaves the slider at 1, so the value carries over the scene
        // change.
        Program.Iniciar("Principal");
        Assert.Equal(1f, Menu().sliderVolumen.value);
    }

    [Fact]
    public void Sonidos_ElBotonMarcadoSuena()
    {
        // Starting the menu plus one Down yields exactly two selection sounds.
        Assert.Equal(new[] { "♪ seleccion", "♪ seleccion" }, Sonidos(Salida(() => Iniciar("MenuPrincipal", "Down"))));
    }

    [Fact]
    public void Sonidos_ElQueSigueAlSoltarSeSaltaUnaVez()
    {
        Iniciar("MenuPrincipal", "Down", "Submit");
        // Two Submits inside the opened submenu give exactly two press sounds and nothing else.
        Assert.Equal(new[] { "♪ presion", "♪ presion" }, Sonidos(Salida(() => Ordenes("Submit", "Submit"))));
    }

    [Fact]
    public void Tutorial_MuestraLasPartesDelHudUnaAUnaYVuelveAlMenu()
    {
        string[] pasos = { "tutorialUno", "tutorialDos", "tutorialTres", "tutorialCuatro", "tutorialCinco", "tutorialSeis", "tutorialSiete" };
        string[] partes = { "Energia", "Prestigio", "Dinero", "Tiempo" };
        Iniciar("Tutorial");
        for (int paso = 0; paso < pasos.Length; paso++)
        {
            // Step i shows only pasos[i]. HUD parts build up cumulatively: Take(paso - 1) is empty
            // for steps 0 and 1, shows Energia at step 2 and all four from step 5.
            Assert.Equal(pasos.Skip(paso).Take(1), pasos.Where(p => Objeto("/Canvas/" + p) != null));
            Assert.Equal(partes.Take(paso - 1), partes.Where(p => Objeto("/Canvas/" + p) != null));
            Ordenes("Submit");
        }
        // The Submit after the seventh step returns to the main menu.
        Assert.Equal("MenuPrincipal", Escenas());
    }

    [Fact]
    public void Malabares_CadaManoLanzaSuBolaAlaOtra()
    {
        Iniciar("Principal", "Space", "wait 180");
        // After Space and the wait, the balls rest at x 5 and -5.
        Assert.Equal((5f, -5f), (X("Bolita"), X("Bolita2")));
        // L and A throw from the two hands five frames apart; after the wait both balls sit in the
        // opposite hand, combo is 2 and the round has earned 100.
        Ordenes("L", "wait 5", "A", "wait 60");
        Assert.Equal((-5f, 5f), (X("Bolita"), X("Bolita2")));
        Assert.Equal((2f, 100f), (game.combo, game.dineroRonda));
        // Each press costs 1, and so does each release while the thrown ball still touches the hand.
        Assert.Equal(96, game.aguante);
    }

    [Fact]
    public void Malabares_SinAguanteSeMuestraCansadoYNoSeLanza()
    {
        // With aguante 0, pressing A shows Cansado and hides the Space prompt; Bolita stays at -5
        // and combo stays 0.
        game.aguante = 0;
        Iniciar("Principal", "Space", "wait 130", "A");
        Assert.NotNull(Objeto("/Cansado"));
        Assert.Null(Objeto("/ContenedorSpace"));
        Assert.Equal((-5f, 0f), (X("Bolita"), game.combo));
    }

    [Fact]
    public void ManoLlena_ReiniciaElIntentoSinCombo()
    {
        // Starting at velocidadb 15, this sequence resets the attempt: combo 0, speed back to 10,
        // prestigio 0.01, the balls back at -5/5 and the Espacio prompt shown again.
        game.velocidadb = 15;
        Iniciar("Principal", "Space", "wait 180", "A", "wait 60");
        Assert.Equal((0f, 10, 0.01f), (game.combo, game.velocidadb, game.prestigio));
        Assert.Equal((-5f, 5f), (X("Bolita"), X("Bolita2")));
        Assert.NotNull(Objeto("/ContenedorSpace/Espacio"));
    }

    [Fact]
    public void ManoLlena_ConSalvavidasLaVelocidadSeQueda()
    {
        (game.velocidadb, game.salva) = (15, true);
        // The same sequence with salva set keeps the speed at 15.
        Iniciar("Principal", "Space", "wait 180", "A", "wait 60");
        Assert.Equal((0f, 15), (game.combo, game.velocidadb));
    }

    [Fact]
    public void Hud_TiempoDineroPrestigioYEnergia()
    {
        (game.dinero, game.combo, game.aguante) = (1234, 20, 50);
        // After 50 waited frames the clock reads "14.0". Combo 20 selects the prestigio sprite p1,
        // and aguante 50 selects the energy sprite e3.
        Iniciar("Principal", "wait 50");
        Assert.Equal(("14.0", "1234"), (Texto("/HUD/Tiempo"), Texto("/HUD/Dinero")));
        Assert.Equal(("p1", "e3"), (Objeto("/HUD/Prestigio").GetComponent<Image>().sprite.name, Objeto("/HUD/Energia").GetComponent<Image>().sprite.name));
    }

    [Fact]
    public void FinDeRonda_CobraConElPrestigioYAbreLaTienda()
    {
        (game.dineroRonda, game.combo) = (1000, 50);
        // The round ends during the wait: 1000 of round money with combo 50 pays 1500 into dinero,
        // asaltos goes from 1 to 2, and Shop loads.
        Iniciar("Principal", "wait 760");
        Assert.Equal("Shop", Escenas());
        Assert.Equal((1500f, 2), (game.dinero, game.asaltos));
    }

    [Theory]
    [InlineData(10001f, "FinalBueno")]
    [InlineData(10000f, "FinalMalo")]
    public void FinDeRonda_LaDecimaLlevaAlFinal(float dinero, string final)
    {
        (game.asaltos, game.dinero) = (10, dinero);
        // At asaltos 10 the round ends in a finale instead of the shop. Only money strictly above
        // 10000 reaches FinalBueno; exactly 10000 gives FinalMalo.
        Iniciar("Principal", "wait 760");
        Assert.Equal(final, Escenas());
    }

    [Fact]
    public void Tienda_CadaArticuloConSuEfectoYDespuesElAyudante()
    {
        (game.dinero, game.aguante) = (10000, 0);
        // Two items lift aguante from 0 to 70. Buying all six spends exactly the 10000, sets the
        // speed to 15 and all three flags, and leaves Type_1..Type_6 shown.
        Iniciar("Shop", "click cocosete", "click Agua");
        Assert.Equal(70, game.aguante);
        Ordenes("click vive100");
        Assert.Equal("100", Texto("/Shop/Aguante"));
        Ordenes("click festival", "click ayudante", "click salvavidas");
        Assert.Equal((0f, 100, 15), (game.dinero, game.aguante, game.velocidadb));
        Assert.Equal((true, true, true), (game.vivecien, game.ayuda, game.salva));
        Assert.All(Enumerable.Range(1, 6), i => Assert.NotNull(Objeto("/Shop/Type_" + i)));
        // Because ayuda is set, the shop's timer leads to Ayudante instead of Principal.
        Ordenes("wait 760");
        Assert.Equal("Ayudante", Escenas());
    }

    [Fact]
    public void Tienda_SinDineroOYaCompradoNoCambiaNadaYSigueLaRonda()
    {
        game.dinero = 1200;
        // Of the three clicks, only 500 of the 1200 gets spent; Type_3 stays hidden, and when the
        // time is up the game returns to Principal.
        Iniciar("Shop", "click cocosete", "click cocosete", "click Agua");
        Assert.Equal(700f, game.dinero);
        Assert.Null(Objeto("/Shop/Type_3"));
        Ordenes("wait 760");
        Assert.Equal("Principal", Escenas());
    }

    [Fact]
    public void Ayudante_AlAcabarElTiempoPagaYVuelveALaTienda()
    {
        // When the helper's time runs out it pays 5000 from a zero balance and goes back to Shop.
        Iniciar("Ayudante", "wait 760");
        Assert.Equal(("Shop", 5000f), (Escenas(), game.dinero));
    }

    [Fact]
    public void Pausa_EscapeReanudarYMenuPrincipal()
    {
        // The pause here slows time to 0.01 instead of stopping it; Escape again, or Submit on
        // Reanudar, restores 1.
        Iniciar("Principal", "Escape");
        Assert.Equal(0.01f, Time.timeScale);
        Assert.NotNull(Objeto("/Canvas/Menu/Reanudar"));
        Ordenes("Escape");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Objeto("/Canvas/Menu"));
        Ordenes("Escape", "Submit");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Objeto("/Canvas/Menu"));
        // Leaving to the main menu restores timeScale 1 and fixedDeltaTime 0.02. A new game
        // started from there can still be paused, so the pause state is cleared on the way out.
        Ordenes("Escape", "Down", "Down", "Submit");
        Assert.Equal(("MenuPrincipal", 1f, 0.02f), (Escenas(), Time.timeScale, Time.fixedDeltaTime));
        Ordenes("Submit", "Submit", "wait 1", "Escape");
        Assert.Equal(0.01f, Time.timeScale);
    }

    [Fact]
    public void PausaAyudante_EscapeParaYReanudaElTiempo()
    {
        // The helper scene's pause stops time fully (0) and uses its own MenuPausa object.
        Iniciar("Ayudante", "Escape");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Objeto("/MenuPausa"));
        Ordenes("Escape");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Objeto("/MenuPausa"));
    }

    [Fact]
    public void Salir_TerminaElPrograma()
    {
        // Standard input supplies Up (marks Salir), Submit (quits) and show. "[MenuPrincipal]"
        // never appears, so Main stops reading once the game quits.
        Console.SetIn(new StringReader("Up\nSubmit\nshow\n"));
        string salida = Salida(() => Program.Main(new string[0]));
        Assert.True(UnityPlayer.quit);
        Assert.DoesNotContain("[MenuPrincipal]", salida);
    }
}
