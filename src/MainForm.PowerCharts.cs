/*
 * Redraws the form's three ZedGraph panes from a window of rows in a measurement DataTable, with
 * one method per chart kind: per-phase P, Q and S powers, cos φ, K2, the K2 phase angle and K0.
 * Every method takes the same window (table, first row, row count), reads column 1 of each row as
 * the timestamp and fixed numeric columns as Y values. Each clears all three panes before drawing,
 * so curves from an earlier chart kind do not linger. Only the power chart uses all three panes;
 * the others draw on the first pane and leave the other two empty. Each ends with AxisChange then
 * Invalidate on all three controls, which recomputes the scales and repaints.
 */
using System;
using System.Windows.Forms;
using System.Data.Common;
using System.Data;
using ZedGraph;
using System.Drawing;

namespace Keeper_2._0
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Plots active, reactive and apparent power, one pane per phase. Rows startrow through
        /// startrow+len-1 must exist, and column 1 and the power columns must convert to DateTime
        /// and double; a DBNull cell makes Convert throw. With len 0 no points are added, but the
        /// axis maximum then reads row startrow-1, which throws when startrow is 0.
        /// </summary>
        private void Zedgraf_P(DataTable
           dt, int startrow, int len)
        { GraphPane gp1 = zedGraphControl1.GraphPane; GraphPane gp2 = zedGraphControl2.GraphPane; GraphPane gp3 = zedGraphControl3.GraphPane;
            gp1.CurveList.Clear(); gp2.CurveList.Clear(); gp3.CurveList.Clear(); gp1.XAxis.Title.Text = "Дата/время";
            gp2.XAxis.Title.Text = "Дата/время"; gp3.XAxis.Title.Text = "Дата/время"; PointPairList list1 = new PointPairList(); PointPairList list2 =
            new PointPairList(); PointPairList list3 = new PointPairList();
            PointPairList list4 = new PointPairList();
            PointPairList list5 = new PointPairList();
            PointPairList list6 = new PointPairList();
            PointPairList list7 = new PointPairList();
            PointPairList list8 = new PointPairList();
            PointPairList list9 = new PointPairList();
            // In each phase, P, Q and S sit four columns apart (32, 36, 40), and each next phase
            // is one column further right, so phase B reads 33, 37, 41 and phase C reads 34, 38,
            // 42. list1 to list3 go to pane 1, list4 to list6 to pane 2, and list7 to list9 to
            // pane 3. The timestamp is wrapped in XDate, which gives the double X value that a
            // Date-type axis expects.
            for (int i = 0; i < len; i++) { list1.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][32])); list2.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][36])); list3.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][40])); list4.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][33])); list5.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][37])); list6.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][41])); list7.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][34])); list8.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][38])); list9.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][42])); }
            // Every pane uses the same colours, P orange, Q green and S red, so a colour means the
            // same quantity across the three phases.
            LineItem myCurve = gp1.AddCurve("P, Вт", list1, Color.Orange, SymbolType.Circle); LineItem myCurve2 = gp1.AddCurve("Q, вар", list2, Color.Green, SymbolType.Circle);
            LineItem myCurve3 = gp1.AddCurve("S, ВА", list3, Color.Red, SymbolType.Circle);
            LineItem myCurve4 = gp2.AddCurve("P, Вт", list4, Color.Orange, SymbolType.Circle);
            LineItem myCurve5 = gp2.AddCurve("Q, вар", list5, Color.Green, SymbolType.Circle);
            LineItem myCurve6 = gp2.AddCurve("S, ВА", list6, Color.Red, SymbolType.Circle);
            LineItem myCurve7 = gp3.AddCurve("P, Вт", list7, Color.Orange, SymbolType.Circle);
            LineItem myCurve8 = gp3.AddCurve("Q, вар", list8, Color.Green, SymbolType.Circle);
            LineItem myCurve9 = gp3.AddCurve("S, ВА", list9, Color.Red, SymbolType.Circle); myCurve.Line.Width = 2.0F; myCurve2.Line.Width = 2.0F; myCurve3.Line.Width = 2.0F; myCurve4.Line.Width = 2.0F;
            myCurve5.Line.Width = 2.0F; myCurve6.Line.Width = 2.0F; myCurve7.Line.Width = 2.0F; myCurve8.Line.Width = 2.0F;
            // The Date axis type makes ZedGraph format the XDate values as dates. Min and Max are
            // pinned to the first and last timestamps of the window, so the curves span the full
            // width; this relies on the rows being in time order.
            myCurve9.Line.Width = 2.0F; gp1.XAxis.Type = AxisType.Date; gp2.XAxis.Type = AxisType.Date; gp3.XAxis.Type = AxisType.Date; gp1.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1])); gp1.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1])); gp2.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1])); gp2.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1])); gp3.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1])); gp3.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1])); gp1.YAxis.Title.Text = "Мощности"; gp1.Title.Text = "Мощности, фаза A"; gp2.YAxis.Title.Text = "Мощности"; gp2.Title.Text = "Мощности, фаза B"; gp3.YAxis.Title.Text = "Мощности"; gp3.Title.Text = "Мощности, фаза C"; gp1.XAxis.Title.Text = "t";
            // The Дата/время titles set at the top are overwritten with t on all three panes.
            // Major grids on both axes of every pane are switched on and dashed, 10 on and 5 off.
            gp2.XAxis.Title.Text = "t"; gp3.XAxis.Title.Text = "t"; gp1.XAxis.MajorGrid.IsVisible = true; gp1.XAxis.MajorGrid.DashOn = 10; gp1.XAxis.MajorGrid.DashOff = 5; gp1.XAxis.MajorGrid.Color = Color.Green; gp1.YAxis.MajorGrid.Color = Color.Green; gp1.YAxis.MajorGrid.IsVisible = true; gp1.YAxis.MajorGrid.DashOn = 10; gp1.YAxis.MajorGrid.DashOff = 5; gp1.YAxis.MajorGrid.PenWidth = 1.0F;
            gp1.XAxis.MajorGrid.PenWidth = 1.0F; gp2.XAxis.MajorGrid.IsVisible = true; gp2.XAxis.MajorGrid.DashOn = 10; gp2.XAxis.MajorGrid.DashOff = 5; gp2.XAxis.MajorGrid.Color = Color.Green; gp2.YAxis.MajorGrid.IsVisible = true; gp2.YAxis.MajorGrid.DashOn = 10; gp2.YAxis.MajorGrid.DashOff = 5; gp2.YAxis.MajorGrid.PenWidth = 1.0F; gp2.XAxis.MajorGrid.PenWidth = 1.0F; gp3.XAxis.MajorGrid.IsVisible = true; gp3.XAxis.MajorGrid.DashOn = 10; gp3.XAxis.MajorGrid.DashOff = 5; gp3.XAxis.MajorGrid.Color = Color.Green; gp3.YAxis.MajorGrid.IsVisible = true; gp3.YAxis.MajorGrid.DashOn = 10; gp3.YAxis.MajorGrid.DashOff = 5; gp3.YAxis.MajorGrid.PenWidth = 1.0F; gp3.YAxis.MajorGrid.PenWidth = 1.0F;
            // AxisChange comes after all scale edits so ZedGraph recomputes tick steps and layout
            // before the Invalidate calls below trigger the repaint.
            zedGraphControl1.AxisChange();
            zedGraphControl2.AxisChange();
            zedGraphControl3.AxisChange();
            zedGraphControl1.Invalidate();
            zedGraphControl2.Invalidate();
            zedGraphControl3.Invalidate();
        }
        /// <summary>
        /// Plots cos φ of phases A, B and C from columns 68, 69 and 70 on the first pane only; the
        /// second and third panes are cleared and stay empty. Column 71 adds a fourth curve, for
        /// phase N, only when the form's work_type field equals 2. The row window rules are the
        /// same as for the power chart.
        /// </summary>
        private void Zedgraf_Cos(System.Data.DataTable
           dt, int startrow, int len)
        { ZedGraph.GraphPane gp1 = zedGraphControl1.GraphPane; ZedGraph.GraphPane gp2 = zedGraphControl2.GraphPane; ZedGraph.GraphPane gp3 = zedGraphControl3.GraphPane;
            gp1.CurveList.Clear();
            gp2.CurveList.Clear();
            gp3.CurveList.Clear();
            ZedGraph.PointPairList list1 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list2 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list3 = new ZedGraph.PointPairList();
            ZedGraph.PointPairList list4 = new ZedGraph.PointPairList(); gp1.XAxis.Title.Text = "Дата/время"; gp2.XAxis.Title.Text = "Дата/время"; gp3.XAxis.Title.Text = "Дата/время"; for (int i = 0; i < len; i++)
            {
                list1.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][68]));
                list2.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][69]));
                list3.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][70]));

                // When work_type is not 2, list4 stays empty and column 71 is never read, so a
                // table without that column still plots.
                if (work_type == 2)
                { list4.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][71])); }
            }
            LineItem myCurve = gp1.AddCurve("Фаза А", list1, Color.Orange, SymbolType.Circle);
            LineItem myCurve2 = gp1.AddCurve("Фаза B", list2, Color.Green, SymbolType.Circle);
            LineItem myCurve3 = gp1.AddCurve("Фаза C", list3, Color.Red, SymbolType.Circle);

            

            // myCurve4 lives only inside this block because the curve exists only in this mode, so
            // its width is set here rather than with the others below.
            if (work_type == 2)
            { LineItem myCurve4 = gp1.AddCurve("Фаза N", list4, Color.Blue, SymbolType.Circle); myCurve4.Line.Width = 2.0F; }
            // Only gp1 gets a date scale, titles and a grid. gp2 and gp3 keep whatever titles and
            // scale settings an earlier chart left, but with no curves they draw empty.
            myCurve.Line.Width = 2.0F; myCurve2.Line.Width = 2.0F; myCurve3.Line.Width = 2.0F; gp1.XAxis.Type =
            AxisType.Date; gp1.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1])); gp1.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1])); gp1.YAxis.Title.Text = "Cos(φ)"; gp1.Title.Text = "Cos(φ)"; gp1.XAxis.MajorGrid.IsVisible = true; gp1.XAxis.MajorGrid.DashOn = 10; gp1.XAxis.MajorGrid.DashOff = 5; gp1.XAxis.MajorGrid.Color = Color.Green; gp1.YAxis.MajorGrid.Color = Color.Green; gp1.YAxis.MajorGrid.IsVisible = true; gp1.YAxis.MajorGrid.DashOn = 10; gp1.YAxis.MajorGrid.DashOff = 5; gp1.YAxis.MajorGrid.PenWidth = 1.0F;
            gp1.XAxis.MajorGrid.PenWidth = 1.0F; zedGraphControl1.AxisChange();
            // The emptied panes are still recomputed and repainted, so their old curves disappear
            // from the screen.
            zedGraphControl2.AxisChange();
            zedGraphControl3.AxisChange();
            zedGraphControl1.Invalidate();
            zedGraphControl2.Invalidate();
            zedGraphControl3.Invalidate();
        }



        /// <summary>
        /// Plots two series on the first pane, column 10 as K2U and column 12 as K2I; the K0 method
        /// reads the interleaved columns 11 and 13. The second and third panes are cleared and left
        /// empty.
        /// </summary>
        private void Zedgraf_K2(System.Data.DataTable
           dt, int startrow, int len)
        { GraphPane gp1 = zedGraphControl1.GraphPane; GraphPane gp2 = zedGraphControl2.GraphPane; GraphPane gp3 = zedGraphControl3.GraphPane;
            gp1.CurveList.Clear();
            gp2.CurveList.Clear();
            gp3.CurveList.Clear(); ZedGraph.PointPairList list1 = new ZedGraph.PointPairList(); ZedGraph.PointPairList list2 = new ZedGraph.PointPairList(); gp1.XAxis.Title.Text = "Дата/время";
            gp2.XAxis.Title.Text = "Дата/время"; gp3.XAxis.Title.Text = "Дата/время"; for (int i = 0; i < len; i++) { list1.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][10])); list2.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][12])); }
            LineItem myCurve = gp1.AddCurve("K2U", list1, Color.Orange, SymbolType.Circle);
            LineItem myCurve2 = gp1.AddCurve("K2I", list2, Color.Blue, SymbolType.Circle); myCurve.Line.Width = 2.0F; myCurve2.Line.Width = 2.0F; gp1.XAxis.Type =
            AxisType.Date; gp1.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1])); gp1.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1])); gp1.YAxis.Title.Text = "K2"; gp1.Title.Text = "Коэффициент несимметрии по обратной последовательности"; gp1.XAxis.MajorGrid.IsVisible = true; gp1.XAxis.MajorGrid.DashOn = 10; gp1.XAxis.MajorGrid.DashOff = 5;
            gp1.XAxis.MajorGrid.Color = Color.Green; gp1.YAxis.MajorGrid.Color = Color.Green; gp1.YAxis.MajorGrid.IsVisible = true; gp1.YAxis.MajorGrid.DashOn = 10; gp1.YAxis.MajorGrid.DashOff = 5; gp1.YAxis.MajorGrid.PenWidth = 1.0F;
            // All three controls are recomputed and repainted, including the two panes emptied
            // above.
            gp1.XAxis.MajorGrid.PenWidth = 1.0F; zedGraphControl1.AxisChange(); zedGraphControl2.AxisChange(); zedGraphControl3.AxisChange(); zedGraphControl1.Invalidate(); zedGraphControl2.Invalidate();
            zedGraphControl3.Invalidate();
        }
        /// <summary>
        /// Plots one series from column 14 on the first pane under the legend name K2U, converting
        /// each value from radians to degrees before plotting.
        /// </summary>
        private void Zedgraf_K2y(
           System.Data.DataTable dt, int startrow, int len)
        { GraphPane gp1 = zedGraphControl1.GraphPane; GraphPane gp2 = zedGraphControl2.GraphPane; GraphPane gp3 = zedGraphControl3.GraphPane;
            gp1.CurveList.Clear();
            gp2.CurveList.Clear();
            gp3.CurveList.Clear(); ZedGraph.PointPairList list1 = new ZedGraph.PointPairList(); gp1.XAxis.Title.Text = "Дата/время";
            // The value is multiplied by 180 and then divided by π in double arithmetic, so 0.5236
            // becomes 0.5236 × 180 / 3.14159 ≈ 30.0 degrees.
            gp2.XAxis.Title.Text = "Дата/время"; gp3.XAxis.Title.Text = "Дата/время"; for (int i = 0; i < len; i++) { list1.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][14]) * 180 / Math.PI); }
            LineItem myCurve = gp1.AddCurve("K2U", list1, Color.Orange, SymbolType.Circle); myCurve.Line.Width = 2.0F; gp1.XAxis.Type =
            AxisType.Date; gp1.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1])); gp1.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1])); gp1.YAxis.Title.Text = "Fi K2"; gp1.Title.Text = "Фазовый угол сдвига К2"; gp1.XAxis.MajorGrid.IsVisible = true; gp1.XAxis.MajorGrid.DashOn = 10; gp1.XAxis.MajorGrid.DashOff = 5;
            gp1.XAxis.MajorGrid.Color = Color.Green; gp1.YAxis.MajorGrid.Color = Color.Green; gp1.YAxis.MajorGrid.IsVisible = true; gp1.YAxis.MajorGrid.DashOn = 10; gp1.YAxis.MajorGrid.DashOff = 5; gp1.YAxis.MajorGrid.PenWidth = 1.0F;
            gp1.XAxis.MajorGrid.PenWidth = 1.0F; zedGraphControl1.AxisChange(); zedGraphControl2.AxisChange(); zedGraphControl3.AxisChange(); zedGraphControl1.Invalidate(); zedGraphControl2.Invalidate();
            zedGraphControl3.Invalidate();
        }
        /// <summary>
        /// Plots columns 11 and 13 on the first pane, the K0 counterparts of the K2 columns 10 and
        /// 12, under the legend entries K2U and K2I. The second and third panes are cleared and
        /// left empty, and the same row window rules apply.
        /// </summary>
        private void Zedgraf_K0(System.Data.DataTable
           dt, int startrow, int len)
        { GraphPane gp1 = zedGraphControl1.GraphPane; GraphPane gp2 = zedGraphControl2.GraphPane; GraphPane gp3 = zedGraphControl3.GraphPane;
            gp1.CurveList.Clear();
            gp2.CurveList.Clear();
            gp3.CurveList.Clear(); ZedGraph.PointPairList list1 = new ZedGraph.PointPairList(); ZedGraph.PointPairList list2 = new ZedGraph.PointPairList(); gp1.XAxis.Title.Text = "Дата/время";
            gp2.XAxis.Title.Text = "Дата/время";
            gp3.XAxis.Title.Text = "Дата/время";
            for (int i = 0; i < len; i++) { list1.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][11])); list2.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][13])); }
            LineItem myCurve = gp1.AddCurve("K2U", list1, Color.Orange, SymbolType.Circle);
            LineItem myCurve2 = gp1.AddCurve("K2I", list2, Color.Blue, SymbolType.Circle); myCurve.Line.Width = 2.0F; myCurve2.Line.Width = 2.0F; gp1.XAxis.Type =
            AxisType.Date; gp1.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1])); gp1.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1])); gp1.YAxis.Title.Text = "K0"; gp1.Title.Text = "Коэффициент несимметрии по нулевой последовательности"; gp1.XAxis.MajorGrid.IsVisible = true; gp1.XAxis.MajorGrid.DashOn = 10; gp1.XAxis.MajorGrid.DashOff = 5;
            gp1.XAxis.MajorGrid.Color = Color.Green; gp1.YAxis.MajorGrid.Color = Color.Green; gp1.YAxis.MajorGrid.IsVisible = true; gp1.YAxis.MajorGrid.DashOn = 10; gp1.YAxis.MajorGrid.DashOff = 5; gp1.YAxis.MajorGrid.PenWidth = 1.0F;
            gp1.XAxis.MajorGrid.PenWidth = 1.0F; zedGraphControl1.AxisChange(); zedGraphControl2.AxisChange(); zedGraphControl3.AxisChange(); zedGraphControl1.Invalidate(); zedGraphControl2.Invalidate();
            zedGraphControl3.Invalidate();
        }
    }
}
