/*
 * Plays a clip on the tutorial controller's audio source; setting disableOnce skips exactly one
 * call, after which the flag clears itself.
 */
using UnityEngine;

public class Animator2 : MonoBehaviour
{
    [SerializeField] ControladorTutorial controladorTutorial;

    public bool disableOnce;

    void PlaySound(AudioClip whichSound)
    {
        if(!disableOnce)
        {
            controladorTutorial.audioSource.PlayOneShot(whichSound);
        }

        disableOnce = false;
    }
}
