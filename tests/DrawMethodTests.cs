/*
 * Runs the UT_Y_NCQ_R_0 method against the in-memory host with fixed dimensions and varied inputs,
 * then checks the one object it leaves: its bounding box, its XData and its colour. Draw clears
 * the shared static object table first, so only the current run's object is counted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mrx.Plugin;
using Xunit;

public class DrawMethodTests
{
    // H = 10, TMH1 = 2, NCQMH2 = 3, CQL = 4, NCQW1 = 1, NCQW2 = 2, W = 20, BP = 0.5.
    static DrawObject Draw(string color, double a, double p, double angle, double x, double y, double z)
    {
        CCreateObject.Objects.Clear();
        var d = new Dictionary<string, double> { { "H", 10 }, { "TMH1", 2 }, { "NCQMH2", 3 }, { "CQL", 4 }, { "NCQW1", 1 }, { "NCQW2", 2 }, { "W", 20 }, { "a", a }, { "P", p }, { "BP", 0.5 }, { "x", x }, { "y", y }, { "z", z }, { "北偏角", angle } };
        new DrawMethod_UT_Y_NCQ_R_0.DrawMethod_UT_Y_NCQ_R_0().DrawMethod().action(new Dictionary<string, string> { { "color", color } }, d, new List<ulong>());
        // Single throws unless exactly one object remains.
        return CCreateObject.Objects.Values.Single();
    }

    static void AssertExtent(DrawObject o, double x0, double x1, double y0, double y1, double z0, double z1)
    {
        var expected = new[] { x0, x1, y0, y1, z0, z1 };
        var actual = new[] { o.Points.Min(p => p.x), o.Points.Max(p => p.x), o.Points.Min(p => p.y), o.Points.Max(p => p.y), o.Points.Min(p => p.z), o.Points.Max(p => p.z) };
        for (int i = 0; i < 6; i++)
        {
            // Each bound is compared after rounding to six decimal places.
            Assert.Equal(expected[i], actual[i], 6);
        }
    }

    [Fact]
    public void OfferedUnderItsName()
    {
        Assert.Equal(new[] { "UT_Y_NCQ_R_0" }, new DrawMethod_UT_Y_NCQ_R_0.DrawMethod_UT_Y_NCQ_R_0().DrawMethod().name);
    }

    [Fact]
    public void SquareAndLevel()
    {
        // x from NCQW1 to NCQW1 + NCQW2 + NCQMH2 / BP + (H - 0.001) / BP, z from -(H + TMH1) to -TMH1.
        AssertExtent(Draw("Red", 90, 0, 0, 0, 0, 0), 1, 28.998, -4, 0, -12, -2);
    }

    [Fact]
    public void SkewAndSlope()
    {
        // a = P = 45: the slope rises by sqrt(2) per unit of x, and each y offset equals its x.
        double top = 10 + 19 * Math.Sqrt(2), far = 28.998 + 22 * Math.Sqrt(2);
        // Here far is about 60.111 and top - 12 is about 24.870.
        AssertExtent(Draw("Red", 45, 45, 0, 0, 0, 0), 1, far, -3, far, -12, top - 12);
    }

    [Fact]
    public void TurnedThenMoved()
    {
        // The expected box is the square case's box turned 90 degrees about z (x becomes -y and y
        // becomes x, giving x 0..4 and y 1..28.998), then shifted by (100, 200, 300).
        AssertExtent(Draw("Red", 90, 0, 90, 100, 200, 300), 100, 104, 201, 228.998, 288, 298);
    }

    [Fact]
    public void EveryInputIsXData()
    {
        var xdata = Draw("Red", 90, 0, 0, 0, 0, 7).XData;
        // Fourteen numbers plus the color text make 15.
        Assert.Equal(15, xdata.Count);
        Assert.Equal("Red", xdata["color"]);
        Assert.Equal("0.5", xdata["BP"]);
        Assert.Equal("7", xdata["z"]);
    }

    /// <summary>
    /// #102030 reads as hex pairs 10, 20 and 30, that is 16, 32 and 48.
    /// </summary>
    [Theory]
    [InlineData("Red", 255, 0, 0)]
    [InlineData("#102030", 16, 32, 48)]
    [InlineData("", 0, 0, 0)]
    public void ColourFromColor(string color, int r, int g, int b)
    {
        var o = Draw(color, 90, 0, 0, 0, 0, 0);
        Assert.Equal(new[] { r, g, b }, new[] { o.R, o.G, o.B });
    }
}
