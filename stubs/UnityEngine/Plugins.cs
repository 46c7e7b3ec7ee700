// Stand-in for the plug-ins the scripts use: Vectrosity (VectorLine), PigeonCoopToolkit trails (Trail) and Easy Touch
// Controls (ETCButton, ETCInput). Nothing is drawn; the host sets the joystick axes and presses the buttons.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Vectrosity
{
    public class VectorLine
    {
        public static void Destroy(ref VectorLine line) { line = null; }
    }
}

namespace PigeonCoopToolkit.Effects.Trails
{
    public class Trail : MonoBehaviour { }
}

public class ETCButton : MonoBehaviour
{
    public class OnDownHandler : UnityEvent { }
    public bool visible = true;
    public OnDownHandler onDown = new OnDownHandler();
}

public static class ETCInput
{
    internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
    public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
}
