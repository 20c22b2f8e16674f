/*
 * Plays a clip on the menu controller's audio source; setting disableOnce skips exactly one call,
 * after which the flag clears itself.
 */
using UnityEngine;

public class AnimatorFunctions : MonoBehaviour
{
    [SerializeField] MenuButtonController menuButtonController;

    public bool disableOnce;

    void PlaySound(AudioClip whichSound)
    {
        if(!disableOnce)
        {
            menuButtonController.audioSource.PlayOneShot(whichSound);
        }

        disableOnce = false;
    }
}
