/*
 * Hides a full-screen canvas group and a text on start, then on request fades the canvas in over 2
 * seconds and, 3 seconds after the start, fades the text in over 1 second.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Fader : MonoBehaviour
{
    [SerializeField] private CanvasGroup canvasGroup;
    [SerializeField] private Text text;
    
    private void Awake()
    {
        canvasGroup.alpha = 0f;
        
        // A zero-length tween sets the text's alpha to 0 immediately.
        text.DOFade(0f, 0);
    }
    
    public void PlayFadeOut()
    {
        StartCoroutine(Fading());
    }

    private IEnumerator Fading()
    {
        canvasGroup.DOFade(1f, 2f);
        
        yield return new WaitForSeconds(3f);
        
        text.DOFade(1f, 1f);
    }
}
