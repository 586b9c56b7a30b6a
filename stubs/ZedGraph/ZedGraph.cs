// Замена библиотеки ZedGraph: те же имена (API 5.x), а графики рисуются обычным GDI+.
// Здесь только то, что вызывает код Keeper 2.0: кривые, столбцы, оси Linear/Date/Text, сетка, легенда.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace ZedGraph
{
    public enum AxisType { Linear, Date, Text }
    public enum SymbolType { None, Square, Circle, Diamond }
    public enum FillType { None, Solid, Brush }
    public enum BarType { Cluster, Overlay }

    // Дата в формате OLE Automation (как DateTime.ToOADate()).
    public struct XDate
    {
        private readonly double _value;
        public XDate(DateTime dt) { _value = dt.ToOADate(); }
        public static implicit operator double(XDate d) => d._value;
    }

    public class PointPair
    {
        // Отсутствующее значение (как в ZedGraph): такие точки не рисуются.
        public const double Missing = double.MaxValue;
        public double X { get; set; }
        public double Y { get; set; }
        public PointPair(double x, double y) { X = x; Y = y; }
        internal bool IsValid => Ok(X) && Ok(Y);
        internal static bool Ok(double v) => v != Missing && !double.IsNaN(v) && !double.IsInfinity(v);
    }

    public class PointPairList : List<PointPair>
    {
        public void Add(double x, double y) { Add(new PointPair(x, y)); }

        // Массивы разной длины: недостающие значения дополняются Missing (как в ZedGraph).
        public void Add(double[] x, double[] y)
        {
            int n = Math.Max(x?.Length ?? 0, y?.Length ?? 0);
            for (int i = 0; i < n; i++)
                Add(x == null ? i + 1 : i < x.Length ? x[i] : PointPair.Missing,
                    y == null ? i + 1 : i < y.Length ? y[i] : PointPair.Missing);
        }
    }

    public class Label { public string Text { get; set; } = ""; }
    public class AxisLabel : Label { }
    public class Line { public float Width { get; set; } = 1f; }
    public class Symbol { public SymbolType Type { get; set; } public float Size { get; set; } = 7f; }
    public class Fill { public FillType Type { get; set; } = FillType.Brush; }
    public class Border { public bool IsVisible { get; set; } = true; }
    public class Bar { public Fill Fill { get; } = new Fill(); public Border Border { get; } = new Border(); }

    public abstract class CurveItem
    {
        public Label Label { get; } = new Label();
        public Color Color { get; set; }
        public PointPairList Points { get; set; }
        protected CurveItem(string label, PointPairList points, Color color)
        {
            Label.Text = label ?? ""; Points = points ?? new PointPairList(); Color = color;
        }
    }

    public class LineItem : CurveItem
    {
        public Line Line { get; } = new Line();
        public Symbol Symbol { get; } = new Symbol();
        public LineItem(string label, PointPairList points, Color color, SymbolType symbol)
            : base(label, points, color) { Symbol.Type = symbol; }
    }

    public class BarItem : CurveItem
    {
        public Bar Bar { get; } = new Bar();
        public BarItem(string label, PointPairList points, Color color) : base(label, points, color) { }
    }

    public class CurveList : List<CurveItem> { }

    public class BarSettings
    {
        public float MinClusterGap { get; set; } = 1.0f;   // промежуток между группами, в ширинах столбца
        public float MinBarGap { get; set; } = 0.2f;       // промежуток между столбцами в группе
        public BarType Type { get; set; } = BarType.Cluster;
    }

    public class MajorGrid
    {
        public bool IsVisible { get; set; }
        public float DashOn { get; set; } = 1f;
        public float DashOff { get; set; } = 5f;
        public Color Color { get; set; } = Color.Black;
        public float PenWidth { get; set; } = 1f;
    }

    // Шкала. Присвоение Min/Max/MajorStep/Format выключает автоподбор этого значения,
    // и так остаётся на панели (как в ZedGraph). AxisChange() пересчитывает только авто-значения.
    public class Scale
    {
        private double _min = 0, _max = 1, _step = 0.1;
        private string _format;
        public double Min { get => _min; set { _min = value; MinAuto = false; } }
        public double Max { get => _max; set { _max = value; MaxAuto = false; } }
        // Для оси дат шаг задаётся в днях.
        public double MajorStep { get => _step; set { _step = value; MajorStepAuto = false; } }
        public string Format { get => _format; set { _format = value; FormatAuto = value == null; } }
        public bool MinAuto { get; set; } = true;
        public bool MaxAuto { get; set; } = true;
        public bool MajorStepAuto { get; set; } = true;
        public bool FormatAuto { get; set; } = true;
        public string[] TextLabels { get; set; }

        internal void SetAuto(double min, double max, double step)
        {
            if (MajorStepAuto) _step = step;
            if (MinAuto) _min = min;
            if (MaxAuto) _max = max;
        }
    }

    public abstract class Axis
    {
        public AxisLabel Title { get; } = new AxisLabel();
        // Смена типа оставляет ту же шкалу: Min, Max, MajorStep и Format сохраняются.
        public AxisType Type { get; set; } = AxisType.Linear;
        public Scale Scale { get; } = new Scale();
        public MajorGrid MajorGrid { get; } = new MajorGrid();

        private static readonly double[] DateSteps =   // в днях: секунды, минуты, часы, сутки, неделя
        {
            1 / 86400.0, 2 / 86400.0, 5 / 86400.0, 10 / 86400.0, 15 / 86400.0, 30 / 86400.0,
            1 / 1440.0, 2 / 1440.0, 5 / 1440.0, 10 / 1440.0, 15 / 1440.0, 30 / 1440.0,
            1 / 24.0, 2 / 24.0, 3 / 24.0, 6 / 24.0, 12 / 24.0, 1, 2, 7
        };
        private static readonly int[] MonthSteps = { 1, 2, 3, 6, 12, 24, 60, 120 };
        private const double DaysPerMonth = 30.4375;

        // «Круглый» шаг для диапазона range: 1, 2, 5 × 10^n (для дат — из таблиц выше).
        internal double AutoStep(double range, int textCount)
        {
            if (!(range > 0)) range = 1;
            if (Type == AxisType.Text) return Math.Max(1, Math.Ceiling(textCount / 50.0));
            double raw = range / 7;
            if (Type == AxisType.Date)
            {
                foreach (double s in DateSteps) if (s >= raw) return s;
                foreach (int m in MonthSteps) if (m * DaysPerMonth >= raw) return m * DaysPerMonth;
                return Math.Ceiling(raw / 365.25) * 365.25;
            }
            double mag = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double norm = raw / mag;
            return (norm > 5 ? 10 : norm > 2 ? 5 : norm > 1 ? 2 : 1) * mag;
        }

        // Позиции основных делений между Min и Max (не более 1000, как в ZedGraph).
        internal List<double> Ticks()
        {
            var res = new List<double>();
            double lo = Math.Min(Scale.Min, Scale.Max), hi = Math.Max(Scale.Min, Scale.Max);
            if (!PointPair.Ok(lo) || !PointPair.Ok(hi)) return res;
            double step = Scale.MajorStep;
            if (!(step > 0) || double.IsInfinity(step)) step = AutoStep(hi - lo, 0);
            if (Type == AxisType.Date && step >= 28 && lo > -657000 && hi < 2958000)
            {
                int months = Math.Max(1, (int)Math.Round(step / DaysPerMonth));
                var d = DateTime.FromOADate(lo);
                int idx = d.Year * 12 + d.Month - 1;
                idx = (idx + months - 1) / months * months;
                if (new DateTime(idx / 12, idx % 12 + 1, 1).ToOADate() < lo) idx += months;
                for (; res.Count < 1000 && idx / 12 <= 9999; idx += months)
                {
                    double v = new DateTime(idx / 12, idx % 12 + 1, 1).ToOADate();
                    if (v > hi) break;
                    res.Add(v);
                }
                return res;
            }
            double first = Math.Ceiling(lo / step - 1e-9) * step;
            for (int i = 0; i < 1000; i++)
            {
                double v = first + i * step;
                if (v > hi + step * 1e-9) break;
                res.Add(Math.Abs(v) < step * 1e-9 ? 0 : v);
            }
            return res;
        }

        // Подпись деления.
        internal string TickLabel(double v, List<double> ticks)
        {
            double step = ticks.Count > 1 ? ticks[1] - ticks[0] : Math.Abs(Scale.Max - Scale.Min);
            switch (Type)
            {
                case AxisType.Text:
                    int i = (int)Math.Round(v);
                    if (Math.Abs(v - i) > 1e-6) return "";
                    if (Scale.TextLabels == null) return i.ToString();
                    return i >= 1 && i <= Scale.TextLabels.Length ? Scale.TextLabels[i - 1] : "";
                case AxisType.Date:
                    if (v < -657000 || v > 2958000) return "";
                    var dt = DateTime.FromOADate(v);
                    dt = new DateTime((dt.Ticks + 5000000) / 10000000 * 10000000);   // до целой секунды
                    if (!Scale.FormatAuto) return dt.ToString(Scale.Format);
                    bool manyDays = Math.Floor(Scale.Max) != Math.Floor(Scale.Min);   // разные сутки
                    string fmt = step >= 360 ? "yyyy" : step >= 28 ? "MM.yyyy" : step >= 1 - 1e-9 ? "dd.MM.yy"
                        : step < 1 / 1440.0 - 1e-12 ? (manyDays ? "dd.MM HH:mm:ss" : "HH:mm:ss")
                        : manyDays ? "dd.MM HH:mm" : "HH:mm";
                    return dt.ToString(fmt);
                default:
                    if (!Scale.FormatAuto) return v.ToString(Scale.Format);
                    int dec = 0;
                    double s = Math.Abs(step);
                    while (dec < 10 && s > 0 && Math.Abs(s - Math.Round(s)) > 1e-6 * s) { s *= 10; dec++; }
                    return v.ToString("F" + dec);
            }
        }
    }

    public class XAxis : Axis { }
    public class YAxis : Axis { }

    public class GraphPane
    {
        public Label Title { get; } = new Label();
        public XAxis XAxis { get; } = new XAxis();
        public YAxis YAxis { get; } = new YAxis();
        public CurveList CurveList { get; } = new CurveList();
        public BarSettings BarSettings { get; } = new BarSettings();
        // Прямоугольник панели, в котором рисует Draw().
        public RectangleF Rect { get; set; } = new RectangleF(0, 0, 640, 480);

        public LineItem AddCurve(string label, PointPairList points, Color color, SymbolType symbolType)
        {
            var c = new LineItem(label, points, color, symbolType);
            CurveList.Add(c);
            return c;
        }

        public BarItem AddBar(string label, double[] x, double[] y, Color color)
        {
            var pts = new PointPairList();
            pts.Add(x, y);
            var b = new BarItem(label, pts, color);
            CurveList.Add(b);
            return b;
        }

        // X точки: на текстовой оси — порядковый номер 1..n, иначе значение X.
        private double XOf(int i, PointPair p) => XAxis.Type == AxisType.Text ? i + 1 : p.X;

        // Ширина группы столбцов в единицах оси X: наименьший шаг между X столбцов (по умолчанию 1).
        private double ClusterScaleWidth()
        {
            if (XAxis.Type == AxisType.Text) return 1;
            var xs = CurveList.OfType<BarItem>().SelectMany(b => b.Points).Where(p => p.IsValid)
                .Select(p => p.X).Distinct().OrderBy(v => v).ToList();
            double w = double.MaxValue;
            for (int i = 1; i < xs.Count; i++) w = Math.Min(w, xs[i] - xs[i - 1]);
            return w == double.MaxValue ? 1 : w;
        }

        // Пересчёт шкал по данным (без окна и без Graphics).
        public void AxisChange()
        {
            double xMin = double.MaxValue, xMax = double.MinValue, yMin = double.MaxValue, yMax = double.MinValue;
            int count = 0;
            bool bars = false;
            foreach (var c in CurveList)
            {
                bars |= c is BarItem;
                for (int i = 0; i < c.Points.Count; i++)
                {
                    var p = c.Points[i];
                    if (!p.IsValid) continue;
                    double x = XOf(i, p);
                    xMin = Math.Min(xMin, x); xMax = Math.Max(xMax, x);
                    yMin = Math.Min(yMin, p.Y); yMax = Math.Max(yMax, p.Y);
                    count = Math.Max(count, i + 1);
                }
            }
            bool hasData = xMin <= xMax;
            if (!hasData) { xMin = 0; xMax = 1; yMin = 0; yMax = 1; }
            if (bars) { yMin = Math.Min(yMin, 0); yMax = Math.Max(yMax, 0); }
            if (XAxis.Type == AxisType.Text) { xMin = 0.5; xMax = Math.Max(count, 1) + 0.5; }
            else if (bars && hasData) { double w = ClusterScaleWidth() / 2; xMin -= w; xMax += w; }

            PickScale(XAxis, xMin, xMax, 0, count);
            PickScale(YAxis, yMin, yMax, hasData ? 0.1 : 0, count);
        }

        private static void PickScale(Axis a, double min, double max, double grace, int textCount)
        {
            var s = a.Scale;
            if (!s.MinAuto) min = s.Min;
            if (!s.MaxAuto) max = s.Max;
            if (max - min < 1e-30)   // одна точка: расширяем диапазон
            {
                double d = a.Type == AxisType.Date ? 1 : 0.2 * (max == 0 ? 1 : Math.Abs(max));
                if (s.MaxAuto) max += d; else if (s.MinAuto) min -= d;
            }
            double range = max - min;
            if (s.MinAuto && grace > 0 && min != 0) min = min > 0 && min - grace * range < 0 ? 0 : min - grace * range;
            if (s.MaxAuto && grace > 0 && max != 0) max = max < 0 && max + grace * range > 0 ? 0 : max + grace * range;
            if (a.Type == AxisType.Linear)   // ноль включается, если он «близко» (ZeroLever = 0.25)
            {
                if (s.MinAuto && min > 0 && min / (max - min) < 0.25) min = 0;
                if (s.MaxAuto && max < 0 && Math.Abs(max / (max - min)) < 0.25) max = 0;
            }
            double step = s.MajorStepAuto ? a.AutoStep(Math.Abs(max - min), textCount) : s.MajorStep;
            if (a.Type != AxisType.Text && step > 0 && (max - min) / step < 1e6)
            {
                double unit = a.Type == AxisType.Date && step >= 28 ? 1 : step;   // даты по месяцам — до суток
                if (s.MinAuto) min = Math.Floor(min / unit + 1e-9) * unit;
                if (s.MaxAuto) max = Math.Ceiling(max / unit - 1e-9) * unit;
            }
            s.SetAuto(min, max, step);
        }

        // ---------------- рисование ----------------

        private RectangleF _chart;

        private float XPix(double v) => Pix(_chart.Left, _chart.Width, XAxis.Scale, v);
        private float YPix(double v) => Pix(_chart.Bottom, -_chart.Height, YAxis.Scale, v);
        private static float Pix(float origin, float size, Scale s, double v)
        {
            double span = s.Max - s.Min;
            if (span == 0 || !PointPair.Ok(span)) span = 1;
            double p = origin + (v - s.Min) / span * size;
            return (float)Math.Max(-1e5, Math.Min(1e5, p));
        }

        public void Draw(Graphics g)
        {
            RectangleF r = Rect;
            g.FillRectangle(Brushes.White, r);
            if (r.Width < 30 || r.Height < 30) return;
            const float pad = 8, tick = 5;
            string family = FontFamily.GenericSansSerif.Name;
            // Fonts have fixed point sizes here, whereas ZedGraph by default scales pane fonts
            // with the size of the pane.
            using (var titleFont = new Font(family, 12f, FontStyle.Bold))
            using (var axisFont = new Font(family, 10f, FontStyle.Bold))
            using (var font = new Font(family, 8.5f))
            {
                float top = r.Top + pad;
                if (!string.IsNullOrEmpty(Title.Text))
                {
                    SizeF ts = g.MeasureString(Title.Text, titleFont, (int)r.Width);
                    g.DrawString(Title.Text, titleFont, Brushes.Black,
                        new RectangleF(r.Left, top, r.Width, ts.Height), CenterFormat);
                    top += ts.Height + 4;
                }
                float legendTop = top;
                top += LayoutLegend(g, font, r, legendTop, false);

                var xt = XAxis.Ticks();
                var yt = YAxis.Ticks();
                var xl = xt.Select(v => XAxis.TickLabel(v, xt)).ToList();
                var yl = yt.Select(v => YAxis.TickLabel(v, yt)).ToList();
                float lineH = font.GetHeight(g);
                float yLabW = yl.Select(s => g.MeasureString(s, font).Width).DefaultIfEmpty(0).Max();
                float xLabW = xl.Select(s => g.MeasureString(s, font).Width).DefaultIfEmpty(0).Max();
                float axisH = axisFont.GetHeight(g);
                bool xTitle = !string.IsNullOrEmpty(XAxis.Title.Text), yTitle = !string.IsNullOrEmpty(YAxis.Title.Text);

                float left = r.Left + pad + (yTitle ? axisH + 4 : 0) + yLabW + tick + 2;
                float right = r.Right - pad - xLabW / 2;
                float bottom = r.Bottom - pad - (xTitle ? axisH + 4 : 0) - lineH - tick - 2;
                _chart = new RectangleF(left, top + lineH / 2, right - left, bottom - top - lineH / 2);
                if (_chart.Width < 10 || _chart.Height < 10) return;

                // сетка
                g.SmoothingMode = SmoothingMode.None;
                DrawGrid(g, XAxis.MajorGrid, xt.Select(v => XPix(v)), true);
                DrawGrid(g, YAxis.MajorGrid, yt.Select(v => YPix(v)), false);

                // кривые и столбцы; первая кривая списка рисуется последней (поверх), как в ZedGraph
                GraphicsState state = g.Save();
                g.SetClip(_chart);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                var barList = CurveList.OfType<BarItem>().ToList();
                for (int i = CurveList.Count - 1; i >= 0; i--)
                {
                    if (CurveList[i] is BarItem b) DrawBars(g, b, barList.IndexOf(b), barList.Count);
                    else DrawLine(g, (LineItem)CurveList[i]);
                }
                g.Restore(state);
                g.SmoothingMode = SmoothingMode.None;
                g.DrawRectangle(Pens.Black, _chart.X, _chart.Y, _chart.Width, _chart.Height);

                // деления и подписи осей; если подписи не помещаются, подписывается каждое k-е деление
                int xk = Stride(xt.Select(v => XPix(v)).ToList(), xl.Select(s => g.MeasureString(s, font).Width + 6).DefaultIfEmpty(0).Max());
                // Only outward major tick marks on the bottom and left edges are drawn here;
                // ZedGraph by default also draws minor ticks, inside ticks and ticks on the
                // opposite edges.
                for (int i = 0; i < xt.Count; i++)
                {
                    float x = XPix(xt[i]);
                    g.DrawLine(Pens.Black, x, _chart.Bottom, x, _chart.Bottom + tick);
                    float w = g.MeasureString(xl[i], font).Width;
                    if (i % xk == 0) g.DrawString(xl[i], font, Brushes.Black, x - w / 2, _chart.Bottom + tick + 1);
                }
                int yk = Stride(yt.Select(v => YPix(v)).ToList(), lineH + 2);
                for (int i = 0; i < yt.Count; i++)
                {
                    float y = YPix(yt[i]);
                    g.DrawLine(Pens.Black, _chart.Left - tick, y, _chart.Left, y);
                    float w = g.MeasureString(yl[i], font).Width;
                    if (i % yk == 0) g.DrawString(yl[i], font, Brushes.Black, _chart.Left - tick - 1 - w, y - lineH / 2);
                }
                // названия осей
                if (xTitle)
                    g.DrawString(XAxis.Title.Text, axisFont, Brushes.Black,
                        new RectangleF(_chart.Left, r.Bottom - pad - axisH, _chart.Width, axisH), CenterFormat);
                if (yTitle)
                {
                    GraphicsState st = g.Save();
                    g.TranslateTransform(r.Left + pad, _chart.Top + _chart.Height / 2);
                    g.RotateTransform(-90);
                    g.DrawString(YAxis.Title.Text, axisFont, Brushes.Black,
                        new RectangleF(-_chart.Height / 2, 0, _chart.Height, axisH), CenterFormat);
                    g.Restore(st);
                }
                g.SmoothingMode = SmoothingMode.AntiAlias;
                LayoutLegend(g, font, r, legendTop, true);
            }
        }

        private static readonly StringFormat CenterFormat = new StringFormat { Alignment = StringAlignment.Center };

        // Через сколько делений ставить подпись, чтобы подписи размером need не налезали друг на друга.
        private static int Stride(List<float> pix, float need)
        {
            float spacing = float.MaxValue;
            for (int i = 1; i < pix.Count; i++) spacing = Math.Min(spacing, Math.Abs(pix[i] - pix[i - 1]));
            return pix.Count < 2 ? 1 : Math.Max(1, (int)Math.Ceiling(need / Math.Max(spacing, 0.01f)));
        }

        private void DrawGrid(Graphics g, MajorGrid grid, IEnumerable<float> positions, bool vertical)
        {
            if (!grid.IsVisible) return;
            using (var pen = new Pen(grid.Color, Math.Max(grid.PenWidth, 0.1f)))
            {
                if (grid.DashOn > 1e-10 && grid.DashOff > 1e-10)
                    pen.DashPattern = new[] { grid.DashOn, grid.DashOff };
                foreach (float p in positions)
                {
                    if (vertical) g.DrawLine(pen, p, _chart.Top, p, _chart.Bottom);
                    else g.DrawLine(pen, _chart.Left, p, _chart.Right, p);
                }
            }
        }

        private void DrawLine(Graphics g, LineItem c)
        {
            var seg = new List<PointF>();
            using (var pen = new Pen(c.Color, Math.Max(c.Line.Width, 0.1f)) { LineJoin = LineJoin.Round })
            using (var sym = new Pen(c.Color, 1f))
            {
                void Flush()
                {
                    if (seg.Count > 1) g.DrawLines(pen, seg.ToArray());
                    seg.Clear();
                }
                for (int i = 0; i < c.Points.Count; i++)
                {
                    var p = c.Points[i];
                    if (!p.IsValid) { Flush(); continue; }   // пропуск разрывает линию
                    seg.Add(new PointF(XPix(XOf(i, p)), YPix(p.Y)));
                }
                Flush();
                for (int i = 0; i < c.Points.Count; i++)
                    if (c.Points[i].IsValid)
                        DrawSymbol(g, sym, c.Symbol, XPix(XOf(i, c.Points[i])), YPix(c.Points[i].Y));
            }
        }

        private static void DrawSymbol(Graphics g, Pen pen, Symbol s, float x, float y)
        {
            float h = s.Size / 2;
            switch (s.Type)
            {
                case SymbolType.Square: g.DrawRectangle(pen, x - h, y - h, s.Size, s.Size); break;
                case SymbolType.Circle: g.DrawEllipse(pen, x - h, y - h, s.Size, s.Size); break;
                case SymbolType.Diamond:
                    g.DrawPolygon(pen, new[] { new PointF(x, y - h), new PointF(x + h, y), new PointF(x, y + h), new PointF(x - h, y) });
                    break;
            }
        }

        // Столбцы: группа шириной в ClusterScaleWidth; Overlay — все серии в одном месте,
        // Cluster — рядом, с промежутками MinBarGap внутри группы и MinClusterGap между группами.
        private void DrawBars(Graphics g, BarItem b, int index, int barCount)
        {
            bool overlay = BarSettings.Type == BarType.Overlay;
            int n = overlay ? 1 : barCount;
            float gap = Math.Max(0, BarSettings.MinBarGap), cgap = Math.Max(0, BarSettings.MinClusterGap);
            double span = XAxis.Scale.Max - XAxis.Scale.Min;
            float cluster = (float)Math.Abs(ClusterScaleWidth() / (span == 0 ? 1 : span) * _chart.Width);
            float w = cluster / (n + (n - 1) * gap + cgap);
            float offset = overlay ? -w / 2 : -(n * w + (n - 1) * gap * w) / 2 + index * w * (1 + gap);
            double ymin = Math.Min(YAxis.Scale.Min, YAxis.Scale.Max), ymax = Math.Max(YAxis.Scale.Min, YAxis.Scale.Max);
            float baseY = YPix(Math.Max(ymin, Math.Min(ymax, 0)));
            using (var brush = new SolidBrush(b.Color))
                for (int i = 0; i < b.Points.Count; i++)
                {
                    var p = b.Points[i];
                    if (!p.IsValid) continue;
                    float x = XPix(XOf(i, p)) + offset, y = YPix(p.Y);
                    var rect = new RectangleF(x, Math.Min(y, baseY), w, Math.Abs(y - baseY));
                    if (rect.Height <= 0 || rect.Right < _chart.Left || rect.Left > _chart.Right) continue;
                    if (b.Bar.Fill.Type != FillType.None) g.FillRectangle(brush, rect);
                    if (b.Bar.Border.IsVisible) g.DrawRectangle(Pens.Black, rect.X, rect.Y, rect.Width, rect.Height);
                }
        }

        // Легенда под заголовком: элементы «образец + подпись» рядами; длинная подпись переносится.
        // Возвращает занятую высоту.
        private float LayoutLegend(Graphics g, Font font, RectangleF r, float top, bool draw)
        {
            var items = CurveList.Where(c => !string.IsNullOrEmpty(c.Label.Text)).ToList();
            if (items.Count == 0) return 0;
            const float sample = 28, space = 14, inner = 4;
            float lineH = font.GetHeight(g) + 2, maxText = Math.Max(20, r.Width - 16 - sample - 4);
            var cells = new List<RectangleF>();   // положение подписи относительно рамки
            float x = 0, y = 0, rowH = lineH, rowsW = 0;
            foreach (var c in items)
            {
                SizeF ts = g.MeasureString(c.Label.Text, font, (int)maxText);
                float w = sample + 4 + ts.Width;
                if (x > 0 && x + w > maxText + sample + 4) { x = 0; y += rowH; rowH = lineH; }
                cells.Add(new RectangleF(x, y, ts.Width + 1, Math.Max(lineH, ts.Height)));
                rowH = Math.Max(rowH, ts.Height);
                x += w + space;
                rowsW = Math.Max(rowsW, x - space);
            }
            float height = y + rowH + 2 * inner;
            if (!draw) return height + 4;
            var box = new RectangleF(r.Left + (r.Width - rowsW) / 2 - inner, top, rowsW + 2 * inner, height);
            g.FillRectangle(Brushes.White, box);
            g.DrawRectangle(Pens.Black, box.X, box.Y, box.Width, box.Height);
            for (int i = 0; i < items.Count; i++)
            {
                float ex = box.Left + inner + cells[i].X, ey = box.Top + inner + cells[i].Y, cy = ey + lineH / 2;
                var c = items[i];
                if (c is LineItem li)
                {
                    using (var pen = new Pen(c.Color, Math.Max(li.Line.Width, 0.1f))) g.DrawLine(pen, ex, cy, ex + sample, cy);
                    using (var sym = new Pen(c.Color, 1f)) DrawSymbol(g, sym, li.Symbol, ex + sample / 2, cy);
                }
                else if (c is BarItem bi)
                {
                    var rc = new RectangleF(ex + 4, cy - 5, sample - 8, 10);
                    using (var brush = new SolidBrush(c.Color)) if (bi.Bar.Fill.Type != FillType.None) g.FillRectangle(brush, rc);
                    g.DrawRectangle(Pens.Black, rc.X, rc.Y, rc.Width, rc.Height);
                }
                g.DrawString(c.Label.Text, font, Brushes.Black,
                    new RectangleF(ex + sample + 4, ey + 1, cells[i].Width, cells[i].Height));
            }
            return height + 4;
        }
    }

    // Элемент управления: рисует свою панель GraphPane в OnPaint.
    public class ZedGraphControl : UserControl
    {
        public GraphPane GraphPane { get; } = new GraphPane();

        public ZedGraphControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                     | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
        }

        public void AxisChange() { GraphPane.AxisChange(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            GraphPane.Rect = ClientRectangle;
            GraphPane.Draw(e.Graphics);
            base.OnPaint(e);
        }
    }
}
