/*
 * Marks a region where a sniper may shoot. When an object with SniperTag enters, the area
 * registers itself on that sniper and fades its field-of-view sprite up to full alpha. On exit it
 * unregisters and fades the sprite down to 0.35. The sprite starts fully transparent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SniperFinderActivatorArea : MonoBehaviour
{
    public string SniperTag;
    public bool isSniperTouching;
    public PlayerDetectionTrigger detectionZone;
    public SpriteRenderer fieldOfView;
    public float alphaOffset;
    public int scale;

    Material originalMaterial;

    Color _color;

    private void Start()
    {
        fieldOfView.color = new Color(fieldOfView.color.r, fieldOfView.color.g, fieldOfView.color.b, 0);
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == SniperTag)
        {
            other.GetComponent<AI_EnemyFinderSniper>().finderActivatorArea = this;
            isSniperTouching = true;
            // Stopping the fade by name first keeps two fades from fighting over the alpha.
            StopCoroutine("fade");
            StartCoroutine("fade", 1);
        }

    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == SniperTag)
        {
            other.GetComponent<AI_EnemyFinderSniper>().finderActivatorArea = null;
            isSniperTouching = false;
            StopCoroutine("fade");
            StartCoroutine("fade", 0.35f);
        }
    }

    IEnumerator fade(float target)
    {
        Debug.Log("started fade to: " + target);

        do
        {
            _color = fieldOfView.color;

            // Fading down to 0.35 moves alphaOffset per second, and fading up moves six times as
            // fast; the loop ends when MoveTowards lands exactly on the target.
            float a = Mathf.MoveTowards(_color.a, target, ((target == 0.35f) ? alphaOffset : alphaOffset * 6) * Time.deltaTime);
            fieldOfView.color = new Color(_color.r, _color.g, _color.b, a);
            yield return null;
        }
        while (fieldOfView.color.a != target);
    }
}
