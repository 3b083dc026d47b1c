// Stand-in for the Vectrosity line-drawing library (namespace Vectrosity): a line keeps its points, width and colour and draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public enum LineType { Continuous }

    public enum Joins { Weld }

    public class VectorLine
    {
        public List<Vector2> points2;
        public float lineWidth;
        public Color color = Color.white;
        public RectTransform rectTransform;

        public VectorLine(string name, List<Vector2> points, Texture texture, float width)
        {
            points2 = points;
            lineWidth = width;
            rectTransform = new GameObject(name).AddComponent<RectTransform>();
        }

        // The line type and joins only change how a line would be drawn; nothing is drawn here.
        public VectorLine(string name, List<Vector2> points, Texture texture, float width, LineType lineType, Joins joins)
            : this(name, points, texture, width)
        {
        }

        public void Draw() { }
    }
}
