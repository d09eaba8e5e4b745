/*
 * A plain DockPanel theme, standing in for DockPanel Suite's theme packages, which are not served
 * here (DockPanel Suite shows no window without a theme). It sets all of the Extender's factories:
 * a pane strip with one tab per window (its TabText) that activates it, a caption with the pane's
 * title and a close box, auto-hide tabs on the panel's sides that slide their window out (an
 * auto-hide window that lays out its pane), and the library's own windows and splitters for the
 * rest. The drag outline draws nothing.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
    public class PlainTheme : ThemeBase,
        DockPanelExtender.IDockPaneCaptionFactory, DockPanelExtender.IDockPaneStripFactory,
        DockPanelExtender.IAutoHideStripFactory, DockPanelExtender.IAutoHideWindowFactory,
        DockPanelExtender.IDockWindowFactory, DockPanelExtender.IDockPaneSplitterControlFactory,
        DockPanelExtender.IWindowSplitterControlFactory, DockPanelExtender.IDockOutlineFactory,
        DockPanelExtender.IDockIndicatorFactory, DockPanelExtender.IPaneIndicatorFactory,
        DockPanelExtender.IPanelIndicatorFactory
    {
        public PlainTheme()
        {
            Extender.DockPaneCaptionFactory = this;
            Extender.DockPaneStripFactory = this;
            Extender.AutoHideStripFactory = this;
            Extender.AutoHideWindowFactory = this;
            Extender.DockWindowFactory = this;
            Extender.DockPaneSplitterControlFactory = this;
            Extender.WindowSplitterControlFactory = this;
            Extender.DockOutlineFactory = this;
            Extender.DockIndicatorFactory = this;
            Extender.PaneIndicatorFactory = this;
            Extender.PanelIndicatorFactory = this;
        }

        public DockPaneCaptionBase CreateDockPaneCaption(DockPane pane) { return new Caption(pane); }
        public DockPaneStripBase CreateDockPaneStrip(DockPane pane) { return new PaneStrip(pane); }
        public AutoHideStripBase CreateAutoHideStrip(DockPanel panel) { return new AutoHideStrip(panel); }
        public DockPanel.AutoHideWindowControl CreateAutoHideWindow(DockPanel panel) { return new AutoHideWindow(panel); }
        public DockWindow CreateDockWindow(DockPanel dockPanel, DockState dockState) { return new Window(dockPanel, dockState); }
        public DockPane.SplitterControlBase CreateSplitterControl(DockPane pane) { return new DockPane.SplitterControlBase(pane); }
        public SplitterBase CreateSplitterControl(ISplitterHost host) { return new SplitterBase(); }
        public DockOutlineBase CreateDockOutline() { return new Outline(); }
        public DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(DockPanel.DockDragHandler dockDragHandler) { return new DockPanel.DockDragHandler.DockIndicator(dockDragHandler); }
        /// <summary>
        /// Both indicator kinds are one plain square whose hit test gives a single style, so over a
        /// pane only Fill is offered. The library's pane indicator is a cross whose arms also dock
        /// a window to one side of that pane.
        /// </summary>
        public DockPanel.IPaneIndicator CreatePaneIndicator(ThemeBase theme) { return new Indicator(DockStyle.Fill); }
        public DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, ThemeBase theme) { return new Indicator(style); }

        private static void DrawTab(Graphics g, string text, Font font, Rectangle bounds, bool active)
        {
            g.FillRectangle(active ? SystemBrushes.Window : SystemBrushes.Control, bounds);
            g.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            StringFormat format = new StringFormat();
            format.Alignment = format.LineAlignment = StringAlignment.Center;
            if (bounds.Height > bounds.Width)
            {
                // A side tab's text runs downwards.
                g.TranslateTransform(bounds.Right, bounds.Top);
                g.RotateTransform(90);
                bounds = new Rectangle(0, 0, bounds.Height, bounds.Width);
            }
            g.DrawString(text, font, SystemBrushes.ControlText, bounds, format);
            g.ResetTransform();
        }

        private static int TabLength(IDockContent content, Font font)
        {
            return TextRenderer.MeasureText(content.DockHandler.TabText, font).Width + 12;
        }

        private class Window : DockWindow
        {
            public Window(DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState) { }
        }

        private class AutoHideWindow : DockPanel.AutoHideWindowControl
        {
            public AutoHideWindow(DockPanel panel) : base(panel) { }

            /// <summary>The splitter lies on the side that faces the documents; the active pane fills the rest.</summary>
            protected override void OnLayout(LayoutEventArgs levent)
            {
                switch (DockState)
                {
                    case DockState.DockLeftAutoHide: m_splitter.Dock = DockStyle.Right; break;
                    case DockState.DockRightAutoHide: m_splitter.Dock = DockStyle.Left; break;
                    case DockState.DockTopAutoHide: m_splitter.Dock = DockStyle.Bottom; break;
                    case DockState.DockBottomAutoHide: m_splitter.Dock = DockStyle.Top; break;
                }
                foreach (Control control in Controls)
                {
                    if (control is DockPane)
                    {
                        control.Bounds = control == ActivePane ? DisplayingRectangle : Rectangle.Empty;
                    }
                }
                base.OnLayout(levent);
            }
        }

        private class Outline : DockOutlineBase
        {
            /// <summary>
            /// Unlike the library's outlines, which show a shaded form over the spot a dragged
            /// window would take, these two calls do nothing.
            /// </summary>
            protected override void OnShow() { }
            protected override void OnClose() { }
        }

        private class Caption : DockPaneCaptionBase
        {
            public Caption(DockPane pane) : base(pane) { }

            protected override int MeasureHeight() { return Font.Height + 6; }

            protected override void OnRefreshChanges() { Invalidate(); }

            /// <summary>The close box at the caption's right end.</summary>
            private Rectangle CloseBounds
            {
                get { return new Rectangle(Width - Height, 0, Height, Height); }
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.FillRectangle(DockPane.IsActivated ? SystemBrushes.ActiveCaption : SystemBrushes.InactiveCaption, ClientRectangle);
                TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, ClientRectangle, SystemColors.ActiveCaptionText, TextFormatFlags.VerticalCenter);
                // Only a close box is drawn and handled here. The library's captions also have an
                // auto-hide pin and an options button, so a pane here cannot be switched to
                // auto-hide from its caption.
                TextRenderer.DrawText(e.Graphics, "×", Font, CloseBounds, SystemColors.ActiveCaptionText);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Left && CloseBounds.Contains(e.Location))
                {
                    DockPane.CloseActiveContent();
                }
                base.OnMouseUp(e);
            }
        }

        private class PaneStrip : DockPaneStripBase
        {
            public PaneStrip(DockPane pane) : base(pane) { }

            protected override int MeasureHeight() { return Font.Height + 8; }

            /// <summary>
            /// Left empty: the library's strips scroll or hide tabs so that the active one stays in
            /// view, while here tabs that run past the strip's right end stay out of sight.
            /// </summary>
            protected override void EnsureTabVisible(IDockContent content) { }

            protected override void OnRefreshChanges() { Invalidate(); }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                int x = 0;
                foreach (Tab t in Tabs)
                {
                    if (t == tab)
                    {
                        return new Rectangle(x, 0, TabLength(t.Content, Font), Height);
                    }
                    x += TabLength(t.Content, Font);
                }
                return Rectangle.Empty;
            }

            protected override int HitTest(Point point)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    if (GetTabBounds(Tabs[i]).Contains(point))
                    {
                        return i;
                    }
                }
                return -1;
            }

            public override GraphicsPath GetOutline(int index)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddRectangle(RectangleToScreen(GetTabBounds(Tabs[index])));
                return path;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(SystemColors.Control);
                foreach (Tab tab in Tabs)
                {
                    DrawTab(e.Graphics, tab.Content.DockHandler.TabText, Font, GetTabBounds(tab), tab.Content == DockPane.ActiveContent);
                }
            }
        }

        private class AutoHideStrip : AutoHideStripBase
        {
            private static readonly DockState[] Sides = { DockState.DockLeftAutoHide, DockState.DockRightAutoHide, DockState.DockTopAutoHide, DockState.DockBottomAutoHide };

            public AutoHideStrip(DockPanel panel) : base(panel) { }

            /// <summary>
            /// The strip covers the whole panel and relies on its Region to let the windows show
            /// through, which Mono's X11 driver does not shape, so it is kept behind them.
            /// </summary>
            protected override void OnParentChanged(System.EventArgs e)
            {
                base.OnParentChanged(e);
                if (Parent != null)
                {
                    Parent.ControlAdded += delegate { SendToBack(); };
                    SendToBack();
                }
            }

            protected override int MeasureHeight() { return Font.Height + 8; }

            protected override void OnRefreshChanges() { Invalidate(); }

            /// <summary>Each tab with its bounds: down the left and right strips, along the top and bottom ones.</summary>
            private IEnumerable<KeyValuePair<Tab, Rectangle>> TabLayout()
            {
                foreach (DockState side in Sides)
                {
                    Rectangle strip = GetTabStripRectangle(side);
                    bool vertical = side == DockState.DockLeftAutoHide || side == DockState.DockRightAutoHide;
                    int offset = 0;
                    foreach (Pane pane in GetPanes(side))
                    {
                        foreach (Tab tab in pane.AutoHideTabs)
                        {
                            int length = TabLength(tab.Content, Font);
                            yield return new KeyValuePair<Tab, Rectangle>(tab, vertical
                                ? new Rectangle(strip.X, strip.Y + offset, strip.Width, length)
                                : new Rectangle(strip.X + offset, strip.Y, length, strip.Height));
                            offset += length;
                        }
                    }
                }
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                foreach (KeyValuePair<Tab, Rectangle> item in TabLayout())
                {
                    if (item.Key == tab)
                    {
                        return item.Value;
                    }
                }
                return Rectangle.Empty;
            }

            protected override IDockContent HitTest(Point point)
            {
                foreach (KeyValuePair<Tab, Rectangle> item in TabLayout())
                {
                    if (item.Value.Contains(point))
                    {
                        return item.Key.Content;
                    }
                }
                return null;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(SystemColors.Control);
                foreach (KeyValuePair<Tab, Rectangle> item in TabLayout())
                {
                    DrawTab(e.Graphics, item.Key.Content.DockHandler.TabText, Font, item.Value, item.Key.Content == DockPanel.ActiveAutoHideContent);
                }
            }
        }

        /// <summary>A square shown while a window is dragged: the pane's (Fill) or one of the panel's sides.</summary>
        private class Indicator : Control, DockPanel.IPaneIndicator, DockPanel.IPanelIndicator, DockPanel.IHitTest
        {
            private readonly DockStyle style;

            public Indicator(DockStyle style)
            {
                this.style = style;
                this.Size = new Size(24, 24);
                this.BackColor = SystemColors.Highlight;
            }

            public DockStyle Status { get; set; }

            public GraphicsPath DisplayingGraphicsPath
            {
                get
                {
                    GraphicsPath path = new GraphicsPath();
                    path.AddRectangle(ClientRectangle);
                    return path;
                }
            }

            public DockStyle HitTest(Point pt)
            {
                return Visible && RectangleToScreen(ClientRectangle).Contains(pt) ? style : DockStyle.None;
            }
        }
    }
}
