// Stands in for MRG.Controls.UI.LoadingCircle (a spinning "busy" indicator): spokes drawn in a
// circle, the brightest one advanced by a WinForms timer while Active is set.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MRG.Controls.UI
{
    public class LoadingCircle : Control
    {
        public enum StylePresets { MacOSX, Firefox, IE7, Custom }

        private readonly Timer timer = new Timer();
        private Color color = Color.DarkGray;
        private int innerRadius = 5, outerRadius = 11, spokes = 12, thickness = 2;
        private int position;
        private StylePresets preset = StylePresets.MacOSX;

        public LoadingCircle()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint |
                     ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.ResizeRedraw, true);
            timer.Interval = 80;
            timer.Tick += (s, e) => { position = (position + 1) % spokes; Invalidate(); };
        }

        /// <summary>Spins while true.</summary>
        public bool Active
        {
            get { return timer.Enabled; }
            set { timer.Enabled = value; Invalidate(); }
        }

        public Color Color
        {
            get { return color; }
            set { color = value; Invalidate(); }
        }

        public int InnerCircleRadius
        {
            get { return innerRadius; }
            set { innerRadius = Math.Max(0, value); Invalidate(); }
        }

        public int OuterCircleRadius
        {
            get { return outerRadius; }
            set { outerRadius = Math.Max(0, value); Invalidate(); }
        }

        public int NumberSpoke
        {
            get { return spokes; }
            set { spokes = Math.Max(1, value); position %= spokes; Invalidate(); }
        }

        public int SpokeThickness
        {
            get { return thickness; }
            set { thickness = Math.Max(1, value); Invalidate(); }
        }

        /// <summary>Milliseconds between two steps of the spin.</summary>
        public int RotationSpeed
        {
            get { return timer.Interval; }
            set { if (value > 0) timer.Interval = value; }
        }

        /// <summary>Sets radii, spoke count and thickness to a known look (Custom leaves them).</summary>
        public StylePresets StylePreset
        {
            get { return preset; }
            set
            {
                preset = value;
                switch (value)
                {
                    case StylePresets.MacOSX: SetShape(5, 11, 12, 2); break;
                    case StylePresets.Firefox: SetShape(6, 7, 9, 4); break;
                    case StylePresets.IE7: SetShape(8, 9, 24, 4); break;
                }
            }
        }

        private void SetShape(int inner, int outer, int count, int width)
        {
            innerRadius = inner; outerRadius = outer; spokes = count; thickness = width;
            position %= spokes;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            PointF centre = new PointF(Width / 2f, Height / 2f);
            for (int i = 0; i < spokes; i++)
            {
                // The spoke at the current position is the strongest; those behind it fade out.
                int age = (position - i + spokes) % spokes;
                int alpha = Active ? 255 - age * 200 / spokes : 60;
                double angle = 2 * Math.PI * i / spokes;
                float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
                using (Pen pen = new Pen(Color.FromArgb(alpha, color), thickness))
                {
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;
                    g.DrawLine(pen, centre.X + innerRadius * cos, centre.Y + innerRadius * sin,
                                    centre.X + outerRadius * cos, centre.Y + outerRadius * sin);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
