/*
 * Sets the mixer volume in decibels from a 0–1 slider and saves the value in PlayerPrefs,
 * restoring it on start with a default of 0.75.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;


public class EstablecerVolumen : MonoBehaviour
{
    public AudioMixer mixer;
    public Slider slider;

    void Start()
    {
        slider.value = PlayerPrefs.GetFloat("MusicVolume", 0.75f);
    }

    public void EstablecerNivel(float valorSlider)
    {
        // 20·log10 turns linear gain into dB, so 1 gives 0 dB and 0.1 gives -20 dB.
        mixer.SetFloat("MasterVol", Mathf.Log10(valorSlider) * 20);
        PlayerPrefs.SetFloat("MusicVolume", valorSlider);
    }

}
