using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MainFormWithIterface;
using Xunit;

namespace DrawMethod_XHZ.Tests
{
    public class DrawMethod_XHZTests
    {
        // ha=60 gives L1=L/2=5, W0=2W=4, W1x=2*W1=1 and Wx=6; the far end shifts Y by -5*Sqrt(3)
        // and, with va=45, Z by -5.
        private static Dictionary<string, double> Numbers()
        {
            return new Dictionary<string, double>
            {
                { "H", 2 }, { "h", 0.5 }, { "H1", 0.3 }, { "H2", 0.4 }, { "L", 10 }, { "W", 2 }, { "W1", 0.5 },
                { "ha", 60 }, { "va", 45 }, { "a", 0 }, { "x", 100 }, { "y", 200 }, { "z", 5 }, { "北偏角", 30 },
            };
        }

        // Runs the action as the host does and returns what the CAD stand-in wrote.
        private static List<string> Draw(Dictionary<string, string> s, Dictionary<string, double> d, out Exception error)
        {
            IDrawMethod method = new DrawMethod_XHZ();
            var output = new StringWriter();
            var stdout = Console.Out;
            Console.SetOut(output);
            // Item2 is the action, the unnamed second element of the tuple. Record.Exception
            // catches what the action throws, so the next line always restores the real console,
            // even when drawing fails.
            error = Record.Exception(() => method.DrawMethod().Item2(s, d, new List<ulong>()));
            Console.SetOut(stdout);
            return output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        [Fact]
        public void DrawsTheHollowLoftedSolid()
        {
            Assert.Equal(new[] { "XHZ" }, new DrawMethod_XHZ().DrawMethod().name);
            var s = new Dictionary<string, string> { { "color", "Red" } };
            var d = Numbers();

            var lines = Draw(s, d, out var error);

            Assert.Null(error);
            var n = ulong.Parse(lines[0].Split(' ')[1]) - 1;
            var expected = new List<string>
            {
                $"CreatePline {n + 1} closed (0,-3,2.8) (0,-3,0.1) (0,3,0.1) (0,3,2.8)",
                $"CreatePline {n + 2} closed (-5,-11.660254,-2.2) (-5,-11.660254,-4.9) (-5,-5.660254,-4.9) (-5,-5.660254,-2.2)",
                $"LoftSolid {n + 3} {n + 1} {n + 2}",
                $"ObjectDelete {n + 1}",
                $"ObjectDelete {n + 2}",
                $"CreatePline {n + 4} closed (0,-1.9,0.5) (0,-2,0.55) (0,-2,2.45) (0,-1.9,2.5) (0,1.9,2.5) (0,2,2.45) (0,2,0.55) (0,1.9,0.5)",
                $"CreatePline {n + 5} closed (-5,-10.560254,-4.5) (-5,-10.660254,-4.45) (-5,-10.660254,-2.55) (-5,-10.560254,-2.5)"
                    + " (-5,-6.760254,-2.5) (-5,-6.660254,-2.55) (-5,-6.660254,-4.45) (-5,-6.760254,-4.5)",
                $"LoftSolid {n + 6} {n + 4} {n + 5}",
                $"ObjectDelete {n + 4}",
                $"ObjectDelete {n + 5}",
                $"BoolDiff {n + 7} {n + 3} {n + 6}",
                $"ObjectTransform_Z {n + 7} 30",
                $"ObjectMove {n + 7} (0,0,0) (100,200,5)",
                $"AddXData {n + 7} color Red",
            };
            // Every numeric argument is expected as XData on the final solid, in the dictionary's
            // enumeration order, after the colour entry.
            expected.AddRange(d.Select(item => $"AddXData {n + 7} {item.Key} {item.Value}"));
            expected.Add($"SetObjectColor {n + 7} 255 0 0");
            Assert.Equal(expected, lines);
        }

        [Fact]
        public void MissingNumberKeyThrowsBeforeAnythingIsDrawn()
        {
            var d = Numbers();
            // Without the rotation angle, the test requires a KeyNotFoundException with no output
            // at all, so the action must read its numbers before creating anything.
            d.Remove("北偏角");

            var lines = Draw(new Dictionary<string, string> { { "color", "Red" } }, d, out var error);

            Assert.IsType<KeyNotFoundException>(error);
            Assert.Empty(lines);
        }

        [Theory]
        [InlineData("notacolor")]
        [InlineData(null)]
        public void BadOrMissingColourThrowsAfterTheSolidIsPlaced(string color)
        {
            var s = new Dictionary<string, string>();
            if (color != null)
            {
                s["color"] = color;
            }

            // Whether the colour name is unknown or absent, the solid must already be moved and
            // its XData written, with the failure coming only when the colour is applied.
            var lines = Draw(s, Numbers(), out var error);

            Assert.NotNull(error);
            Assert.Contains(lines, line => line.StartsWith("ObjectMove "));
            Assert.StartsWith("AddXData ", lines.Last());
        }
    }
}
