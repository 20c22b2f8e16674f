/*
 * Counts the shared round timer down from 15 seconds and shows it with one decimal, next to
 * game.dinero shown as a whole-number score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Hud_controller : MonoBehaviour
{
    public GameObject timeObject;
    public static float time;
    System.Collections.IEnumerator coroutine;
    public static int Score;
    public Text TextScore;
    public static Hud_controller Instance;

    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        Time.timeScale = 1.0f;
        time = 15f;
    }
    void Update()
    {
        Score = (int) game.dinero;
        timeObject.GetComponent<Text>().text = time.ToString("f1");
        // The number shown is from before this frame's decrement, and time keeps falling below
        // zero; Ayudante_controller polls it for <= 0.
        time -= Time.deltaTime;

        if (TextScore != null)
        {
            TextScore.text = Score.ToString();
        }
    }
}
