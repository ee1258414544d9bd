/*
 * Builds one solid in the host CAD plugin and exposes it under a single draw-method name. The
 * returned delegate reads sizes and angles from the numeric dictionary. It lofts an outer
 * rectangle at x=0 to a shifted copy at x=-L1, lofts an inner chamfered outline the same way, and
 * passes both solids to BoolDiff, outer first. The result is rotated about Z, moved to (x, y, z),
 * tagged with every parameter as extended data, and coloured from the "color" entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Mrx.Plugin;
using MainFormWithIterface;
using System.Web.UI.WebControls;
using Point = Mrx.Plugin.Point;

namespace DrawMethod_XHZ
{
    public class DrawMethod_XHZ : IDrawMethod
    {
        /// <summary>
        /// Every listed key must be present in the numeric dictionary, or the indexer throws
        /// KeyNotFoundException. The string dictionary must hold "color".
        /// </summary>
        public (string[] name, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>>) DrawMethod()
        {
            return (new string[] { "XHZ" }, (s, d, tempIds) =>
            {
                double H = d["H"];
                double h = d["h"];
                double H1 = d["H1"];
                double H2 = d["H2"];
                double L = d["L"];
                double W = d["W"];
                double W1 = d["W1"];
                // Angles arrive in degrees and are converted to radians, so 30 becomes about
                // 0.5236.
                double alpha_h = d["ha"] * Math.PI / 180;
                double alpha_v = d["va"] * Math.PI / 180;
                double alpha_0 = d["a"] * Math.PI / 180;
                // d0 is the fixed chamfer size cut from each inner corner.
                double d0 = 0.05;

                // Dividing by cos(ha) widens the y-spans. For W=4 and ha=60°, W0=8, and with
                // W1=0.5, W1x=1 and Wx=10. At ha=90° the division yields infinity.
                double L1 = L * Math.Cos(alpha_h);
                double W0 = W / Math.Cos(alpha_h);
                double W1x = W1 / Math.Cos(alpha_h);
                double Wx = W0 + W1x * 2;
                // The negated angles make the far profile shift by -tan(ha)*L1 in y and
                // -tan(va)*L1 in z. For ha=45° and L1=10, y moves by -10.
                double alpha_hh = -alpha_h;
                double alpha_vv = -alpha_v;
                double X = d["x"];
                double Y = d["y"];
                double Z = d["z"];
                double AzimuthAngle = d["北偏角"];

                // Outer section spans y from -Wx/2 to Wx/2 and z from h-H2 up to h+H+H1.
                var 上边外轮廓 = new Point[]
                {
                    new Point (0,-Wx/2,H+H1+h),
                    new Point (0,-Wx/2,-H2+h),
                    new Point (0,Wx/2,-H2+h),
                    new Point (0,Wx/2,H+H1+h),
                };
                var 下边外轮廓 = new Point[]
                {
                    new Point (-L1, Math.Tan(alpha_hh)*L1-Wx/2, Math.Tan(alpha_vv)*L1+H+H1+h),
                    new Point (-L1, Math.Tan(alpha_hh)*L1-Wx/2, Math.Tan(alpha_vv)*L1-H2+h),
                    new Point (-L1, Math.Tan(alpha_hh)*L1+Wx/2, Math.Tan(alpha_vv)*L1-H2+h),
                    new Point (-L1, Math.Tan(alpha_hh)*L1+Wx/2, Math.Tan(alpha_vv)*L1+H+H1+h),
                };
                // The closed polylines exist only to drive the loft and are deleted right after
                // it, so only the solid remains.
                var EdgeId1 = Mrx.Plugin.CCreateObject.CreatePline(ref 上边外轮廓[0], 上边外轮廓.Length, true);
                var EdgeId2 = Mrx.Plugin.CCreateObject.CreatePline(ref 下边外轮廓[0], 下边外轮廓.Length, true);
                var edgeIds1 = new ulong[] { EdgeId1, EdgeId2 };
                var ObjId1 = Mrx.Plugin.CCreateObject.LoftSolid(ref edgeIds1[0], edgeIds1.Length);
                Mrx.Plugin.CCreateObject.ObjectDelete(EdgeId1);
                Mrx.Plugin.CCreateObject.ObjectDelete(EdgeId2);

                // Inner section spans z from h to h+H with width W0. Each corner is cut by d0
                // vertically and d0/cos(ha) along y, giving eight points in loop order.
                var 上边内轮廓 = new Point[]
                {
                    new Point (0,-W0/2+d0/Math.Cos(alpha_h),h),
                    new Point (0,-W0/2,h+d0),
                    new Point (0,-W0/2,h+H-d0),
                    new Point (0,-W0/2+d0/Math.Cos(alpha_h),h+H),

                    new Point (0,W0/2-d0/Math.Cos(alpha_h),h+H),
                    new Point (0,W0/2,h+H-d0),
                    new Point (0,W0/2,h+d0),
                    new Point (0,W0/2-d0/Math.Cos(alpha_h),h),
                };
                var 下边内轮廓 = new Point[]
                {
                    new Point (-L1, Math.Tan(alpha_hh)*L1-W0/2+d0/Math.Cos(alpha_h), Math.Tan(alpha_vv)*L1+h),
                    new Point (-L1, Math.Tan(alpha_hh)*L1-W0/2, Math.Tan(alpha_vv)*L1+h+d0),
                    new Point (-L1, Math.Tan(alpha_hh)*L1-W0/2, Math.Tan(alpha_vv)*L1+h+H-d0),
                    new Point (-L1, Math.Tan(alpha_hh)*L1-W0/2+d0/Math.Cos(alpha_h), Math.Tan(alpha_vv)*L1+h+H),

                    new Point (-L1, Math.Tan(alpha_hh)*L1+W0/2-d0/Math.Cos(alpha_h), Math.Tan(alpha_vv)*L1+h+H),
                    new Point (-L1, Math.Tan(alpha_hh)*L1+W0/2, Math.Tan(alpha_vv)*L1+h+H-d0),
                    new Point (-L1, Math.Tan(alpha_hh)*L1+W0/2, Math.Tan(alpha_vv)*L1+h+d0),
                    new Point (-L1, Math.Tan(alpha_hh)*L1+W0/2-d0/Math.Cos(alpha_h), Math.Tan(alpha_vv)*L1+h)
                };
                var EdgeId3 = Mrx.Plugin.CCreateObject.CreatePline(ref 上边内轮廓[0], 上边内轮廓.Length, true);
                var EdgeId4 = Mrx.Plugin.CCreateObject.CreatePline(ref 下边内轮廓[0], 下边内轮廓.Length, true);
                var edgeIds2 = new ulong[] { EdgeId3, EdgeId4 };
                var ObjId2 = Mrx.Plugin.CCreateObject.LoftSolid(ref edgeIds2[0], edgeIds2.Length);
                Mrx.Plugin.CCreateObject.ObjectDelete(EdgeId3);
                Mrx.Plugin.CCreateObject.ObjectDelete(EdgeId4);

                var Objs = new ulong[] { ObjId1, ObjId2 };
                // Array order puts the outer solid first and the inner solid second.
                var ObjId = Mrx.Plugin.CCreateObject.BoolDiff(ref Objs[0], Objs.Length);
                // Rotation is applied while the solid still sits at its construction position,
                // before the move to the target point.
                Mrx.Plugin.CCreateObject.ObjectTransform_Z(ObjId, AzimuthAngle);
                Mrx.Plugin.CCreateObject.ObjectMove(ObjId, new Point(0, 0, 0), new Point(X, Y, Z));
                foreach (var item in s)
                {
                    Mrx.Plugin.Tools.AddXData(ObjId, item.Key, item.Value);
                }
                foreach (var item in d)
                {
                    // Numbers are stored as text with ToString, so their format follows the
                    // current culture.
                    Mrx.Plugin.Tools.AddXData(ObjId, item.Key, item.Value.ToString());
                }
                // WebColorConverter accepts named colours or #RRGGBB hex. Only the RGB channels
                // are passed on.
                Color color = (Color)(new WebColorConverter().ConvertFromString(s["color"]));
                Mrx.Plugin.Tools.SetObjectColor(ObjId, color.R, color.G, color.B);
            });
        }
    }
}
