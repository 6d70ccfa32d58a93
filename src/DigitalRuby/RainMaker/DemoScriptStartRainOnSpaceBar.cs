/*
 * Toggles rain and wind on the referenced rain script with the space bar, after switching wind off
 * at start; with no script assigned, both methods do nothing.
 */
using UnityEngine;

namespace DigitalRuby.RainMaker
{
    public class DemoScriptStartRainOnSpaceBar : MonoBehaviour
    {
        public BaseRainScript RainScript;

        private void Start()
        {
            if (RainScript == null)
            {
                return;
            }
            RainScript.EnableWind = false;
        }

        private void Update()
        {
            if (RainScript == null)
            {
                return;
            }
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // Only exactly zero counts as off: 0 becomes 1, and any other value, such as 0.5,
                // becomes 0.
                RainScript.RainIntensity = (RainScript.RainIntensity == 0.0f ? 1.0f : 0.0f);
                RainScript.EnableWind = !RainScript.EnableWind;
            }
        }
    }
}
