/*
 * Plays one of two clips through a single shared AudioSource, so starting either sound cuts off
 * whichever clip was playing.
 */
using UnityEngine;

public class AudioEffectPlayer : MonoBehaviour
{
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip scaleUp;
    [SerializeField] private AudioClip scaleDown;

    public void PlayScaleUp()
    {
        audioSource.clip = scaleUp;

        audioSource.Play();
    }
    
    public void PlayScaleDown()
    {
        audioSource.clip = scaleDown;

        audioSource.Play();
    }
}
