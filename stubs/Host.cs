// Stand-in for the CAD host that loads the plug-in: not the real host, only the members the plug-in
// calls. It keeps the drawing in memory as objects with ids, each with its points, XData and colour.
using System;
using System.Collections.Generic;
using System.Linq;

public struct Point
{
    public double x, y, z;

    public Point(double x, double y, double z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }
}

namespace MainFormWithIterface
{
    public interface IDrawMethod
    {
        (string[] name, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> action) DrawMethod();
    }
}

namespace Mrx.Plugin
{
    public class DrawObject
    {
        public List<Point> Points;
        public Dictionary<string, string> XData = new Dictionary<string, string>();
        public int R, G, B;
    }

    public static class CCreateObject
    {
        public static Dictionary<ulong, DrawObject> Objects = new Dictionary<ulong, DrawObject>();
        static ulong lastId;

        static ulong Add(List<Point> points)
        {
            Objects[++lastId] = new DrawObject { Points = points };
            return lastId;
        }

        // Gathers the points of the objects whose ids start at first; consume takes the objects away.
        static unsafe List<Point> PointsOf(ref ulong first, int count, bool consume)
        {
            var points = new List<Point>();
            fixed (ulong* ids = &first)
            {
                for (int i = 0; i < count; i++)
                {
                    points.AddRange(Objects[ids[i]].Points);
                    if (consume)
                    {
                        Objects.Remove(ids[i]);
                    }
                }
            }
            return points;
        }

        public static unsafe ulong CreatePline(ref Point first, int count, bool closed)
        {
            var points = new List<Point>();
            fixed (Point* p = &first)
            {
                for (int i = 0; i < count; i++)
                {
                    points.Add(p[i]);
                }
            }
            return Add(points);
        }

        public static ulong LoftSolid(ref ulong first, int count)
        {
            return Add(PointsOf(ref first, count, false));
        }

        public static ulong BoolUnion(ref ulong first, int count)
        {
            return Add(PointsOf(ref first, count, true));
        }

        public static void ObjectDelete(ulong id)
        {
            Objects.Remove(id);
        }

        public static void ObjectTransform_Z(ulong id, double angle)
        {
            double r = angle * Math.PI / 180;
            Objects[id].Points = Objects[id].Points.Select(p => new Point(p.x * Math.Cos(r) - p.y * Math.Sin(r), p.x * Math.Sin(r) + p.y * Math.Cos(r), p.z)).ToList();
        }

        public static void ObjectMove(ulong id, Point from, Point to)
        {
            Objects[id].Points = Objects[id].Points.Select(p => new Point(p.x + to.x - from.x, p.y + to.y - from.y, p.z + to.z - from.z)).ToList();
        }
    }

    public static class Tools
    {
        public static void AddXData(ulong id, string key, string value)
        {
            CCreateObject.Objects[id].XData[key] = value;
        }

        public static void SetObjectColor(ulong id, int r, int g, int b)
        {
            var o = CCreateObject.Objects[id];
            o.R = r;
            o.G = g;
            o.B = b;
        }
    }
}
