// Stand-in for the CnControls on-screen controls package: virtual buttons by name, pressed and
// released by an on-screen button (here, by the host or a test).
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public class VirtualButton
    {
        public string Name { get; }
        internal int downFrame = -1, upFrame = -1;
        public VirtualButton(string name) { Name = name; }

        /// <summary>The button goes down, or up, in the coming frame.</summary>
        public void Press() => downFrame = Time.frameCount;
        public void Release() => upFrame = Time.frameCount;
    }

    public static class CnInputManager
    {
        static readonly Dictionary<string, VirtualButton> buttons = new Dictionary<string, VirtualButton>();

        public static void RegisterVirtualButton(VirtualButton button) => buttons[button.Name] = button;
        /// <summary>For the on-screen button that presses it.</summary>
        public static VirtualButton GetVirtualButton(string name) => buttons.TryGetValue(name, out var b) ? b : null;
        public static bool GetButtonDown(string name) => buttons.TryGetValue(name, out var b) && b.downFrame == Time.frameCount;
        public static bool GetButtonUp(string name) => buttons.TryGetValue(name, out var b) && b.upFrame == Time.frameCount;
    }
}
