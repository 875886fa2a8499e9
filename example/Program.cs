// Does the host's part: offers the inputs to the method named on the command line, then prints the drawing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MainFormWithIterface;
using Mrx.Plugin;

class Program
{
    static int Main(string[] args)
    {
        IDrawMethod plugin = new DrawMethod_UT_Y_NCQ_R_0.DrawMethod_UT_Y_NCQ_R_0();
        var method = plugin.DrawMethod();
        // Exits with 1 and lists the offered names when no name is given or the first argument is
        // not exactly one of them.
        if (args.Length == 0 || !method.name.Contains(args[0]))
        {
            Console.Error.WriteLine("Methods on offer: " + string.Join(", ", method.name));
            return 1;
        }
        var texts = new Dictionary<string, string>();
        var numbers = new Dictionary<string, double>();
        foreach (var arg in args.Skip(1))
        {
            // Each later argument is key=value; splitting into at most two parts keeps any further
            // '=' inside the value.
            var pair = arg.Split(new[] { '=' }, 2);
            double value;
            // Invariant-culture numbers such as 0.5 or 1e3 go to numbers; anything else, such as
            // 1,5 or Red, stays text. A repeated key keeps its last value.
            if (double.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                numbers[pair[0]] = value;
            }
            else
            {
                texts[pair[0]] = pair[1];
            }
        }
        method.action(texts, numbers, new List<ulong>());
        // Reads back whatever the action left in the host's shared object table, printing each
        // bounding box to at most three decimals.
        foreach (var item in CCreateObject.Objects)
        {
            var ps = item.Value.Points;
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "object {0}: x {1:0.###}..{2:0.###}, y {3:0.###}..{4:0.###}, z {5:0.###}..{6:0.###}, colour ({7}, {8}, {9})",
                item.Key, ps.Min(p => p.x), ps.Max(p => p.x), ps.Min(p => p.y), ps.Max(p => p.y), ps.Min(p => p.z), ps.Max(p => p.z), item.Value.R, item.Value.G, item.Value.B));
            foreach (var x in item.Value.XData)
            {
                Console.WriteLine("  " + x.Key + " = " + x.Value);
            }
        }
        return 0;
    }
}
