// Stand-in for the Unity editor's scene view (UnityEditor.Handles): nothing is drawn;
// each shape is printed as one line with its colour and values, for a person to read.
using System;
using System.Globalization;
using UnityEngine;

namespace UnityEditor
{
    public static class Handles
    {
        public static Color color;

        public static void DrawLine(Vector3 p1, Vector3 p2)
        {
            Console.WriteLine("Handles.DrawLine " + color + " from " + p1 + " to " + p2);
        }

        public static void DrawSolidArc(Vector3 center, Vector3 normal, Vector3 from, float angle, float radius)
        {
            Console.WriteLine("Handles.DrawSolidArc " + color + " at " + center + " normal " + normal + " from " + from + " angle " + angle.ToString(CultureInfo.InvariantCulture) + " radius " + radius.ToString(CultureInfo.InvariantCulture));
        }
    }
}
