/*
 * Fills an image while the Jump button is held, reaching full after timeToComplete seconds, and
 * empties it on release.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonJumpVisualFx : MonoBehaviour
{
    public float onClickTime;
    public float timeToComplete;
    public float t;
    public bool clicked;
    public Image image;
    // Update is called once per frame
    void Update()
    {
        if (CnControls.CnInputManager.GetButtonDown("Jump"))
        {
            onClickTime = Time.time;
            clicked = true;
            t = 0;
        }

        if(CnControls.CnInputManager.GetButtonUp("Jump"))
        {
            clicked = false;
            image.fillAmount = 0;
        }

        if (clicked)
        {
            t += Time.deltaTime;

            // With timeToComplete 0.5, holding for 0.25 seconds gives a fill of 0.5; Unity clamps
            // fill above 1.
            image.fillAmount = t / timeToComplete;
        }

     
    }
}
