/*
 * Runs a timed scene: it restarts the HUD countdown at 15 seconds and, once that reaches zero,
 * credits money and swaps this scene for the shop.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Ayudante_controller : MonoBehaviour
{
	public GameObject timeObject;
	public static float time;

	void Start()
	{
		Hud_controller.time = 15f;
		Time.timeScale = 1f;
	}

	void FixedUpdate()
	{
		// Hud_controller lets time run below zero, so this check catches any frame after it
		// crosses 0.
		if (Hud_controller.time <= 0f)
		{
			game.dinero +=2500f;
			SceneManager.LoadScene("Shop", LoadSceneMode.Additive);
			SceneManager.UnloadScene("Ayudante");
			game.dinero += 2500f;

		}
	}
}
