/*
 * Checks how the output window writes into its private RichTextBox. OutputEx puts a blue time, two
 * spaces and a green URL on one line and the black message on the next. Output writes one black
 * line, and every write ends with a newline.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Welneza.Tests
{
    public class OutputWindowTests : UITest
    {
        private readonly RichTextBox box;

        public OutputWindowTests()
        {
            Start();
            box = Field<RichTextBox>(Main.OutputWindow, "richTextBoxOutput");
        }

        /// <summary>
        /// Reads the colour by selecting one character, which moves the box's selection.
        /// </summary>
        private Color ColorAt(int position)
        {
            box.Select(position, 1);
            return box.SelectionColor;
        }

        [Fact]
        public void OutputExWritesBlueTimeGreenUrlAndBlackMessageLine()
        {
            Main.OutputWindow.OutputEx("http://h/", "done");
            Main.OutputWindow.Output("plain");
            string[] lines = box.Lines;
            Assert.EndsWith("  http://h/", lines[0]);
            Assert.Equal(new[] { "done", "plain", "" }, lines.Skip(1));
            Assert.Equal(Color.Blue.ToArgb(), ColorAt(0).ToArgb());
            Assert.Equal(Color.Green.ToArgb(), ColorAt(box.Text.IndexOf("h/")).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), ColorAt(box.Text.IndexOf("done")).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), ColorAt(box.Text.IndexOf("plain")).ToArgb());
        }

        [Fact]
        public void OutputClearsTheBoxPastAThousandLines()
        {
            // At exactly 1000 lines the next Output still appends. Once the box holds more, the
            // following write clears it first, leaving only its own line.
            box.Text = string.Join("\n", Enumerable.Repeat("old", 1000));
            Main.OutputWindow.Output("kept");
            Assert.Contains("old", box.Text);
            Main.OutputWindow.Output("new");
            Assert.Equal(new[] { "new", "" }, box.Lines);

            box.Text = string.Join("\n", Enumerable.Repeat("old", 1001));
            Main.OutputWindow.OutputEx("u", "m");
            Assert.DoesNotContain("old", box.Text);
        }
    }
}
