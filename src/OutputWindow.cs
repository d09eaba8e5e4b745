/*
 * Appends log entries to a docked rich text box. Each piece is coloured by appending it, selecting
 * the span it now occupies and setting that span's colour. OutputEx writes a blue timestamp and a
 * green URL on one line and the black message on the next; Output writes only a black message
 * line.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Welneza.Properties;

namespace Welneza
{
    public class OutputWindow : DockContent
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RichTextBox richTextBoxOutput;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutputWindow));
            this.richTextBoxOutput = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // richTextBoxOutput
            // 
            this.richTextBoxOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxOutput.Location = new System.Drawing.Point(0, 2);
            this.richTextBoxOutput.Name = "richTextBoxOutput";
            this.richTextBoxOutput.Size = new System.Drawing.Size(255, 361);
            this.richTextBoxOutput.TabIndex = 2;
            this.richTextBoxOutput.Text = "";
            // 
            // OutputWindow
            // 
            this.ClientSize = new System.Drawing.Size(255, 365);
            this.Controls.Add(this.richTextBoxOutput);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.HideOnClose = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OutputWindow";
            this.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockRightAutoHide;
            this.TabText = "输出";
            this.Text = "输出";
            this.ResumeLayout(false);
        }

        public delegate void delegateOutput(string msg);
        public delegate void delegateOutputEx(string url, string msg);

        public OutputWindow()
        {
            InitializeComponent();         
        }

        public void OutputEx(string url, string msg)
        {
            // Once the box holds more than 1000 lines, the whole history is cleared, not just the
            // oldest entries.
            if (this.richTextBoxOutput.Lines.Length > 1000)
            {
                this.richTextBoxOutput.Clear();
            }
            // Moving the caret to the end and scrolling there before appending keeps the new entry
            // in view.
            this.richTextBoxOutput.Focus();
            this.richTextBoxOutput.Select(this.richTextBoxOutput.TextLength, 0);
           
            this.richTextBoxOutput.ScrollToCaret();
            // pos records where the timestamp begins, so the Select after the append covers
            // exactly the appended text.
            int pos = richTextBoxOutput.TextLength; //光标的位置          
         
            this.richTextBoxOutput.AppendText(DateTime.Now.ToString());
            this.richTextBoxOutput.Select(pos, (this.richTextBoxOutput.TextLength - pos));
            // 设定文本颜色
            richTextBoxOutput.SelectionColor = Color.Blue;
            richTextBoxOutput.AppendText("  ");
            pos = richTextBoxOutput.TextLength; //光标的位置 
            richTextBoxOutput.AppendText(url);
            richTextBoxOutput.Select(pos, (this.richTextBoxOutput.TextLength - pos));
            richTextBoxOutput.SelectionColor = Color.Green;
            richTextBoxOutput.AppendText("\r\n");
            pos = richTextBoxOutput.TextLength; //光标的位置         
            richTextBoxOutput.AppendText(msg);
            richTextBoxOutput.Select(pos, (this.richTextBoxOutput.TextLength - pos));
            richTextBoxOutput.SelectionColor = Color.Black;
            richTextBoxOutput.AppendText("\r\n"); //换行
        }

        /// <summary>
        /// Unlike OutputEx, this neither focuses nor scrolls the box.
        /// </summary>
        public void Output(string msg)
        {
            if (this.richTextBoxOutput.Lines.Length > 1000)
            {
                this.richTextBoxOutput.Clear();
            }
            int pos = richTextBoxOutput.TextLength; //光标的位置         
            richTextBoxOutput.AppendText(msg);
            richTextBoxOutput.Select(pos, (this.richTextBoxOutput.TextLength - pos));
            richTextBoxOutput.SelectionColor = Color.Black;
            richTextBoxOutput.AppendText("\r\n"); //换行
        }

    }

}
