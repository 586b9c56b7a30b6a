/*
 * Draws frequency and voltage deviation charts onto the form's ZedGraph controls. One method turns
 * six bin counts into a percentage bar chart on the first control. The other two read a window of
 * DataTable rows, starting at startrow and running for len rows, and plot one phase per control
 * across three controls, using column 1 as the timestamp. Each method clears the curves of the
 * panes it uses before adding new ones. It then calls AxisChange so the scales are recomputed from
 * the new data, and Invalidate so the controls repaint.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using ZedGraph;

namespace Keeper_2._0
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Draws a six-bar chart of hit percentages. N must hold at least six counts, in the same
        /// order as the labels, and each count is divided by len*60. For example, with len = 10 and
        /// N[0] = 30, the first bar is 30 / 600 * 100 = 5%. Because N[i]*1.0 is a double, a len of
        /// 0 gives infinity or NaN rather than throwing.
        /// </summary>
        private void Zedgraf_F(int[] N,int len)
        {
            GraphPane p = this.zedGraphControl1.GraphPane;
            p.CurveList.Clear();

            String[] labels = { "T2min", "T1min", "T0min", "T0max", "T1max", "T2max" };
            // Only the first six entries of H are written by the loop; the remaining entries keep
            // their default value of zero.
            double[] H = new double[100];
            double[] X = { 1, 2, 3, 4, 5, 6 };
            for (int i = 0; i < 6;i++ )
            {
                // X holds the positions 1 to 6 at which the text axis places its six labels, one
                // bar per label.
                X[i] = i+1;
                H[i] = N[i] * 1.0 / (len*60) * 100.0;
            }
            // The legend text lists the bin boundaries in Hz, left to right, so the reader can
            // match each label to its range.
            string L = "T2min < 49.6 < T1min < 49.8 < T0min < 50.0 < T0max < 50.2 < T1max < 50.4 < T2max";
            BarItem Cur1 = p.AddBar(L, X, H, Color.Blue);
            Cur1.Bar.Border.IsVisible = true;
            Cur1.Bar.Fill.Type = FillType.Solid;
            // A cluster gap of zero lets adjacent bars touch, so the chart reads like a histogram.
            p.BarSettings.MinClusterGap = 0;
            // On a text axis ZedGraph puts the label strings at ordinal positions 1..n, which is
            // why Min and Max below are set to 1 and 6.
            p.XAxis.Type = AxisType.Text;
            p.XAxis.Scale.TextLabels = labels;
            p.XAxis.Title.Text = "f, Гц";
            p.YAxis.Title.Text = "%";
            p.Title.Text = "Отклонение частоты, частота попаданий";
            p.YAxis.MajorGrid.IsVisible = true;
            p.YAxis.MajorGrid.DashOn = 10;
            p.YAxis.MajorGrid.DashOff = 5;
            p.XAxis.Scale.Min = 1;
            p.XAxis.Scale.Max = 6;
            zedGraphControl1.AxisChange();
            zedGraphControl1.Invalidate();
        }
        /// <summary>
        /// Plots max and min voltage curves for three phases, one pane per phase. For each row,
        /// columns 62/63, 75/76 and 88/89 are divided by column 104 and multiplied by 100. For
        /// example, 231 over 220 gives 105. len must be at least 1, and startrow+len-1 must be a
        /// valid row, because the axis bounds read that row.
        /// </summary>
        private void Zedgraf_dU(int sh,DataTable dt,int startrow,int len)
        {
            GraphPane p11 = this.zedGraphControl1.GraphPane;
            GraphPane p22 = this.zedGraphControl2.GraphPane;
            GraphPane p33 = this.zedGraphControl3.GraphPane;

            p11.CurveList.Clear();
            p22.CurveList.Clear();
            p33.CurveList.Clear();

            // F3 formats the Y tick labels with three decimal places.
            p11.YAxis.Scale.Format = "F3";
            p22.YAxis.Scale.Format = "F3";
            p33.YAxis.Scale.Format = "F3";

            PointPairList list1 = new PointPairList();
            PointPairList list2 = new PointPairList();
            PointPairList list3 = new PointPairList();
            PointPairList list4 = new PointPairList();
            PointPairList list5 = new PointPairList();
            PointPairList list6 = new PointPairList();

            for (int i = 0; i < len; i++)
            {
                double h1 = Convert.ToDouble(dt.Rows[startrow + i][62]) / Convert.ToDouble(dt.Rows[startrow + i][104]) * 100;
                double k1 = Convert.ToDouble(dt.Rows[startrow + i][63]) / Convert.ToDouble(dt.Rows[startrow + i][104]) * 100;

                double h2 = Convert.ToDouble(dt.Rows[startrow + i][75]) / Convert.ToDouble(dt.Rows[startrow + i][104]) * 100;
                double k2 = Convert.ToDouble(dt.Rows[startrow + i][76]) / Convert.ToDouble(dt.Rows[startrow + i][104]) * 100;

                double h3 = Convert.ToDouble(dt.Rows[startrow + i][88]) / Convert.ToDouble(dt.Rows[startrow + i][104]) * 100;
                double k3 = Convert.ToDouble(dt.Rows[startrow + i][89]) / Convert.ToDouble(dt.Rows[startrow + i][104]) * 100;

                // XDate stores the DateTime as the double that ZedGraph date axes use for X. The
                // same timestamp is converted once for each of the six lists.
                list1.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), h1);
                list2.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), k1);

                list3.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), h2);
                list4.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), k2);

                list5.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), h3);
                list6.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), k3);
            }
            // Every pane gets an orange max curve and a red min curve with the same legend text,
            // so only the pane title tells the phases apart.
            LineItem myCurve1 = p11.AddCurve("max, %", list1, Color.Orange, SymbolType.None);

            LineItem myCurve2 = p11.AddCurve("min, %", list2, Color.Red, SymbolType.None);

            LineItem myCurve3 = p22.AddCurve("max, %", list3, Color.Orange, SymbolType.None);

            LineItem myCurve4 = p22.AddCurve("min, %", list4, Color.Red, SymbolType.None);

            LineItem myCurve5 = p33.AddCurve("max, %", list5, Color.Orange, SymbolType.None);

            LineItem myCurve6 = p33.AddCurve("min, %", list6, Color.Red, SymbolType.None);

            myCurve1.Line.Width = 2;
            myCurve2.Line.Width = 2;
            myCurve3.Line.Width = 2;
            myCurve4.Line.Width = 2;
            myCurve5.Line.Width = 2;
            myCurve6.Line.Width = 2;

            p11.XAxis.Type = AxisType.Date;
            p22.XAxis.Type = AxisType.Date;
            p33.XAxis.Type = AxisType.Date;

            // The X range is pinned to the first and last row's timestamps rather than autoscaled.
            // It covers all the points only if the rows are ordered by time.
            p11.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1]));
            p11.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1]));

            p22.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1]));
            p22.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1]));

            p33.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1]));
            p33.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow+len-1][1]));

            string sT = "";
            string sT2 = "";
            string sT3 = "";
            // sh == 1 selects the single-phase names A, B and C; any other value selects the line
            // names AB, BC and CA.
            if (sh == 1)
            {
                sT = "Отклонение напряжения, фаза A";
                sT2 = "Отклонение напряжения, фаза B";
                sT3 = "Отклонение напряжения, фаза C";
            }
            else
            {
                sT = "Отклонение напряжения, фаза AB";
                sT2 = "Отклонение напряжения, фаза BC";
                sT3 = "Отклонение напряжения, фаза CA";
            }

            p11.YAxis.Title.Text = "ΔU, %";
            p11.Title.Text = sT;

            p22.YAxis.Title.Text = "ΔU, %";
            p22.Title.Text = sT2;

            p33.YAxis.Title.Text = "ΔU, %";
            p33.Title.Text = sT3;

            p11.XAxis.Title.Text = "Дата/время";
            p22.XAxis.Title.Text = "Дата/время";
            p33.XAxis.Title.Text = "Дата/время";

            // Of the three panes, only p11 has both grid colours set to green; the Y grids of p22
            // and p33 keep their existing colour.
            p11.XAxis.MajorGrid.IsVisible = true;
            p11.XAxis.MajorGrid.DashOn = 10;
            p11.XAxis.MajorGrid.DashOff = 5;
            p11.XAxis.MajorGrid.Color = Color.Green;

            p11.YAxis.MajorGrid.Color = Color.Green;
            p11.YAxis.MajorGrid.IsVisible = true;
            p11.YAxis.MajorGrid.DashOn = 10;
            p11.YAxis.MajorGrid.DashOff = 5;
            p11.YAxis.MajorGrid.PenWidth = 1;

            p11.XAxis.MajorGrid.PenWidth = 1;

            p22.XAxis.MajorGrid.IsVisible = true;
            p22.XAxis.MajorGrid.DashOn = 10;
            p22.XAxis.MajorGrid.DashOff = 5;
            p22.XAxis.MajorGrid.Color = Color.Green;

            p22.YAxis.MajorGrid.IsVisible = true;
            p22.YAxis.MajorGrid.DashOn = 10;
            p22.YAxis.MajorGrid.DashOff = 5;
            p22.YAxis.MajorGrid.PenWidth = 1;

            p22.XAxis.MajorGrid.PenWidth = 1;

            p33.XAxis.MajorGrid.IsVisible = true;
            p33.XAxis.MajorGrid.DashOn = 10;
            p33.XAxis.MajorGrid.DashOff = 5;
            p33.XAxis.MajorGrid.Color = Color.Green;

            p33.YAxis.MajorGrid.IsVisible = true;
            p33.YAxis.MajorGrid.DashOn = 10;
            p33.YAxis.MajorGrid.DashOff = 5;
            p33.YAxis.MajorGrid.PenWidth = 1;

            p33.YAxis.MajorGrid.PenWidth = 1;

            zedGraphControl1.AxisChange();
            zedGraphControl2.AxisChange();
            zedGraphControl3.AxisChange();
            zedGraphControl1.Invalidate();
            zedGraphControl2.Invalidate();
            zedGraphControl3.Invalidate();
        }
        
        /// <summary>
        /// Plots one series per phase: columns 65, 78 and 91 go to panes 1, 2 and 3. The values are
        /// plotted directly, with no division by another column, after rounding to three decimals;
        /// for example, 1.23456 becomes 1.235. The row window, the len ≥ 1 requirement and the sh
        /// naming follow the same rules as Zedgraf_dU.
        /// </summary>
        private void Zedgraf_dU_minus(int sh, DataTable dt, int startrow, int len)
        {
            GraphPane p11 = this.zedGraphControl1.GraphPane;
            GraphPane p22 = this.zedGraphControl2.GraphPane;
            GraphPane p33 = this.zedGraphControl3.GraphPane;

            p11.CurveList.Clear();
            p22.CurveList.Clear();
            p33.CurveList.Clear();

            // The X titles are set before the data loop. If a row conversion throws, the panes are
            // left cleared but already carry their axis titles.
            p11.XAxis.Title.Text = "Дата/время";
            p22.XAxis.Title.Text = "Дата/время";
            p33.XAxis.Title.Text = "Дата/время";

            PointPairList list1 = new PointPairList();
            PointPairList list2 = new PointPairList();
            PointPairList list3 = new PointPairList();
            
            p11.YAxis.Scale.Format = "F3";
            p22.YAxis.Scale.Format = "F3";
            p33.YAxis.Scale.Format = "F3";

            for (int i = 0; i < len; i++)
            {
                // Math.Round with a digit count rounds midpoints to the nearest even digit by
                // default. Values that print at three decimals can still carry binary
                // representation error.
                list1.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + i][65]),3));

                list2.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + i][78]), 3));

                list3.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + i][91]), 3));
            }
            // Each pane gets a single orange curve whose legend text matches the Y axis title.
            LineItem myCurve1 = p11.AddCurve("δU(-), %", list1, Color.Orange, SymbolType.None);

            LineItem myCurve2 = p22.AddCurve("δU(-), %", list2, Color.Orange, SymbolType.None);

            LineItem myCurve3 = p33.AddCurve("δU(-), %", list3, Color.Orange, SymbolType.None);
            
            myCurve1.Line.Width = 2;
            myCurve2.Line.Width = 2;
            myCurve3.Line.Width = 2;

            p11.XAxis.Type = AxisType.Date;
            p22.XAxis.Type = AxisType.Date;
            p33.XAxis.Type = AxisType.Date;

            // As in Zedgraf_dU, the first and last rows of the window fix the visible time span.
            p11.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1]));
            p11.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1]));

            p22.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1]));
            p22.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1]));

            p33.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1]));
            p33.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow+len-1][1]));

            string sT = "";
            string sT2 = "";
            string sT3 = "";
            // The same sh convention applies: 1 gives the phase titles, and anything else gives
            // the line-to-line titles.
            if (sh == 1)
            {
                sT = "Отрицательное отклонение напряжения, фаза A";
                sT2 = "Отрицательное отклонение напряжения, фаза B";
                sT3 = "Отрицательное отклонение напряжения, фаза C";
            }
            else
            {
                sT = "Отрицательное отклонение напряжения, фаза AB";
                sT2 = "Отрицательное отклонение напряжения, фаза BC";
                sT3 = "Отрицательное отклонение напряжения, фаза CA";
            }

            p11.YAxis.Title.Text = "δU(-), %";
            p11.Title.Text = sT;
            p22.YAxis.Title.Text = "δU(-), %";
            p22.Title.Text = sT2;
            p33.YAxis.Title.Text = "δU(-), %";
            p33.Title.Text = sT3;

            p11.XAxis.MajorGrid.IsVisible = true;
            p11.XAxis.MajorGrid.DashOn = 10;
            p11.XAxis.MajorGrid.DashOff = 5;
            p11.XAxis.MajorGrid.Color = Color.Green;

            p11.YAxis.MajorGrid.Color = Color.Green;
            p11.YAxis.MajorGrid.IsVisible = true;
            p11.YAxis.MajorGrid.DashOn = 10;
            p11.YAxis.MajorGrid.DashOff = 5;
            p11.YAxis.MajorGrid.PenWidth = 1;

            p11.XAxis.MajorGrid.PenWidth = 1;

            p22.XAxis.MajorGrid.IsVisible = true;
            p22.XAxis.MajorGrid.DashOn = 10;
            p22.XAxis.MajorGrid.DashOff = 5;
            p22.XAxis.MajorGrid.Color = Color.Green;

            p22.YAxis.MajorGrid.IsVisible = true;
            p22.YAxis.MajorGrid.DashOn = 10;
            p22.YAxis.MajorGrid.DashOff = 5;
            p22.YAxis.MajorGrid.PenWidth = 1;

            p22.XAxis.MajorGrid.PenWidth = 1;

            p33.XAxis.MajorGrid.IsVisible = true;
            p33.XAxis.MajorGrid.DashOn = 10;
            p33.XAxis.MajorGrid.DashOff = 5;
            p33.XAxis.MajorGrid.Color = Color.Green;

            p33.YAxis.MajorGrid.IsVisible = true;
            p33.YAxis.MajorGrid.DashOn = 10;
            p33.YAxis.MajorGrid.DashOff = 5;
            p33.YAxis.MajorGrid.PenWidth = 1;

            p33.YAxis.MajorGrid.PenWidth = 1;

            // All three scales are recomputed before any control is invalidated, so each repaint
            // uses the ranges of the new data.
            zedGraphControl1.AxisChange();
            zedGraphControl2.AxisChange();
            zedGraphControl3.AxisChange();
            zedGraphControl1.Invalidate();
            zedGraphControl2.Invalidate();
            zedGraphControl3.Invalidate();
        }
    }
}
