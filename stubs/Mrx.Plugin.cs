// Plain stand-in for the CAD system's API, Mrx.Plugin: the CAD system is not rebuilt and there is no
// geometry kernel. Each call that creates a thing hands out a new id, and every call writes one line
// to standard output naming the call, the id and the arguments, so that what was drawn can be read.
using System;
using System.Globalization;
using System.Linq;

namespace Mrx.Plugin
{
    public struct Point
    {
        public double X, Y, Z;

        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.######},{1:0.######},{2:0.######})", X, Y, Z);
        }
    }

    public static class CCreateObject
    {
        private static ulong lastId;

        internal static void Log(string call, params object[] args)
        {
            Console.WriteLine(call + " " + string.Join(" ", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))));
        }

        private static unsafe string Read<T>(ref T first, int count) where T : unmanaged
        {
            var items = new T[count];
            fixed (T* p = &first)
            {
                for (int i = 0; i < count; i++)
                {
                    items[i] = p[i];
                }
            }
            return string.Join(" ", items);
        }

        private static ulong Create(string call, string args)
        {
            var id = ++lastId;
            Log(call, id, args);
            return id;
        }

        public static ulong CreatePline(ref Point points, int count, bool closed)
        {
            return Create("CreatePline", (closed ? "closed " : "open ") + Read(ref points, count));
        }

        public static ulong LoftSolid(ref ulong profileIds, int count)
        {
            return Create("LoftSolid", Read(ref profileIds, count));
        }

        public static ulong BoolDiff(ref ulong objectIds, int count)
        {
            return Create("BoolDiff", Read(ref objectIds, count));
        }

        public static void ObjectDelete(ulong id)
        {
            Log("ObjectDelete", id);
        }

        public static void ObjectTransform_Z(ulong id, double angle)
        {
            Log("ObjectTransform_Z", id, angle);
        }

        public static void ObjectMove(ulong id, Point from, Point to)
        {
            Log("ObjectMove", id, from, to);
        }
    }

    public static class Tools
    {
        public static void AddXData(ulong id, string key, string value)
        {
            CCreateObject.Log("AddXData", id, key, value);
        }

        public static void SetObjectColor(ulong id, byte r, byte g, byte b)
        {
            CCreateObject.Log("SetObjectColor", id, r, g, b);
        }
    }
}
