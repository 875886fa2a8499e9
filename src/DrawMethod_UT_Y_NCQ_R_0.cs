/*
 * Builds a 3D solid from named dimensions and places it in the drawing under the key
 * "UT_Y_NCQ_R_0". The action reads sizes and angles from d and derives X, Y and Z offsets. It
 * outlines four closed rectangles, each lying in a plane of constant X. Rectangles one and two are
 * lofted into one solid, three and four into another, and the two solids are unioned. The result
 * is rotated, moved to (x, y, z), tagged with every input pair as extended data and coloured from
 * s["color"].
 */
using System;
using Mrx.Plugin;
using MainFormWithIterface;
using System.Collections.Generic;
using System.Drawing;
using System.Web.UI.WebControls;

namespace DrawMethod_UT_Y_NCQ_R_0
{
    public class DrawMethod_UT_Y_NCQ_R_0 : IDrawMethod
    {
        /// <summary>
        /// Returns the name list with the drawing action; s and d must hold every key read below,
        /// since a missing key makes the dictionary indexer throw KeyNotFoundException.
        /// </summary>
        public (string[] name, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> action) DrawMethod()
        {
            return (new string[] { "UT_Y_NCQ_R_0" }, (s, d, tempIds) =>
            {
                double h1 = d["H"];
                double tmh1 = d["TMH1"];
                // tmh2 sets the height of ps_1, whose corners run from -h to -h + 0.001.
                double tmh2 = 0.001;
                double ncqmh2 = d["NCQMH2"];
                double cql = d["CQL"];
                double ncqw1 = d["NCQW1"];
                double ncqw2 = d["NCQW2"];
                double w1 = d["W"];
                // a and P arrive in degrees and are turned into radians for the Math trig calls; d
                // keeps the degree values.
                double a = d["a"] * Math.PI / 180;
                double p = d["P"] * Math.PI / 180;
                double bp = d["BP"];


                double h = h1 + tmh1;
                // Cos(PI/2 - a) equals sin(a), so with a = 90° and P = 0 the extra term vanishes
                // and zb11 reduces to H.
                double zb11 = h-tmh1 + (w1 - ncqw1) / Math.Cos(Math.PI / 2 - a) * Math.Tan(p);
                double zb21 = ncqw1 + ncqw2 + ncqmh2 / bp;
                // zb22 needs zb11 and zb21, and zb1 needs zb22, so these lines must keep this
                // order.
                double zb22 = zb11 - (zb21 - ncqw1) / Math.Cos(Math.Abs(Math.PI / 2 - a)) * Math.Tan(p);
                double zb1 = zb21 + (zb22 - tmh2) / bp;
                // Each Y offset is a section's X position times tan(|PI/2 - a|), which skews the
                // sections sideways; at a = 90° the tangent is 0, so all three offsets are 0.
                double yb1 = zb21 * Math.Tan(Math.Abs(Math.PI / 2 - a));
                double yb2 = ncqw1 * Math.Tan(Math.Abs(Math.PI / 2 - a));
                double yb = zb1 * Math.Tan(Math.Abs(Math.PI / 2 - a));
                double x = d["x"];
                double y = d["y"];
                double z = d["z"];
                double rotateAngle = d["北偏角"];


                //TM层
                Point[] ps_1 = new Point[]
                {
                    new Point(zb1, yb, -h + tmh2),  // Corner 1
                    new Point(zb1, yb - cql, -h  + tmh2),  // Corner 2
                    new Point(zb1, yb - cql, -h ),  // Corner 3
                    new Point(zb1, yb, -h )  // Corner 4
                };

                Point[] ps_2 = new Point[]
                {
                    new Point(zb21, yb1, -h+zb22),  // Corner 1
                    new Point(zb21, yb1 - cql, -h+zb22),  // Corner 2
                    new Point(zb21, yb1 - cql, -h),  // Corner 3
                    new Point(zb21, yb1, -h)  // Corner 4
                };

                //CQ层
                Point[] ps_3 = new Point[]
                {
                    new Point(zb21, yb1, -h+zb22),  // Corner 1
                    new Point(zb21, yb1 - cql, -h+zb22),  // Corner 2
                    new Point(zb21, yb1 - cql, -h),  // Corner 3
                    new Point(zb21, yb1, -h)  // Corner 4
                };

                // ps_4 is lofted with ps_3, which repeats ps_2's corners, so the second solid
                // starts at the section where the first one ends.
                Point[] ps_4 = new Point[]
                {
                    new Point(ncqw1, yb2, -h+zb11),  // Corner 1
                    new Point(ncqw1, yb2 - cql, -h+zb11),  // Corner 2
                    new Point(ncqw1, yb2 - cql, -h),  // Corner 3
                    new Point(ncqw1, yb2, -h)  // Corner 4
                };

                // Passing the first element by ref along with the length hands the whole corner
                // array over as one closed polyline.
                ulong id_1 = CCreateObject.CreatePline(ref ps_1[0], ps_1.Length, true);
                ulong id_2 = CCreateObject.CreatePline(ref ps_2[0], ps_2.Length, true);
                ulong id_3 = CCreateObject.CreatePline(ref ps_3[0], ps_3.Length, true);
                ulong id_4 = CCreateObject.CreatePline(ref ps_4[0], ps_4.Length, true);

                ulong[] pld_1 = new ulong[] {
                id_1,id_2
                };
                ulong[] pld_2 = new ulong[] {
                id_3,id_4
                };

                // Each loft runs between sections at different X: ps_1 at zb1 to ps_2 at zb21,
                // then ps_3 at zb21 to ps_4 at ncqw1.
                ulong idt_1 = CCreateObject.LoftSolid(ref pld_1[0], pld_1.Length);
                ulong idt_2 = CCreateObject.LoftSolid(ref pld_2[0], pld_2.Length);

                ulong[] id = new ulong[] { idt_1, idt_2 };

                ulong id_rslt = CCreateObject.BoolUnion(ref id[0], id.Length);

                CCreateObject.ObjectDelete(id_1);
                CCreateObject.ObjectDelete(id_2);
                CCreateObject.ObjectDelete(id_3);
                CCreateObject.ObjectDelete(id_4);
                // The solid is rotated by the 北偏角 value while it is still in its build
                // coordinates, and only then translated by (x, y, z).
                CCreateObject.ObjectTransform_Z(id_rslt, rotateAngle);
                CCreateObject.ObjectMove(id_rslt, new Point(0, 0, 0), new Point(x, y, z));

                foreach (var item in s)
                {
                    Tools.AddXData(id_rslt, item.Key, item.Value);
                }
                // Numeric values are stored as text, with a and P still in degrees.
                foreach (var item in d)
                {
                    Tools.AddXData(id_rslt, item.Key, item.Value.ToString());
                }

                // 解析颜色
                var color = (Color)new WebColorConverter().ConvertFromString(s["color"]);
                // 设置对象的颜色
                Tools.SetObjectColor(id_rslt, color.R, color.G, color.B);
            });
        }
    }
}
