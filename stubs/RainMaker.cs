// Plain stand-in for the RainMaker rain renderer: nothing is drawn; it keeps how hard it rains and
// whether the wind blows.
using UnityEngine;

namespace DigitalRuby.RainMaker
{
    public class BaseRainScript : MonoBehaviour
    {
        public float RainIntensity;
        public bool EnableWind;
    }
}
