/*
 * Scales a platform, by default this object, to the next vector in Scales each time StartScale
 * runs. Scale moves it at speed units per second, once per frame. On arrival it advances
 * IndexTarget and stops, so each call covers one step. While Moving is set, further calls are
 * ignored.
 */
using System.Collections;
using UnityEngine;
public class ScaleByButton : MonoBehaviour
    {
        public Vector3[] Scales;
        public GameObject platform;
        public int IndexTarget;
        public bool Moving;
        public bool ReturnToFirstWhenFinished;
        public float speed = 2f;

        // Use this for initialization
        void Start()
        {
            if (platform == null)
                platform = this.gameObject;
        }

        public void StartScale()
        {
            if (!Moving)
            {
                Moving = true;
                // Started by name, so the coroutine must stay named Scale.
                StartCoroutine("Scale");
            }
        }

        public IEnumerator Scale()
        {
            while (Moving)
            {
       
                // MoveTowards returns the target exactly once within reach, so this comparison
                // eventually succeeds.
                if (platform.transform.localScale != Scales[IndexTarget])
                    platform.transform.localScale = Vector3.MoveTowards(platform.transform.localScale, Scales[IndexTarget], speed * Time.deltaTime);
                else
                {
                    IndexTarget++;
                    if (IndexTarget >= Scales.Length)
                        IndexTarget = ReturnToFirstWhenFinished ? 0 : IndexTarget - 2;
                    if (IndexTarget < 0)
                        IndexTarget = 0;

                    Moving = false;
                    yield break;
                }
                 yield return null;
            }
        }
    }
