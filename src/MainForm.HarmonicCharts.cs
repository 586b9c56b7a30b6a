/*
 * Draws ZedGraph charts of harmonic measurements. Three methods plot time series from a window of
 * DataTable rows, with column 1 as the date/time and other columns as values. The other three draw
 * per-harmonic bar charts from a two-dimensional array. All six reuse the GraphPane of
 * zedGraphControl1 and clear its curves first. The time-series methods also clear and refresh the
 * panes of zedGraphControl2 and zedGraphControl3 without adding curves to them, while the bar
 * methods leave those two panes untouched.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;

namespace Keeper_2._0
{
    public partial class MainForm : Form
    {
        // Графики фаз
        private void Zedgraf_K0y(DataTable dt, int startrow, int len)
        {
            // Draw 1
            GraphPane GRP = zedGraphControl1.GraphPane;
            // The second and third panes are only cleared and given an X title here; every curve
            // goes onto pane one.
            GraphPane GRP2 = zedGraphControl2.GraphPane;
            GraphPane GRP3 = zedGraphControl3.GraphPane;
            // Clearing removes curves only; titles, axis type, scale limits, steps and grid
            // settings from an earlier call stay on the pane until they are assigned again.
            GRP.CurveList.Clear();
            GRP2.CurveList.Clear();
            GRP3.CurveList.Clear();
            PointPairList listU = new PointPairList();
            GRP.XAxis.Title.Text = "Дата/время";
            GRP2.XAxis.Title.Text = "Дата/время";
            GRP3.XAxis.Title.Text = "Дата/время";

            // Reads rows startrow through startrow + len - 1, and all of them must exist in dt.
            // len must be at least 1, because the axis bounds below also read the last row, which
            // for len 0 is row startrow - 1.
            for (int r = 0; r < len; r++)
            {
                // Column 15 holds an angle in radians that is turned into degrees; for example
                // 1.5708 gives about 90.0. Column 1 is converted to DateTime and then to XDate,
                // ZedGraph's double-based date, so it can serve as an X value.
                listU.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + r][1])), Convert.ToDouble(dt.Rows[startrow + r][15])*180/Math.PI);
            }
            LineItem CurveU = GRP.AddCurve("K2U", listU, Color.Orange, SymbolType.None);
            CurveU.Line.Width = 2;
            // Assigning Min and Max pins the date axis to the first and last timestamps of the
            // window, so AxisChange does not pick its own range.
            GRP.XAxis.Type = AxisType.Date;
            GRP.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1]));
            GRP.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1]));
            GRP.YAxis.Title.Text = "Fi K0";
            GRP.Title.Text = "Фазовый угол сдвига К0";
            // Dashed green major grid on both axes, drawn as dashes of length 10 with gaps of 5.
            GRP.XAxis.MajorGrid.IsVisible = true;
            GRP.XAxis.MajorGrid.DashOn = 10;
            GRP.XAxis.MajorGrid.DashOff = 5;
            GRP.XAxis.MajorGrid.Color = Color.Green;
            GRP.YAxis.MajorGrid.Color = Color.Green;
            GRP.YAxis.MajorGrid.IsVisible = true;
            GRP.YAxis.MajorGrid.DashOn = 10;
            GRP.YAxis.MajorGrid.DashOff = 5;
            GRP.YAxis.MajorGrid.PenWidth = 1;
            GRP.XAxis.MajorGrid.PenWidth = 1;

            // AxisChange must run after all curves and scale settings are in place, since it
            // computes the remaining automatic scale values from them; Invalidate then only
            // schedules the repaint.
            zedGraphControl1.AxisChange();
            zedGraphControl2.AxisChange();
            zedGraphControl3.AxisChange();

            zedGraphControl1.Invalidate();
            zedGraphControl2.Invalidate();
            zedGraphControl3.Invalidate();
        }

        /// <summary>
        /// sh controls how many phases are read. With sh at 0 only column 2 (phase A) is sampled.
        /// Otherwise columns 3 and 4 add phases B and C, and when work_type is 2 column 8 adds the
        /// N curve.
        /// </summary>
        private void Zedgraf_Ku(DataTable dt, int startrow, int len, int sh)
        {
            // Draw 1
            GraphPane GRP = zedGraphControl1.GraphPane;
            GraphPane GRP2 = zedGraphControl2.GraphPane;
            GraphPane GRP3 = zedGraphControl3.GraphPane;
            GRP.CurveList.Clear();
            GRP2.CurveList.Clear();
            GRP3.CurveList.Clear();
            PointPairList listU = new PointPairList();
            PointPairList listU2 = new PointPairList();
            PointPairList listU3 = new PointPairList();
            PointPairList listU4 = new PointPairList();

            GRP.XAxis.Title.Text = "Дата/время";
            GRP2.XAxis.Title.Text = "Дата/время";
            GRP3.XAxis.Title.Text = "Дата/время";

            for (int r = 0; r < len; r++)
            {
                listU.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + r][1])), Convert.ToDouble(dt.Rows[startrow + r][2]));
                // When sh is 0, listU2 to listU4 stay empty, yet the B and C curves below are
                // still added, so they sit in the curve list with no points.
                if (sh != 0)
                {
                    listU2.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + r][1])), Convert.ToDouble(dt.Rows[startrow + r][3]));
                    listU3.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + r][1])), Convert.ToDouble(dt.Rows[startrow + r][4]));
                    // Column 8 is read only in this mode, and the matching curve is added below
                    // under the same work_type test, so the two conditions must stay in step.
                    if (work_type == 2) listU4.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + r][1])), Convert.ToDouble(dt.Rows[startrow + r][8]));
                }
            }
            
            // Curves are added in the order A, B, C, N, which is also the order they take in the
            // legend.
            LineItem CurveU = GRP.AddCurve("Фаза А", listU, Color.Orange, SymbolType.None);
            LineItem CurveU2 = GRP.AddCurve("Фаза B", listU2, Color.Green, SymbolType.None);
            LineItem CurveU3 = GRP.AddCurve("Фаза C", listU3, Color.Red, SymbolType.None);
            if (work_type == 2)
            {LineItem CurveU4 = GRP.AddCurve("Фаза N", listU4, Color.Blue, SymbolType.None);
             CurveU4.Line.Width = 2;}
            CurveU.Line.Width = 2;
            CurveU2.Line.Width = 2;
            CurveU3.Line.Width = 2;
            GRP.XAxis.Type = AxisType.Date;
            GRP.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1]));
            GRP.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1]));
            GRP.YAxis.Title.Text = "Ku";
            GRP.Title.Text = "Коэффициент несинусоидальности напряжения";
            GRP.XAxis.MajorGrid.IsVisible = true;
            GRP.XAxis.MajorGrid.DashOn = 10;
            GRP.XAxis.MajorGrid.DashOff = 5;
            GRP.XAxis.MajorGrid.Color = Color.Green;
            GRP.YAxis.MajorGrid.Color = Color.Green;
            GRP.YAxis.MajorGrid.IsVisible = true;
            GRP.YAxis.MajorGrid.DashOn = 10;
            GRP.YAxis.MajorGrid.DashOff = 5;
            GRP.YAxis.MajorGrid.PenWidth = 1;
            GRP.XAxis.MajorGrid.PenWidth = 1;
            // Fixes the Y step at 0.1. No other method here resets it, so it carries over to the
            // next chart drawn on this pane.
            GRP.YAxis.Scale.MajorStep = 0.1;

            zedGraphControl1.AxisChange();
            zedGraphControl2.AxisChange();
            zedGraphControl3.AxisChange();

            zedGraphControl1.Invalidate();
            zedGraphControl2.Invalidate();
            zedGraphControl3.Invalidate();
        }

        /// <summary>
        /// Same layout as Zedgraf_Ku but for current. Phase A comes from column 5, B and C from
        /// columns 6 and 7 when sh is not 0, and N from column 9 when work_type is 2.
        /// </summary>
        private void Zedgraf_Ki(DataTable dt, int startrow, int len, int sh)
        {
            // Draw 1
            GraphPane GRP = zedGraphControl1.GraphPane;
            GraphPane GRP2 = zedGraphControl2.GraphPane;
            GraphPane GRP3 = zedGraphControl3.GraphPane;
            GRP.CurveList.Clear();
            GRP2.CurveList.Clear();
            GRP3.CurveList.Clear();
            PointPairList listU = new PointPairList();
            PointPairList listU2 = new PointPairList();
            PointPairList listU3 = new PointPairList();
            PointPairList listU4 = new PointPairList();

            GRP.XAxis.Title.Text = "Дата/время";
            GRP2.XAxis.Title.Text = "Дата/время";
            GRP3.XAxis.Title.Text = "Дата/время";

            for (int r = 0; r < len; r++)
            {
                // As in Zedgraf_Ku, phase A is read for every row regardless of sh.
                listU.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + r][1])), Convert.ToDouble(dt.Rows[startrow + r][5]));
                if (sh != 0)
                {
                    listU2.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + r][1])), Convert.ToDouble(dt.Rows[startrow + r][6]));
                    listU3.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + r][1])), Convert.ToDouble(dt.Rows[startrow + r][7]));
                    if (work_type == 2) listU4.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + r][1])), Convert.ToDouble(dt.Rows[startrow + r][9]));
                }
            }
            LineItem CurveU = GRP.AddCurve("Фаза А", listU, Color.Orange, SymbolType.None);
            LineItem CurveU2 = GRP.AddCurve("Фаза B", listU2, Color.Green, SymbolType.None);
            LineItem CurveU3 = GRP.AddCurve("Фаза C", listU3, Color.Red, SymbolType.None);
            if (work_type == 2)
            {
                LineItem CurveU4 = GRP.AddCurve("Фаза N", listU4, Color.Blue, SymbolType.None);
                CurveU4.Line.Width = 2; 
            }
            CurveU.Line.Width = 2;
            CurveU2.Line.Width = 2;
            CurveU3.Line.Width = 2;
            GRP.XAxis.Type = AxisType.Date;
            GRP.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1]));
            GRP.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1]));
            // No Y step is assigned here, so any step an earlier call fixed, such as 0.1 from
            // Zedgraf_Ku, still applies.
            GRP.YAxis.Title.Text = "Ki";
            GRP.Title.Text = "Коэффициент несинусоидальности тока";
            GRP.XAxis.MajorGrid.IsVisible = true;
            GRP.XAxis.MajorGrid.DashOn = 10;
            GRP.XAxis.MajorGrid.DashOff = 5;
            GRP.XAxis.MajorGrid.Color = Color.Green;
            GRP.YAxis.MajorGrid.Color = Color.Green;
            GRP.YAxis.MajorGrid.IsVisible = true;
            GRP.YAxis.MajorGrid.DashOn = 10;
            GRP.YAxis.MajorGrid.DashOff = 5;
            GRP.YAxis.MajorGrid.PenWidth = 1;
            GRP.XAxis.MajorGrid.PenWidth = 1;

            zedGraphControl1.AxisChange();
            zedGraphControl2.AxisChange();
            zedGraphControl3.AxisChange();

            zedGraphControl1.Invalidate();
            zedGraphControl2.Invalidate();
            zedGraphControl3.Invalidate();
        }

        /// <summary>
        /// Draws overlapping bar charts of per-harmonic values for phases A, B and C, taken from
        /// rows 0, 1 and 2 of kn. kn needs at least 3 rows and 40 columns.
        /// </summary>
        private void Zedgraf_Knu(double[,] kn, int op)
        {
            // Draw 1
            GraphPane GRP = zedGraphControl1.GraphPane;
            GRP.CurveList.Clear();

            double[] yv = new double[40];
            double[] yv2 = new double[40];
            double[] yv3 = new double[40];

            double[] yv5 = new double[40];
            double[] yv6 = new double[40];
            double[] yv7 = new double[40];

            double[] xv = new double[40];

            GRP.XAxis.Title.Text = "Дата/время";

            // Index 0 is skipped, so xv[0] and yv[0] stay 0 and leave a zero point at x = 0,
            // outside the 1 to 40 range set below. Column i is shown at harmonic i + 1, so kn[0,
            // 1] lands at x = 2 and kn[0, 39] at x = 40.
            for (int i = 1; i < 40; i++)
            {
                xv[i] = i + 1;
                yv[i] = kn[0, i];
                yv2[i] = kn[1, i];
                yv3[i] = kn[2, i];
                if (op == 1)
                {
                    yv5[i] = kn[4, i];
                    yv6[i] = kn[5, i];
                    yv7[i] = kn[6, i];
                }

            }

            // Only the phase A bar gets an explicit border and solid fill; B and C keep AddBar's
            // defaults.
            BarItem CurveU = GRP.AddBar("Фаза A", xv, yv, Color.Orange);
            GRP.AddBar("Фаза B", xv, yv2, Color.Green);
            GRP.AddBar("Фаза C", xv, yv3, Color.Red);
            CurveU.Bar.Border.IsVisible = true;
            CurveU.Bar.Fill.Type = FillType.Solid;
            // Overlay draws the three phases at the same x position instead of side by side, and
            // MinClusterGap 0 removes the space between neighbouring harmonics.
            GRP.BarSettings.MinClusterGap = 0;
            GRP.BarSettings.Type = BarType.Overlay;

            GRP.XAxis.Type = AxisType.Linear;
            // Step 1 labels every harmonic number. Nothing in the time-series methods resets this
            // X step, so it stays on the pane when they switch the axis back to dates.
            GRP.XAxis.Scale.MajorStep = 1;
            GRP.XAxis.Title.Text = "№ гарм сост";
            GRP.YAxis.Title.Text = "%";
            GRP.Title.Text = "Ku n-й гарм составляющей";
            GRP.YAxis.MajorGrid.IsVisible = true;
            GRP.YAxis.MajorGrid.DashOn = 10;
            GRP.YAxis.MajorGrid.DashOff = 5;
            // The axis runs from 1 to 40, so position 1 has no data and the plotted harmonics are
            // 2 to 40.
            GRP.XAxis.Scale.Min = 1;
            GRP.XAxis.Scale.Max = 40;
            // Only zedGraphControl1 is recomputed and repainted; the other two panes keep whatever
            // an earlier time-series call left on them.
            zedGraphControl1.AxisChange();

            zedGraphControl1.Invalidate();
        }

        /// <summary>
        /// Same bar chart as Zedgraf_Knu under the Ki title, with the same kn layout.
        /// </summary>
        private void Zedgraf_Kni(double[,] kn, int op)
        {
            // Draw 1
            GraphPane GRP = zedGraphControl1.GraphPane;
            GRP.CurveList.Clear();

            double[] yv = new double[40];
            double[] yv2 = new double[40];
            double[] yv3 = new double[40];

            double[] yv5 = new double[40];
            double[] yv6 = new double[40];
            double[] yv7 = new double[40];

            double[] xv = new double[40];

            GRP.XAxis.Title.Text = "Дата/время";

            // As in Zedgraf_Knu, column i of kn is drawn at harmonic i + 1, and index 0 stays a
            // zero point.
            for (int i = 1; i < 40; i++)
            {
                xv[i] = i + 1;
                yv[i] = kn[0, i];
                yv2[i] = kn[1, i];
                yv3[i] = kn[2, i];
                if (op == 1)
                {
                    yv5[i] = kn[4, i];
                    yv6[i] = kn[5, i];
                    yv7[i] = kn[6, i];
                }
            }
            BarItem CurveU = GRP.AddBar("Фаза A", xv, yv, Color.Orange);
            GRP.AddBar("Фаза B", xv, yv2, Color.Green);
            GRP.AddBar("Фаза C", xv, yv3, Color.Red);
            CurveU.Bar.Border.IsVisible = true;
            CurveU.Bar.Fill.Type = FillType.Solid;
            GRP.BarSettings.MinClusterGap = 0;
            GRP.BarSettings.Type = BarType.Overlay;

            GRP.XAxis.Type = AxisType.Linear;
            GRP.XAxis.Scale.MajorStep = 1;
            GRP.XAxis.Title.Text = "№ гарм сост";
            GRP.YAxis.Title.Text = "%";
            GRP.Title.Text = "Ki n-й гарм составляющей";
            GRP.YAxis.MajorGrid.IsVisible = true;
            GRP.YAxis.MajorGrid.DashOn = 10;
            GRP.YAxis.MajorGrid.DashOff = 5;
            GRP.XAxis.Scale.Min = 1;
            GRP.XAxis.Scale.Max = 40;


            zedGraphControl1.AxisChange();

            zedGraphControl1.Invalidate();
        }

        /// <summary>
        /// Third copy of the bar chart, titled for P. kn is read exactly as in Zedgraf_Knu, rows 0
        /// to 2 for phases A to C.
        /// </summary>
        private void Zedgraf_Knp(double[,] kn, int op)
        {
            // Draw 1
            GraphPane GRP = zedGraphControl1.GraphPane;
            GRP.CurveList.Clear();

            double[] yv = new double[40];
            double[] yv2 = new double[40];
            double[] yv3 = new double[40];

            double[] yv5 = new double[40];
            double[] yv6 = new double[40];
            double[] yv7 = new double[40];

            double[] xv = new double[40];

            GRP.XAxis.Title.Text = "Дата/время";

            for (int i = 1; i < 40; i++)
            {
                xv[i] = i + 1;
                yv[i] = kn[0, i];
                yv2[i] = kn[1, i];
                yv3[i] = kn[2, i];
                if (op == 1)
                {
                    yv5[i] = kn[4, i];
                    yv6[i] = kn[5, i];
                    yv7[i] = kn[6, i];
                }
            }
            BarItem CurveU = GRP.AddBar("Фаза A", xv, yv, Color.Orange);
            GRP.AddBar("Фаза B", xv, yv2, Color.Green);
            GRP.AddBar("Фаза C", xv, yv3, Color.Red);
            CurveU.Bar.Border.IsVisible = true;
            CurveU.Bar.Fill.Type = FillType.Solid;
            GRP.BarSettings.MinClusterGap = 0;
            GRP.BarSettings.Type = BarType.Overlay;

            GRP.XAxis.Type = AxisType.Linear;
            GRP.XAxis.Scale.MajorStep = 1;
            GRP.XAxis.Title.Text = "№ гарм сост";
            GRP.YAxis.Title.Text = "%";
            GRP.Title.Text = "P n-й гарм составляющей";
            GRP.YAxis.MajorGrid.IsVisible = true;
            GRP.YAxis.MajorGrid.DashOn = 10;
            GRP.YAxis.MajorGrid.DashOff = 5;
            // These fixed limits replace the date range a time-series call set on the same axis.
            GRP.XAxis.Scale.Min = 1;
            GRP.XAxis.Scale.Max = 40;


            // AxisChange runs after the fixed limits are set, so it only fills in the Y range from
            // the bar values.
            zedGraphControl1.AxisChange();

            zedGraphControl1.Invalidate();
        }
    }
}
