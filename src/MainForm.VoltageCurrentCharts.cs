/*
 * Draws time-series charts of per-row measurements from a DataTable onto three ZedGraph controls
 * that the form's three methods here all share. Each method clears every curve on all three panes,
 * walks rows startrow through startrow+len-1, uses column 1 as the X timestamp and fixed numeric
 * columns as Y values, then sets titles, date-axis limits and a dashed green grid. The panes keep
 * their settings between calls, so a property one method sets and another does not reset, such as
 * the F3 tick format, carries over to the next chart. Each method ends with AxisChange followed by
 * Invalidate on all three controls, so the new scales are computed before the repaint.
 */
using System;
using System.Windows.Forms;
using ZedGraph;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Drawing;


using ExcelLibrary;
using System.Security;


namespace Keeper_2._0
{
    using Point = System.Drawing.Point;

    public partial class MainForm : Form
    {
        /// <summary>
        /// Plots one δU(+) series per pane, with columns 64, 77 and 90 going to panes 1, 2 and 3,
        /// so the phase columns are 13 apart. sh picks the title set: 1 gives phase names A, B and
        /// C, and any other value gives line names AB, BC and CA. len must be at least 1 and the
        /// range must lie inside dt, because rows startrow through startrow+len-1 are indexed
        /// directly.
        /// </summary>
        void Zedgraf_dU_plus(int sh, DataTable dt, int startrow, int len)
        {
            GraphPane myPane1 = zedGraphControl1.GraphPane;
            GraphPane myPane2 = zedGraphControl2.GraphPane;
            GraphPane myPane3 = zedGraphControl3.GraphPane;

            // Clearing first is what lets the panes be reused; without it, curves from the
            // previous chart would stay drawn beside the new ones.
            myPane1.CurveList.Clear();
            myPane2.CurveList.Clear();
            myPane3.CurveList.Clear();

            PointPairList list1 = new PointPairList();
            PointPairList list2 = new PointPairList();
            PointPairList list3 = new PointPairList();

            // Three-decimal tick labels match the rounding applied to the values below. Zedgraf_U
            // and Zedgraf_I do not set this, so it stays on the panes after this call.
            myPane1.YAxis.Scale.Format = "F3";
            myPane2.YAxis.Scale.Format = "F3";
            myPane3.YAxis.Scale.Format = "F3";

            myPane1.XAxis.Title.Text = "Дата/время";
            myPane2.XAxis.Title.Text = "Дата/время";
            myPane3.XAxis.Title.Text = "Дата/время";

            // Each iteration wraps the column 1 timestamp in XDate, which stores the DateTime as a
            // double that a Date axis can read. A DBNull or non-numeric cell makes Convert throw,
            // which ends the redraw with the curve lists already cleared. Values are rounded to
            // three places, so 2.34567 becomes 2.346.
            for (int i = 0; i < len; i++)
            {
                list1.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + i][64]), 3));
                list2.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + i][77]), 3));
                list3.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + i][90]), 3));
            }

            LineItem myCurve1 = myPane1.AddCurve("δU(+), %", list1, Color.Orange, SymbolType.Diamond);
            LineItem myCurve2 = myPane2.AddCurve("δU(+), %", list2, Color.Orange, SymbolType.Diamond);
            LineItem myCurve3 = myPane3.AddCurve("δU(+), %", list3, Color.Orange, SymbolType.Diamond);

            myCurve1.Line.Width = 2.0F;
            myCurve2.Line.Width = 2.0F;
            myCurve3.Line.Width = 2.0F;

            // Without the Date type, the X values would be labelled as raw numbers rather than
            // dates.
            myPane1.XAxis.Type = AxisType.Date;
            myPane2.XAxis.Type = AxisType.Date;
            myPane3.XAxis.Type = AxisType.Date;

            // The axis span is set to the first and last timestamps of the range instead of being
            // left to auto-scaling, so it covers the data correctly only when the rows are in time
            // order. When len is 1, both limits are the same instant.
            myPane1.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1]));
            myPane1.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1]));
            myPane2.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1]));
            myPane2.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1]));
            myPane3.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1]));
            myPane3.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1]));
            string st1 = ""; string st2 = ""; string st3 = "";
            // Only sh == 1 selects phase names; every other value, including 0 and 2, selects
            // line-pair names.
            if (sh == 1)
            {
                st1 = "Положительное отклонение напряжения, фаза A";
                st2 = "Положительное отклонение напряжения, фаза B";
                st3 = "Положительное отклонение напряжения, фаза C";
            }
            else
            {
                st1 = "Положительное отклонение напряжения, фаза AB";
                st2 = "Положительное отклонение напряжения, фаза BC";
                st3 = "Положительное отклонение напряжения, фаза CA";
            }
            myPane1.YAxis.Title.Text = "δU(+), %";
            myPane1.Title.Text = st1;
            myPane2.YAxis.Title.Text = "δU(+), %";
            myPane2.Title.Text = st2;
            myPane3.YAxis.Title.Text = "δU(+), %";
            myPane3.Title.Text = st3;

            // The grid on both axes is drawn as dashes of 10 units on and 5 off, in green, one pen
            // width wide.
            myPane1.XAxis.MajorGrid.IsVisible = true;
            myPane1.XAxis.MajorGrid.DashOn = 10;
            myPane1.XAxis.MajorGrid.DashOff = 5;
            myPane1.XAxis.MajorGrid.Color = Color.Green;
            myPane1.YAxis.MajorGrid.Color = Color.Green;
            myPane1.YAxis.MajorGrid.IsVisible = true;
            myPane1.YAxis.MajorGrid.DashOn = 10;
            myPane1.YAxis.MajorGrid.DashOff = 5;
            myPane1.YAxis.MajorGrid.PenWidth = 1;
            myPane1.XAxis.MajorGrid.PenWidth = 1;

            myPane2.XAxis.MajorGrid.IsVisible = true;
            myPane2.XAxis.MajorGrid.DashOn = 10;
            myPane2.XAxis.MajorGrid.DashOff = 5;
            myPane2.XAxis.MajorGrid.Color = Color.Green;
            myPane2.YAxis.MajorGrid.IsVisible = true;
            myPane2.YAxis.MajorGrid.DashOn = 10;
            myPane2.YAxis.MajorGrid.DashOff = 5;
            myPane2.YAxis.MajorGrid.PenWidth = 1;
            myPane2.XAxis.MajorGrid.PenWidth = 1;

            myPane3.XAxis.MajorGrid.IsVisible = true;
            myPane3.XAxis.MajorGrid.DashOn = 10;
            myPane3.XAxis.MajorGrid.DashOff = 5;
            myPane3.XAxis.MajorGrid.Color = Color.Green;
            myPane3.YAxis.MajorGrid.IsVisible = true;
            myPane3.YAxis.MajorGrid.DashOn = 10;
            myPane3.YAxis.MajorGrid.DashOff = 5;
            myPane3.YAxis.MajorGrid.PenWidth = 1;
            myPane3.YAxis.MajorGrid.PenWidth = 1;

            // AxisChange recomputes the scales from the new curves and has to run before
            // Invalidate, which only schedules the repaint.
            this.zedGraphControl1.AxisChange();
            this.zedGraphControl2.AxisChange();
            this.zedGraphControl3.AxisChange();
            this.zedGraphControl1.Invalidate();
            this.zedGraphControl2.Invalidate();
            this.zedGraphControl3.Invalidate();
        }

        /// <summary>
        /// Draws all voltage curves into pane 1 only. Panes 2 and 3 are cleared and given an X
        /// title but get no curves, so their own titles and axis limits stay as the previous chart
        /// left them. The parameter order differs from Zedgraf_dU_plus: the table comes first and
        /// sh comes last. The values are not rounded here.
        /// </summary>
        void Zedgraf_U(DataTable dt, int startrow, int len, int sh)
        {
            GraphPane myPane1 = zedGraphControl1.GraphPane;
            GraphPane myPane2 = zedGraphControl2.GraphPane;
            GraphPane myPane3 = zedGraphControl3.GraphPane;

            myPane1.CurveList.Clear();
            myPane2.CurveList.Clear();
            myPane3.CurveList.Clear();

            PointPairList list1 = new PointPairList();
            PointPairList list2 = new PointPairList();
            PointPairList list3 = new PointPairList();
            PointPairList list4 = new PointPairList();


            myPane1.XAxis.Title.Text = "Дата/время";
            myPane2.XAxis.Title.Text = "Дата/время";
            myPane3.XAxis.Title.Text = "Дата/время";

            // Column 44 is always read. Columns 45 and 46 are read only when sh is not 0, and
            // column 47 only when, in addition, the form field work_type is 2. When sh is 0, list2
            // and list3 stay empty, but their curves are still added below, so they appear in the
            // legend with no points.
            for (int i = 0; i < len; i++)
            {
                list1.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][44]));
                if (sh != 0)
                {
                    list2.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][45]));
                    list3.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][46]));
                    if (work_type == 2)
                        list4.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Convert.ToDouble(dt.Rows[startrow + i][47]));
                }
            }

            LineItem myCurve1 = myPane1.AddCurve("Ua, В", list1, Color.Orange, SymbolType.Diamond);
            LineItem myCurve2 = myPane1.AddCurve("Ub, B", list2, Color.Green, SymbolType.Diamond);
            LineItem myCurve3 = myPane1.AddCurve("Uc, B", list3, Color.Red, SymbolType.Diamond);
            // With work_type 2, a fourth curve from column 47 is added. If sh is 0 at the same
            // time, list4 is empty as well.
            if (work_type == 2)
            {
                LineItem myCurve4 = myPane1.AddCurve("Un, B", list4, Color.Blue, SymbolType.Diamond);
                myCurve4.Line.Width = 2.0F;
            }
            // Only sh 2 relabels the three curves as line-to-line voltages; sh 1 keeps the Ua, Ub
            // and Uc labels.
            if (sh == 2)
            {
                myCurve1.Label.Text = "Uab, В";
                myCurve2.Label.Text = "Ubc, В";
                myCurve3.Label.Text = "Uca, В";
            }
            myCurve1.Line.Width = 2.0F;
            myCurve2.Line.Width = 2.0F;
            myCurve3.Line.Width = 2.0F;


            // Only pane 1 gets a Date axis and fixed limits here, since it is the only pane
            // holding data.
            myPane1.XAxis.Type = AxisType.Date;

            // Like the other methods, the limits come from the first and last rows of the range,
            // so len must be at least 1.
            myPane1.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1]));
            myPane1.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1]));

            myPane1.YAxis.Title.Text = "Напряжение, В";
            myPane1.Title.Text = "Напряжение, В";

            // The grid style matches the other charts but is applied to pane 1 alone.
            myPane1.XAxis.MajorGrid.IsVisible = true;
            myPane1.XAxis.MajorGrid.DashOn = 10;
            myPane1.XAxis.MajorGrid.DashOff = 5;
            myPane1.XAxis.MajorGrid.Color = Color.Green;
            myPane1.YAxis.MajorGrid.Color = Color.Green;
            myPane1.YAxis.MajorGrid.IsVisible = true;
            myPane1.YAxis.MajorGrid.DashOn = 10;
            myPane1.YAxis.MajorGrid.DashOff = 5;
            myPane1.YAxis.MajorGrid.PenWidth = 1;
            myPane1.XAxis.MajorGrid.PenWidth = 1;

            // All three controls are recomputed and repainted, so the emptied panes 2 and 3 also
            // redraw without their old curves.
            this.zedGraphControl1.AxisChange();
            this.zedGraphControl2.AxisChange();
            this.zedGraphControl3.AxisChange();
            this.zedGraphControl1.Invalidate();
            this.zedGraphControl2.Invalidate();
            this.zedGraphControl3.Invalidate();
        }

        /// <summary>
        /// Plots current for the three phases, one pane each, with three curves per pane labelled
        /// max, min and cp. The column groups are 70–72, 83–85 and 96–98, again 13 apart per phase.
        /// Unlike Zedgraf_U, it has no sh switch and always fills all three panes.
        /// </summary>
        void Zedgraf_I(DataTable dt, int startrow, int len)
        {
            GraphPane myPane1 = zedGraphControl1.GraphPane;
            GraphPane myPane2 = zedGraphControl2.GraphPane;
            GraphPane myPane3 = zedGraphControl3.GraphPane;

            myPane1.CurveList.Clear();
            myPane2.CurveList.Clear();
            myPane3.CurveList.Clear();

            PointPairList list1 = new PointPairList();
            PointPairList list2 = new PointPairList();
            PointPairList list3 = new PointPairList();
            PointPairList list4 = new PointPairList();
            PointPairList list7 = new PointPairList();
            PointPairList list8 = new PointPairList();
            PointPairList list9 = new PointPairList();
            PointPairList list10 = new PointPairList();
            PointPairList list11 = new PointPairList();


            myPane1.XAxis.Title.Text = "Дата/время";
            myPane2.XAxis.Title.Text = "Дата/время";
            myPane3.XAxis.Title.Text = "Дата/время";

            // All nine series share the timestamp from column 1 and are rounded to three places.
            // Within each phase group, the first, second and third columns feed the max, min and
            // cp curves in that order.
            for (int i = 0; i < len; i++)
            {
                list1.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + i][70]), 3));
                list2.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + i][71]), 3));
                list3.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + i][72]), 3));
                list4.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + i][83]), 3));
                list7.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + i][84]), 3));
                list8.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + i][85]), 3));
                list9.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + i][96]), 3));
                list10.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + i][97]), 3));
                list11.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + i][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + i][98]), 3));
            }

            LineItem myCurve1 = myPane1.AddCurve("max, A", list1, Color.Orange, SymbolType.Diamond);
            LineItem myCurve2 = myPane1.AddCurve("min, A", list2, Color.Red, SymbolType.Diamond);
            LineItem myCurve3 = myPane1.AddCurve("cp, A", list3, Color.Blue, SymbolType.Diamond);

            // Pane 2 takes list4, list7 and list8 from columns 83–85, and pane 3 takes
            // list9–list11 from columns 96–98. The curve variable numbers do not follow pane
            // order.
            LineItem myCurve7 = myPane2.AddCurve("max, A", list4, Color.Orange, SymbolType.Diamond);
            LineItem myCurve8 = myPane2.AddCurve("min, A", list7, Color.Red, SymbolType.Diamond);
            LineItem myCurve9 = myPane2.AddCurve("cp, A", list8, Color.Blue, SymbolType.Diamond);

            LineItem myCurve4 = myPane3.AddCurve("max, A", list9, Color.Orange, SymbolType.Diamond);
            LineItem myCurve5 = myPane3.AddCurve("min, A", list10, Color.Red, SymbolType.Diamond);
            LineItem myCurve6 = myPane3.AddCurve("cp, A", list11, Color.Blue, SymbolType.Diamond);
            myCurve1.Line.Width = 2.0F;
            myCurve2.Line.Width = 2.0F;
            myCurve3.Line.Width = 2.0F;

            myCurve7.Line.Width = 2.0F;
            myCurve8.Line.Width = 2.0F;
            myCurve9.Line.Width = 2.0F;

            myCurve4.Line.Width = 2.0F;
            myCurve5.Line.Width = 2.0F;
            myCurve6.Line.Width = 2.0F;

            myPane1.XAxis.Type = AxisType.Date;
            myPane2.XAxis.Type = AxisType.Date;
            myPane3.XAxis.Type = AxisType.Date;

            // All three panes get the same time span, taken from the first and last rows of the
            // range.
            myPane1.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1]));
            myPane1.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1]));
            myPane2.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1]));
            myPane2.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1]));
            myPane3.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1]));
            myPane3.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1]));

            // Each pane's title names the phase whose column group it plots: A for 70–72, B for
            // 83–85 and C for 96–98.
            myPane1.YAxis.Title.Text = "I, A";
            myPane1.Title.Text = "Ток, фаза A";
            myPane2.YAxis.Title.Text = "I, A";
            myPane2.Title.Text = "Ток, фаза B";
            myPane3.YAxis.Title.Text = "I, A";
            myPane3.Title.Text = "Ток, фаза C";

            myPane1.XAxis.MajorGrid.IsVisible = true;
            myPane1.XAxis.MajorGrid.DashOn = 10;
            myPane1.XAxis.MajorGrid.DashOff = 5;
            myPane1.XAxis.MajorGrid.Color = Color.Green;
            myPane1.YAxis.MajorGrid.Color = Color.Green;
            myPane1.YAxis.MajorGrid.IsVisible = true;
            myPane1.YAxis.MajorGrid.DashOn = 10;
            myPane1.YAxis.MajorGrid.DashOff = 5;
            myPane1.YAxis.MajorGrid.PenWidth = 1;
            myPane1.XAxis.MajorGrid.PenWidth = 1;

            myPane2.XAxis.MajorGrid.IsVisible = true;
            myPane2.XAxis.MajorGrid.DashOn = 10;
            myPane2.XAxis.MajorGrid.DashOff = 5;
            myPane2.XAxis.MajorGrid.Color = Color.Green;
            myPane2.YAxis.MajorGrid.IsVisible = true;
            myPane2.YAxis.MajorGrid.DashOn = 10;
            myPane2.YAxis.MajorGrid.DashOff = 5;
            myPane2.YAxis.MajorGrid.PenWidth = 1;
            myPane2.XAxis.MajorGrid.PenWidth = 1;

            myPane3.XAxis.MajorGrid.IsVisible = true;
            myPane3.XAxis.MajorGrid.DashOn = 10;
            myPane3.XAxis.MajorGrid.DashOff = 5;
            myPane3.XAxis.MajorGrid.Color = Color.Green;
            myPane3.YAxis.MajorGrid.IsVisible = true;
            myPane3.YAxis.MajorGrid.DashOn = 10;
            myPane3.YAxis.MajorGrid.DashOff = 5;
            myPane3.YAxis.MajorGrid.PenWidth = 1;
            myPane3.YAxis.MajorGrid.PenWidth = 1;

            // Scales are recomputed before the repaint, as in the other two methods.
            this.zedGraphControl1.AxisChange();
            this.zedGraphControl2.AxisChange();
            this.zedGraphControl3.AxisChange();
            this.zedGraphControl1.Invalidate();
            this.zedGraphControl2.Invalidate();
            this.zedGraphControl3.Invalidate();
        }
    }
}
