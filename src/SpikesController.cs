/*
 * Gathers the Spikes on direct children and, when triggered, sends them out one after another and
 * then pulls them back in the same order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpikesController : MonoBehaviour
{

    public List<Spikes> spikes;
    public float delay;
    public float startTime;
    public float returnCenterTime;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            // Children are appended, so entries assigned in the Inspector stay, and a child listed
            // there too appears twice.
            Spikes spk = this.transform.GetChild(i).GetComponent<Spikes>();
            if (spk != null)
                spikes.Add(spk);
        }
    }

    public void StartMoving()
    {
        // Every call starts another run, so overlapping triggers run sequences at the same time.
        StartCoroutine("move");
    }
    IEnumerator move()
    {

        yield return new WaitForSeconds(startTime);
        for (int i = 0; i < spikes.Count; i++)
        {
            spikes[i].startMoving();
            // With startTime 1 and delay 0.2, three spikes start at 1, 1.2 and 1.4 seconds.
            yield return new WaitForSeconds(delay);

        }
        yield return new WaitForSeconds(returnCenterTime);
        for (int i = 0; i < spikes.Count; i++)
        {
            spikes[i].ReturnToCenter();

            yield return new WaitForSeconds(delay);
        }

    }
}
