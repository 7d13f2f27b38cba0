// Stand-in for System.Windows.Forms.DataVisualization.Charting (the .NET Framework chart control).
// Mono's assembly throws NotImplementedException on the first ChartAreas.Add. This plain version
// keeps the chart areas, axes, legend, series and labelled points that the program uses, draws the
// series of the first chart area as lines with its axes, titles and a legend at the bottom, zooms an
// axis by mouse selection, and saves the drawing as an image.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Imitates the chart control by storing the areas, axes, legends, series and points that are
    /// set on it and drawing only the first chart area. A change to any element walks up its Parent
    /// chain to the Chart that holds it, which repaints unless BeginInit has been called without
    /// EndInit. OnPaint recomputes the automatic axis ranges from the shown series, lays out the
    /// legend, axis margins and plot box, and draws the lines clipped to that box. The box and
    /// ranges from the last paint are kept so that mouse drags can be turned into axis values for
    /// placing cursors and zooming.
    /// </summary>
    public enum AxisEnabled { Auto, True, False }

    public enum AxisType { Primary, Secondary }

    /// <summary>
    /// Only Bottom is defined here, with the library's value; the library's enum also has Top,
    /// Right and Left.
    /// </summary>
    public enum Docking { Bottom = 2 }

    public enum IntervalAutoMode { FixedCount, VariableCount }

    /// <summary>
    /// Only the three line types are defined here, with the library's values; the library's enum
    /// has many more types, such as Column and Point.
    /// </summary>
    public enum SeriesChartType { Line = 3, Spline = 4, StepLine = 5 }

    /// <summary>
    /// Only Bmp is defined here, with the library's value; the library's enum also has Png, Jpeg,
    /// Gif and other formats.
    /// </summary>
    public enum ChartImageFormat { Bmp = 2 }

    /// <summary>A part of the chart; a change to it repaints the chart that holds it.</summary>
    public abstract class ChartElement
    {
        internal ChartElement Parent;
        internal Chart Chart;

        internal ChartElement(ChartElement parent)
        {
            Parent = parent;
        }

        protected void Changed()
        {
            ChartElement element = this;
            while (element.Chart == null && element.Parent != null)
            {
                element = element.Parent;
            }
            if (element.Chart != null)
            {
                element.Chart.ElementChanged();
            }
        }
    }

    public abstract class ChartNamedElement : ChartElement
    {
        string name = "";

        internal ChartNamedElement() : base(null)
        {
        }

        public string Name
        {
            get { return name; }
            set { name = value; Changed(); }
        }
    }

    /// <summary>The chart's areas, legends or series, indexed by position.</summary>
    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        readonly Chart chart;

        internal ChartNamedElementCollection(Chart chart)
        {
            this.chart = chart;
        }

        /// <summary>
        /// Names are not checked here, so a duplicate or empty name is added as given, unlike the
        /// library, which throws when an element with the same name is already in the collection.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            item.Chart = chart;
            base.InsertItem(index, item);
            chart.ElementChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Chart = null;
            base.RemoveItem(index);
            chart.ElementChanged();
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
            {
                item.Chart = null;
            }
            base.ClearItems();
            chart.ElementChanged();
        }
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea>
    {
        internal ChartAreaCollection(Chart chart) : base(chart)
        {
        }
    }

    public class LegendCollection : ChartNamedElementCollection<Legend>
    {
        internal LegendCollection(Chart chart) : base(chart)
        {
        }
    }

    public class SeriesCollection : ChartNamedElementCollection<Series>
    {
        internal SeriesCollection(Chart chart) : base(chart)
        {
        }

        public Series Add(string name)
        {
            Series series = new Series(name);
            Add(series);
            return series;
        }
    }

    public class ChartArea : ChartNamedElement
    {
        public ChartArea()
        {
            AxisX = new Axis(this);
            AxisY = new Axis(this);
            AxisY2 = new Axis(this);
            CursorX = new Cursor(this);
            CursorY = new Cursor(this);
        }

        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        public Axis AxisY2 { get; private set; }
        public Cursor CursorX { get; private set; }
        public Cursor CursorY { get; private set; }

        /// <summary>Sets each axis whose Minimum or Maximum is NaN (auto) from the points it shows.</summary>
        public void RecalculateAxesScale()
        {
            double xMin = double.NaN, xMax = double.NaN;
            double yMin = double.NaN, yMax = double.NaN;
            double y2Min = double.NaN, y2Max = double.NaN;

            foreach (Series series in ShownSeries())
            {
                bool secondary = series.YAxisType == AxisType.Secondary;
                for (int i = 0; i < series.Points.Count; i++)
                {
                    DataPoint point = series.Points[i];
                    if (point.IsEmpty)
                    {
                        continue;
                    }
                    Widen(ref xMin, ref xMax, i + 1);
                    if (secondary)
                    {
                        Widen(ref y2Min, ref y2Max, point.YValues[0]);
                    }
                    else
                    {
                        Widen(ref yMin, ref yMax, point.YValues[0]);
                    }
                }
            }
            if (xMin == xMax)
            {
                xMax = xMin + 1;
            }
            AxisX.SetAuto(xMin, xMax);
            NiceRange(ref yMin, ref yMax);
            AxisY.SetAuto(yMin, yMax);
            NiceRange(ref y2Min, ref y2Max);
            AxisY2.SetAuto(y2Min, y2Max);
        }

        /// <summary>The enabled series drawn in this area: those naming it, or naming none.</summary>
        internal List<Series> ShownSeries()
        {
            List<Series> shown = new List<Series>();
            if (Chart == null)
            {
                return shown;
            }
            bool first = Chart.ChartAreas.IndexOf(this) == 0;
            foreach (Series series in Chart.Series)
            {
                if (series.Enabled && (series.ChartArea == Name || (series.ChartArea == "" && first)))
                {
                    shown.Add(series);
                }
            }
            return shown;
        }

        static void Widen(ref double min, ref double max, double value)
        {
            if (double.IsNaN(value) || double.IsInfinity(value))
            {
                return;
            }
            if (double.IsNaN(min) || value < min)
            {
                min = value;
            }
            if (double.IsNaN(max) || value > max)
            {
                max = value;
            }
        }

        // Rounds a data range outwards to a step of 1, 2 or 5 times a power of ten.
        static void NiceRange(ref double min, ref double max)
        {
            if (double.IsNaN(min))
            {
                return;
            }
            if (min == max)
            {
                min -= 1;
                max += 1;
            }
            double raw = (max - min) / 5;
            double power = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double fraction = raw / power;
            double step = (fraction <= 1 ? 1 : fraction <= 2 ? 2 : fraction <= 5 ? 5 : 10) * power;
            min = Math.Floor(min / step) * step;
            max = Math.Ceiling(max / step) * step;
        }
    }

    public class Axis : ChartElement
    {
        double minimum = double.NaN;
        double maximum = double.NaN;
        bool autoMinimum = true;
        bool autoMaximum = true;
        AxisEnabled enabled = AxisEnabled.Auto;
        IntervalAutoMode intervalAutoMode = IntervalAutoMode.FixedCount;
        string title = "";

        internal Axis(ChartArea area) : base(area)
        {
            LabelStyle = new LabelStyle(this);
            MajorGrid = new Grid(this);
            ScaleView = new AxisScaleView(this);
            ScrollBar = new AxisScrollBar(this);
        }

        /// <summary>The lower end of the axis; NaN makes it follow the data.</summary>
        public double Minimum
        {
            get { return minimum; }
            set { minimum = value; autoMinimum = double.IsNaN(value); Changed(); }
        }

        /// <summary>The upper end of the axis; NaN makes it follow the data.</summary>
        public double Maximum
        {
            get { return maximum; }
            set { maximum = value; autoMaximum = double.IsNaN(value); Changed(); }
        }

        public AxisEnabled Enabled
        {
            get { return enabled; }
            set { enabled = value; Changed(); }
        }

        /// <summary>FixedCount: five intervals; VariableCount: as many as the axis length holds.</summary>
        public IntervalAutoMode IntervalAutoMode
        {
            get { return intervalAutoMode; }
            set { intervalAutoMode = value; Changed(); }
        }

        public string Title
        {
            get { return title; }
            set { title = value ?? ""; Changed(); }
        }

        public LabelStyle LabelStyle { get; private set; }
        public Grid MajorGrid { get; private set; }
        public AxisScaleView ScaleView { get; private set; }
        public AxisScrollBar ScrollBar { get; private set; }

        internal void SetAuto(double min, double max)
        {
            if (autoMinimum)
            {
                minimum = min;
            }
            if (autoMaximum)
            {
                maximum = max;
            }
        }

        /// <summary>The visible range: the zoomed view inside Minimum..Maximum, or the whole axis.</summary>
        internal void GetView(out double low, out double high)
        {
            low = double.IsNaN(minimum) ? 0 : minimum;
            high = double.IsNaN(maximum) ? low + 1 : maximum;
            if (ScaleView.IsZoomed)
            {
                double viewLow = Math.Max(low, ScaleView.Position);
                double viewHigh = Math.Min(high, ScaleView.Position + ScaleView.Size);
                if (viewHigh > viewLow)
                {
                    low = viewLow;
                    high = viewHigh;
                }
            }
            if (high <= low)
            {
                high = low + 1;
            }
        }

        internal string FormatLabel(double value)
        {
            string format = LabelStyle.Format;
            if (format == "")
            {
                return value.ToString("G6", CultureInfo.CurrentCulture);
            }
            if (format.IndexOf('{') >= 0)
            {
                return string.Format(CultureInfo.CurrentCulture, format, value);
            }
            return value.ToString(format, CultureInfo.CurrentCulture);
        }
    }

    public class LabelStyle : ChartElement
    {
        Color foreColor = Color.Black;
        string format = "";

        internal LabelStyle(Axis axis) : base(axis)
        {
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; Changed(); }
        }

        /// <summary>A composite format ("{0:0.0} unit") or a numeric format string ("0.0").</summary>
        public string Format
        {
            get { return format; }
            set { format = value ?? ""; Changed(); }
        }
    }

    public class Grid : ChartElement
    {
        Color lineColor = Color.Black;

        internal Grid(Axis axis) : base(axis)
        {
        }

        public Color LineColor
        {
            get { return lineColor; }
            set { lineColor = value; Changed(); }
        }
    }

    public class AxisScaleView : ChartElement
    {
        readonly Axis axis;

        internal AxisScaleView(Axis axis) : base(axis)
        {
            this.axis = axis;
            Position = double.NaN;
            Size = double.NaN;
        }

        /// <summary>Whether a mouse selection on the chart zooms this axis.</summary>
        public bool Zoomable { get; set; }

        internal double Position { get; private set; }
        internal double Size { get; private set; }

        internal bool IsZoomed
        {
            get { return !double.IsNaN(Position) && !double.IsNaN(Size) && Size > 0; }
        }

        public double ViewMinimum
        {
            get { double low, high; axis.GetView(out low, out high); return low; }
        }

        /// <summary>Shows viewStart..viewEnd of the axis.</summary>
        public void Zoom(double viewStart, double viewEnd)
        {
            Position = viewStart;
            Size = viewEnd - viewStart;
            Changed();
        }
    }

    /// <summary>The axis scroll bar's settings. This chart shows no scroll bar; a zoomed view is
    /// moved by the program or by a new mouse selection.</summary>
    public class AxisScrollBar : ChartElement
    {
        internal AxisScrollBar(Axis axis) : base(axis)
        {
        }

        public bool IsPositionedInside { get; set; }
    }

    /// <summary>The mouse cursor of one direction of a chart area: a click places it, a drag
    /// selects a range that zooms the axis when its scale view is zoomable.</summary>
    public class Cursor : ChartElement
    {
        double interval = 1;

        internal Cursor(ChartArea area) : base(area)
        {
            Position = double.NaN;
        }

        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }

        /// <summary>The step that cursor positions and selections are rounded to.</summary>
        public double Interval
        {
            get { return interval; }
            set { interval = value; }
        }

        internal double Position { get; private set; }

        internal double Round(double value)
        {
            return interval > 0 ? Math.Round(value / interval) * interval : value;
        }

        internal void Place(double value)
        {
            Position = Round(value);
            Changed();
        }
    }

    public class ElementPosition : ChartElement
    {
        internal ElementPosition(Legend legend) : base(legend)
        {
            Auto = true;
        }

        /// <summary>True: the legend is placed by its Docking.</summary>
        public bool Auto { get; set; }
    }

    public class Legend : ChartNamedElement
    {
        bool enabled = true;
        /// <summary>
        /// The legend docks at the bottom by default here, whereas the library's legend docks at
        /// the right unless Docking is set.
        /// </summary>
        Docking docking = Docking.Bottom;
        Color backColor = Color.Empty;

        public Legend()
        {
            Position = new ElementPosition(this);
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; Changed(); }
        }

        public Docking Docking
        {
            get { return docking; }
            set { docking = value; Changed(); }
        }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; Changed(); }
        }

        public ElementPosition Position { get; private set; }
    }

    public class Series : ChartNamedElement
    {
        Color color = Color.Empty;
        /// <summary>
        /// New series default to Line here, whereas the library's series default to Column.
        /// </summary>
        SeriesChartType chartType = SeriesChartType.Line;
        int borderWidth = 1;
        bool enabled = true;
        AxisType yAxisType = AxisType.Primary;
        string chartArea = "";
        string legend = "";

        public Series()
        {
            Points = new DataPointCollection(this);
        }

        public Series(string name) : this()
        {
            Name = name;
        }

        public Color Color
        {
            get { return color; }
            set { color = value; Changed(); }
        }

        public SeriesChartType ChartType
        {
            get { return chartType; }
            set { chartType = value; Changed(); }
        }

        /// <summary>Line width in pixels.</summary>
        public int BorderWidth
        {
            get { return borderWidth; }
            set { borderWidth = value; Changed(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; Changed(); }
        }

        public AxisType YAxisType
        {
            get { return yAxisType; }
            set { yAxisType = value; Changed(); }
        }

        /// <summary>Name of the chart area it is drawn in; empty: the first one.</summary>
        public string ChartArea
        {
            get { return chartArea; }
            set { chartArea = value ?? ""; Changed(); }
        }

        /// <summary>Name of the legend it is listed in; the first legend lists every shown series.</summary>
        public string Legend
        {
            get { return legend; }
            set { legend = value ?? ""; Changed(); }
        }

        public DataPointCollection Points { get; private set; }

        internal void ChangedPoints()
        {
            Changed();
        }
    }

    public class DataPoint : ChartElement
    {
        Color color = Color.Empty;
        string axisLabel = "";

        internal DataPoint(ChartElement parent, double[] yValues) : base(parent)
        {
            YValues = yValues;
        }

        public double[] YValues { get; set; }

        /// <summary>Text shown under the X axis at this point.</summary>
        public string AxisLabel
        {
            get { return axisLabel; }
            set { axisLabel = value ?? ""; Changed(); }
        }

        /// <summary>Colour of this point and of the line reaching it; empty: the series colour.</summary>
        public Color Color
        {
            get { return color; }
            set { color = value; Changed(); }
        }

        /// <summary>A point without a value (NaN), drawn as a gap.</summary>
        public bool IsEmpty
        {
            get
            {
                foreach (double y in YValues)
                {
                    if (double.IsNaN(y))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        readonly Series series;

        internal DataPointCollection(Series series)
        {
            this.series = series;
        }

        /// <summary>Adds a point with xValue as its axis label; the series is placed by point
        /// number (1, 2, ...).</summary>
        public int AddXY(string xValue, params object[] yValue)
        {
            double[] y = new double[yValue.Length];
            for (int i = 0; i < y.Length; i++)
            {
                y[i] = Convert.ToDouble(yValue[i], CultureInfo.InvariantCulture);
            }
            DataPoint point = new DataPoint(series, y);
            point.AxisLabel = xValue;
            Add(point);
            return Count - 1;
        }

        /// <summary>The point with the largest value named "Y" or "Y2"... from startIndex on,
        /// or null when none has a value.</summary>
        public DataPoint FindMaxByValue(string valueName, int startIndex)
        {
            return Find(valueName, startIndex, 1);
        }

        /// <summary>The point with the smallest value named "Y" or "Y2"... from startIndex on,
        /// or null when none has a value.</summary>
        public DataPoint FindMinByValue(string valueName, int startIndex)
        {
            return Find(valueName, startIndex, -1);
        }

        DataPoint Find(string valueName, int startIndex, int sign)
        {
            if (startIndex < 0 || startIndex > Count)
            {
                throw new ArgumentOutOfRangeException("startIndex");
            }
            DataPoint found = null;
            double best = 0;
            for (int i = startIndex; i < Count; i++)
            {
                double value = Value(this[i], valueName);
                if (double.IsNaN(value))
                {
                    continue;
                }
                if (found == null || sign * (value - best) > 0)
                {
                    found = this[i];
                    best = value;
                }
            }
            return found;
        }

        static double Value(DataPoint point, string valueName)
        {
            if (valueName == "Y")
            {
                return point.YValues[0];
            }
            int n;
            if (valueName.StartsWith("Y") && int.TryParse(valueName.Substring(1), out n) && n >= 1 && n <= point.YValues.Length)
            {
                return point.YValues[n - 1];
            }
            throw new ArgumentException("Unknown value name '" + valueName + "'.");
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            base.InsertItem(index, item);
            series.ChangedPoints();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            series.ChangedPoints();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            series.ChangedPoints();
        }
    }

    /// <summary>The chart control: draws the series of its first chart area.</summary>
    public class Chart : Control, ISupportInitialize
    {
        const int Inset = 6;
        const int LegendSample = 24;

        bool initializing;
        // Where the last drawing put the plot box of the first area, and the ranges it showed;
        // mouse positions are turned into axis values with them.
        Rectangle plotBox;
        double viewXLow, viewXHigh, viewYLow, viewYHigh;
        Point dragStart;
        bool dragging;
        Rectangle selection;

        public Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            ChartAreas = new ChartAreaCollection(this);
            Legends = new LegendCollection(this);
            Series = new SeriesCollection(this);
        }

        public ChartAreaCollection ChartAreas { get; private set; }
        public LegendCollection Legends { get; private set; }
        public SeriesCollection Series { get; private set; }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            Invalidate();
        }

        internal void ElementChanged()
        {
            if (!initializing)
            {
                Invalidate();
            }
        }

        /// <summary>Writes the chart as it is drawn on the screen to imageStream.</summary>
        public void SaveImage(Stream imageStream, ChartImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                // The format argument is ignored, so the stream always receives a BMP, unlike the
                // library, which writes the format that is asked for.
                bitmap.Save(imageStream, ImageFormat.Bmp);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, ClientRectangle);
        }

        void Draw(Graphics g, Rectangle bounds)
        {
            if (ChartAreas.Count == 0)
            {
                return;
            }
            ChartArea area = ChartAreas[0];
            area.RecalculateAxesScale();
            List<Series> shown = area.ShownSeries();
            Font font = Font;
            int fontHeight = font.Height;

            Rectangle box = Rectangle.Inflate(bounds, -Inset, -Inset);
            box = DrawLegend(g, box, shown);

            Axis x = area.AxisX, y = area.AxisY, y2 = area.AxisY2;
            bool showX = x.Enabled != AxisEnabled.False;
            bool showY = y.Enabled != AxisEnabled.False;
            bool showY2 = y2.Enabled == AxisEnabled.True;
            if (y2.Enabled == AxisEnabled.Auto)
            {
                foreach (Series series in shown)
                {
                    showY2 |= series.YAxisType == AxisType.Secondary;
                }
            }

            double xLow, xHigh, yLow, yHigh, y2Low, y2High;
            x.GetView(out xLow, out xHigh);
            y.GetView(out yLow, out yHigh);
            y2.GetView(out y2Low, out y2High);

            // Tick counts need the plot size, and the margins need the tick labels: estimate the
            // plot height from the box first.
            int estimateHeight = box.Height - 2 * fontHeight - 8;
            double[] yTicks = Ticks(y, yLow, yHigh, estimateHeight, 40);
            double[] y2Ticks = Ticks(y2, y2Low, y2High, estimateHeight, 40);
            int left = showY ? LabelWidth(g, font, y, yTicks) + 4 + (y.Title != "" ? fontHeight + 4 : 0) : 0;
            int right = showY2 ? LabelWidth(g, font, y2, y2Ticks) + 4 + (y2.Title != "" ? fontHeight + 4 : 0) : fontHeight;
            int bottom = showX ? fontHeight + 4 + (x.Title != "" ? fontHeight + 4 : 0) : 0;
            int top = fontHeight / 2;
            Rectangle plot = new Rectangle(box.Left + left, box.Top + top, box.Width - left - right, box.Height - top - bottom);
            if (plot.Width < 10 || plot.Height < 10)
            {
                return;
            }
            plotBox = plot;
            viewXLow = xLow;
            viewXHigh = xHigh;
            viewYLow = yLow;
            viewYHigh = yHigh;

            double[] xTicks = Ticks(x, xLow, xHigh, plot.Width, 100);
            for (int i = 0; i < xTicks.Length; i++)
            {
                xTicks[i] = Math.Round(xTicks[i]);
            }

            using (StringFormat center = new StringFormat())
            {
                center.Alignment = StringAlignment.Center;
                center.LineAlignment = StringAlignment.Center;

                if (showY)
                {
                    DrawYAxis(g, font, y, yTicks, yLow, yHigh, plot, plot.Left, -1, center);
                }
                if (showY2)
                {
                    DrawYAxis(g, font, y2, y2Ticks, y2Low, y2High, plot, plot.Right, 1, center);
                }
                if (showX)
                {
                    using (Pen grid = new Pen(x.MajorGrid.LineColor))
                    using (Brush label = new SolidBrush(x.LabelStyle.ForeColor))
                    using (Brush title = new SolidBrush(ForeColor))
                    {
                        foreach (double tick in xTicks)
                        {
                            float px = ToPixelX(tick, xLow, xHigh, plot);
                            g.DrawLine(grid, px, plot.Top, px, plot.Bottom);
                            g.DrawString(PointLabel(shown, (int)tick - 1) ?? x.FormatLabel(tick), font, label,
                                         new RectangleF(px - 100, plot.Bottom + 2, 200, fontHeight + 2), center);
                        }
                        if (x.Title != "")
                        {
                            g.DrawString(x.Title, font, title,
                                         new RectangleF(plot.Left, plot.Bottom + fontHeight + 6, plot.Width, fontHeight + 2), center);
                        }
                    }
                }
            }
            g.DrawRectangle(Pens.Black, plot);

            Region clip = g.Clip;
            g.SetClip(plot);
            foreach (Series series in shown)
            {
                if (series.YAxisType == AxisType.Secondary)
                {
                    DrawSeries(g, series, plot, xLow, xHigh, y2Low, y2High);
                }
                else
                {
                    DrawSeries(g, series, plot, xLow, xHigh, yLow, yHigh);
                }
            }
            DrawCursors(g, area, plot, xLow, xHigh, yLow, yHigh);
            g.Clip = clip;
        }

        // Lists the shown series in the first legend, when it is enabled, along the bottom of box,
        // and returns what is left of box.
        Rectangle DrawLegend(Graphics g, Rectangle box, List<Series> items)
        {
            if (Legends.Count == 0 || !Legends[0].Enabled || items.Count == 0)
            {
                return box;
            }
            Legend legend = Legends[0];

            Font font = Font;
            int lineHeight = font.Height + 4;
            int[] widths = new int[items.Count];
            for (int i = 0; i < items.Count; i++)
            {
                widths[i] = LegendSample + 4 + (int)Math.Ceiling(g.MeasureString(items[i].Name, font).Width) + 8;
            }

            // Rows of items, as many a row as fit.
            List<List<int>> rows = new List<List<int>>();
            List<int> row = null;
            int rowWidth = 0;
            for (int i = 0; i < items.Count; i++)
            {
                if (row == null || rowWidth + widths[i] > box.Width)
                {
                    row = new List<int>();
                    rows.Add(row);
                    rowWidth = 0;
                }
                row.Add(i);
                rowWidth += widths[i];
            }

            int legendWidth = 0;
            foreach (List<int> r in rows)
            {
                int w = 0;
                foreach (int i in r)
                {
                    w += widths[i];
                }
                legendWidth = Math.Max(legendWidth, w);
            }
            legendWidth = Math.Min(legendWidth, box.Width);
            int legendHeight = Math.Min(rows.Count * lineHeight, box.Height);

            Rectangle area = new Rectangle(box.Left + (box.Width - legendWidth) / 2, box.Bottom - legendHeight, legendWidth, legendHeight);
            box = new Rectangle(box.Left, box.Top, box.Width, box.Height - legendHeight - 4);

            if (!legend.BackColor.IsEmpty)
            {
                using (Brush back = new SolidBrush(legend.BackColor))
                {
                    g.FillRectangle(back, area);
                }
            }
            using (Brush text = new SolidBrush(ForeColor))
            {
                int top = area.Top;
                foreach (List<int> r in rows)
                {
                    int left = area.Left;
                    foreach (int i in r)
                    {
                        int middle = top + lineHeight / 2;
                        using (Pen pen = new Pen(SeriesColor(items[i]), Math.Max(1, items[i].BorderWidth)))
                        {
                            g.DrawLine(pen, left + 2, middle, left + LegendSample, middle);
                        }
                        g.DrawString(items[i].Name, font, text, left + LegendSample + 4, top + 2);
                        left += widths[i];
                    }
                    top += lineHeight;
                }
            }
            return box;
        }

        void DrawYAxis(Graphics g, Font font, Axis axis, double[] ticks, double low, double high,
                       Rectangle plot, int edge, int side, StringFormat center)
        {
            int labelWidth = LabelWidth(g, font, axis, ticks);
            using (Pen grid = new Pen(axis.MajorGrid.LineColor))
            using (Brush label = new SolidBrush(axis.LabelStyle.ForeColor))
            using (Brush title = new SolidBrush(ForeColor))
            {
                foreach (double tick in ticks)
                {
                    float py = ToPixelY(tick, low, high, plot);
                    g.DrawLine(grid, plot.Left, py, plot.Right, py);
                    float labelLeft = side < 0 ? edge - 4 - labelWidth : edge + 4;
                    g.DrawString(axis.FormatLabel(tick), font, label,
                                 new RectangleF(labelLeft, py - font.Height / 2f - 1, labelWidth, font.Height + 2), center);
                }
                if (axis.Title != "")
                {
                    float titleX = side < 0 ? edge - 8 - labelWidth - font.Height / 2f : edge + 8 + labelWidth + font.Height / 2f;
                    GraphicsState state = g.Save();
                    g.TranslateTransform(titleX, plot.Top + plot.Height / 2f);
                    g.RotateTransform(side < 0 ? -90 : 90);
                    g.DrawString(axis.Title, font, title, new RectangleF(-plot.Height / 2f, -font.Height / 2f - 1, plot.Height, font.Height + 2), center);
                    g.Restore(state);
                }
            }
        }

        void DrawSeries(Graphics g, Series series, Rectangle plot, double xLow, double xHigh, double yLow, double yHigh)
        {
            Color color = SeriesColor(series);
            List<PointF> run = new List<PointF>();
            PointF previous = PointF.Empty;
            bool hasPrevious = false;
            for (int i = 0; i < series.Points.Count; i++)
            {
                DataPoint point = series.Points[i];
                double xValue = i + 1;
                if (point.IsEmpty || xValue < xLow - (xHigh - xLow) || xValue > xHigh + (xHigh - xLow))
                {
                    DrawRun(g, series, run, color);
                    run.Clear();
                    hasPrevious = false;
                    continue;
                }
                PointF current = new PointF(ToPixelX(xValue, xLow, xHigh, plot), ToPixelY(point.YValues[0], yLow, yHigh, plot));
                Color pointColor = point.Color.IsEmpty ? color : point.Color;
                switch (series.ChartType)
                {
                    case SeriesChartType.Spline:
                        run.Add(current);
                        break;
                    default:
                        if (hasPrevious)
                        {
                            using (Pen pen = new Pen(pointColor, series.BorderWidth))
                            {
                                if (series.ChartType == SeriesChartType.StepLine)
                                {
                                    g.DrawLines(pen, new[] { previous, new PointF(current.X, previous.Y), current });
                                }
                                else
                                {
                                    g.DrawLine(pen, previous, current);
                                }
                            }
                        }
                        break;
                }
                previous = current;
                hasPrevious = true;
            }
            DrawRun(g, series, run, color);
        }

        // A run of spline points without a gap, drawn as one smooth curve.
        static void DrawRun(Graphics g, Series series, List<PointF> run, Color color)
        {
            if (run.Count < 2)
            {
                return;
            }
            using (Pen pen = new Pen(color, series.BorderWidth))
            {
                g.DrawCurve(pen, run.ToArray(), 0.5f);
            }
        }

        void DrawCursors(Graphics g, ChartArea area, Rectangle plot, double xLow, double xHigh, double yLow, double yHigh)
        {
            if (area.CursorX.IsUserEnabled && area.CursorX.Position >= xLow && area.CursorX.Position <= xHigh)
            {
                float px = ToPixelX(area.CursorX.Position, xLow, xHigh, plot);
                g.DrawLine(Pens.Red, px, plot.Top, px, plot.Bottom);
            }
            if (area.CursorY.IsUserEnabled && area.CursorY.Position >= yLow && area.CursorY.Position <= yHigh)
            {
                float py = ToPixelY(area.CursorY.Position, yLow, yHigh, plot);
                g.DrawLine(Pens.Red, plot.Left, py, plot.Right, py);
            }
            if (!selection.IsEmpty)
            {
                using (Brush brush = new SolidBrush(Color.FromArgb(60, Color.Gray)))
                {
                    g.FillRectangle(brush, selection);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && ChartAreas.Count > 0 && plotBox.Contains(e.Location))
            {
                dragStart = e.Location;
                dragging = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!dragging)
            {
                return;
            }
            ChartArea area = ChartAreas[0];
            Point end = Clamp(e.Location);
            Rectangle range = Rectangle.FromLTRB(Math.Min(dragStart.X, end.X), Math.Min(dragStart.Y, end.Y),
                                                 Math.Max(dragStart.X, end.X), Math.Max(dragStart.Y, end.Y));
            // A direction without selection spans the whole plot box.
            if (!area.CursorX.IsUserSelectionEnabled)
            {
                range = new Rectangle(plotBox.Left, range.Top, plotBox.Width, range.Height);
            }
            if (!area.CursorY.IsUserSelectionEnabled)
            {
                range = new Rectangle(range.Left, plotBox.Top, range.Width, plotBox.Height);
            }
            selection = range;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!dragging)
            {
                return;
            }
            dragging = false;
            selection = Rectangle.Empty;
            ChartArea area = ChartAreas[0];
            Point end = Clamp(e.Location);
            if (Math.Abs(end.X - dragStart.X) > 3 && area.CursorX.IsUserSelectionEnabled && area.AxisX.ScaleView.Zoomable)
            {
                double a = area.CursorX.Round(ToValueX(dragStart.X)), b = area.CursorX.Round(ToValueX(end.X));
                area.AxisX.ScaleView.Zoom(Math.Min(a, b), Math.Max(a, b));
            }
            if (Math.Abs(end.Y - dragStart.Y) > 3 && area.CursorY.IsUserSelectionEnabled && area.AxisY.ScaleView.Zoomable)
            {
                double a = area.CursorY.Round(ToValueY(dragStart.Y)), b = area.CursorY.Round(ToValueY(end.Y));
                area.AxisY.ScaleView.Zoom(Math.Min(a, b), Math.Max(a, b));
            }
            if (area.CursorX.IsUserEnabled)
            {
                area.CursorX.Place(ToValueX(end.X));
            }
            if (area.CursorY.IsUserEnabled)
            {
                area.CursorY.Place(ToValueY(end.Y));
            }
            Invalidate();
        }

        Point Clamp(Point p)
        {
            return new Point(Math.Max(plotBox.Left, Math.Min(plotBox.Right, p.X)),
                             Math.Max(plotBox.Top, Math.Min(plotBox.Bottom, p.Y)));
        }

        double ToValueX(int px)
        {
            return viewXLow + (px - plotBox.Left) * (viewXHigh - viewXLow) / plotBox.Width;
        }

        double ToValueY(int py)
        {
            return viewYLow + (plotBox.Bottom - py) * (viewYHigh - viewYLow) / plotBox.Height;
        }

        static float ToPixelX(double value, double low, double high, Rectangle plot)
        {
            return Limit(plot.Left + (value - low) / (high - low) * plot.Width);
        }

        static float ToPixelY(double value, double low, double high, Rectangle plot)
        {
            return Limit(plot.Bottom - (value - low) / (high - low) * plot.Height);
        }

        // Keeps far-off points at coordinates the drawing library still handles.
        static float Limit(double pixel)
        {
            return (float)Math.Max(-100000, Math.Min(100000, pixel));
        }

        // Tick values from low to high: five intervals (FixedCount), or one per spacing pixels.
        static double[] Ticks(Axis axis, double low, double high, int length, int spacing)
        {
            int count = axis.IntervalAutoMode == IntervalAutoMode.FixedCount ? 5 : Math.Max(1, length / spacing);
            double[] ticks = new double[count + 1];
            for (int i = 0; i <= count; i++)
            {
                ticks[i] = low + i * (high - low) / count;
            }
            return ticks;
        }

        static int LabelWidth(Graphics g, Font font, Axis axis, double[] ticks)
        {
            float width = 0;
            foreach (double tick in ticks)
            {
                width = Math.Max(width, g.MeasureString(axis.FormatLabel(tick), font).Width);
            }
            return (int)Math.Ceiling(width);
        }

        // The axis label of point index in the first series that has one there.
        static string PointLabel(List<Series> shown, int index)
        {
            foreach (Series series in shown)
            {
                if (index >= 0 && index < series.Points.Count && series.Points[index].AxisLabel != "")
                {
                    return series.Points[index].AxisLabel;
                }
            }
            return null;
        }

        Color SeriesColor(Series series)
        {
            return series.Color.IsEmpty ? ForeColor : series.Color;
        }
    }
}
