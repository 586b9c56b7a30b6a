/*
 * Draws rows of a DataTable as line charts on the form's three ZedGraph controls, with one method
 * for each chart layout. Every method takes the same window of rows, startrow through startrow +
 * len - 1, and the table must hold all of them. Each one clears the curves of the panes it uses
 * and builds one PointPairList per plotted column. It then adds the lists as curves, fixes the X
 * range and styles dashed grids. It finishes by calling AxisChange and Invalidate on all three
 * controls. Zedgraf_minut plots against the timestamp in column 1 and reads the form's work_type
 * field, while the other three plot against the row index times a fixed step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.IO.Ports;
using System.Data;
using ZedGraph;

namespace Keeper_2._0
{
    public partial class MainForm : Form
    {
        #region grafick
        // Первый график

        private void Zedgraf_minut(DataTable dt, int startrow, int len)
        {
            // The panes belong to the controls and last between calls, so whatever this method
            // leaves on them stays until another method clears it.
            GraphPane myPane1 = zedGraphControl1.GraphPane;
            GraphPane myPane2 = zedGraphControl2.GraphPane;
            GraphPane myPane3 = zedGraphControl3.GraphPane;
            // Set the titles and axis labels
            myPane1.XAxis.Title.Text = "Дата/время";
            myPane2.XAxis.Title.Text = "Дата/время";
            myPane3.XAxis.Title.Text = "Дата/время";
            // Clearing first stops curves from an earlier call from piling up under the new ones,
            // because every call adds fresh LineItems.
            myPane1.CurveList.Clear();
            myPane2.CurveList.Clear();
            myPane3.CurveList.Clear();

            // One list per plotted series: three voltage phases plus neutral, three current phases
            // plus neutral, and active and reactive power. The two neutral lists stay empty unless
            // work_type is 2.
            PointPairList ListU1 = new PointPairList();
            PointPairList ListU2 = new PointPairList();
            PointPairList ListU3 = new PointPairList();
            PointPairList ListU4 = new PointPairList();
            PointPairList ListI1 = new PointPairList();
            PointPairList ListI2 = new PointPairList();
            PointPairList ListI3 = new PointPairList();
            PointPairList ListI4 = new PointPairList();
            PointPairList ListPe = new PointPairList();
            PointPairList ListQe = new PointPairList();

            // Row startrow + x is read for x from 0 to len - 1, so startrow + len must not exceed
            // dt.Rows.Count or the indexer throws.
            int x;
            // Наполняем массив точек.
            for (x = 0; x < len; x++)
            {
                ListU1.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + x][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + x][2]), 3));
                ListU2.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + x][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + x][3]), 3));
                ListU3.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + x][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + x][4]), 3));
                ListI1.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + x][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + x][6]), 3));
                ListI2.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + x][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + x][7]), 3));
                ListI3.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + x][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + x][8]), 3));
                // Columns 5 and 11 are read only in this branch, so when work_type is not 2 the
                // table does not need valid values in them.
                if (work_type == 2)
                {
                    // Column 5 feeds the voltage list and column 11 the current list, while
                    // columns 9 and 10 between them hold power.
                    ListU4.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + x][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + x][5]), 3));
                    ListI4.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + x][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + x][11]), 3));
                }
                ListPe.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + x][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + x][9]), 3));
                ListQe.Add(new XDate(Convert.ToDateTime(dt.Rows[startrow + x][1])), Math.Round(Convert.ToDouble(dt.Rows[startrow + x][10]), 3));
            }

            // Each phase keeps the same color on the voltage and current panes, orange for A,
            // green for B and red for C, so one legend reading holds for both.
            LineItem Curve1 = myPane1.AddCurve("Фаза A", ListU1, Color.Orange, SymbolType.Square);
            LineItem Curve2 = myPane1.AddCurve("Фаза B", ListU2, Color.Green, SymbolType.Square);
            LineItem Curve3 = myPane1.AddCurve("Фаза C", ListU3, Color.Red, SymbolType.Square);
            LineItem Curve5 = myPane2.AddCurve("Фаза A", ListI1, Color.Orange, SymbolType.Square);
            LineItem Curve6 = myPane2.AddCurve("Фаза B", ListI2, Color.Green, SymbolType.Square);
            LineItem Curve7 = myPane2.AddCurve("Фаза C", ListI3, Color.Red, SymbolType.Square);
            // Pane 3 gets only P (column 9) and Q (column 10), in the same orange and green used
            // for phases A and B.
            LineItem Curve8 = myPane3.AddCurve("P", ListPe, Color.Orange, SymbolType.Square);
            LineItem Curve9 = myPane3.AddCurve("Q", ListQe, Color.Green, SymbolType.Square);
            // The neutral curves are created after the three phases, so they come last in each
            // pane's legend. Their LineItems exist only inside this block, so their width is set
            // here and not in the shared list below.
            if (work_type == 2)
            {
                LineItem Curve10 = myPane2.AddCurve("Фаза N", ListI4, Color.Blue, SymbolType.Square);
                LineItem Curve4 = myPane1.AddCurve("Фаза N", ListU4, Color.Blue, SymbolType.Square);
                Curve10.Line.Width = 2.0F;
                Curve4.Line.Width = 2.0F;
            }

            // Widths are set after AddCurve because AddCurve returns the LineItem that owns the
            // Line to change.
            Curve1.Line.Width = 2.0F;
            Curve2.Line.Width = 2.0F;
            Curve3.Line.Width = 2.0F;
            Curve5.Line.Width = 2.0F;
            Curve6.Line.Width = 2.0F;
            Curve7.Line.Width = 2.0F;
            Curve8.Line.Width = 2.0F;
            Curve9.Line.Width = 2.0F;


            // A Date axis reads the XDate day counts as calendar times for its tick labels.
            myPane1.XAxis.Type = AxisType.Date;
            myPane2.XAxis.Type = AxisType.Date;
            myPane3.XAxis.Type = AxisType.Date;
            // The range runs exactly from the first row's time to the last row's time, with no
            // margin. This assumes rows are ordered by time; otherwise some points fall outside
            // the window. Setting Min and Max turns off ZedGraph's automatic bounds, so AxisChange
            // keeps them.
            myPane1.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1]));
            // The last row is startrow + len - 1, so at least one row is needed. With len 0 this
            // index falls one row before startrow.
            myPane1.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1]));
            myPane2.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1]));
            myPane2.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1]));
            myPane3.XAxis.Scale.Min = new XDate(Convert.ToDateTime(dt.Rows[startrow][1]));
            myPane3.XAxis.Scale.Max = new XDate(Convert.ToDateTime(dt.Rows[startrow + len - 1][1]));


            // The pane title and the Y axis title carry the same text, so both change together if
            // the units change.
            myPane1.YAxis.Title.Text = "Напряжение, В";
            myPane1.Title.Text = "Напряжение, В";
            myPane2.YAxis.Title.Text = "Ток, А";
            myPane2.Title.Text = "Ток, А";
            myPane3.YAxis.Title.Text = "Мощность";
            myPane3.Title.Text = "Мощность";

            // Show the x axis grid
            myPane1.XAxis.MajorGrid.IsVisible = true;

            // Make the grid lines dashed
            myPane1.XAxis.MajorGrid.DashOn = 10.0f;
            // The dash pattern is 10 units drawn, then 5 units blank. The same pattern is used on
            // every axis of every pane in this file.
            myPane1.XAxis.MajorGrid.DashOff = 5.0f;

            // Размещение сетки тока и напряжения.
            myPane1.XAxis.MajorGrid.Color = Color.Green;
            // Only pane 1 sets a color on its Y grid. Panes 2 and 3 set a color only on their X
            // grid and keep ZedGraph's default Y grid color.
            myPane1.YAxis.MajorGrid.Color = Color.Green;

            // Включение сетки для вертикальной оси.
            myPane1.YAxis.MajorGrid.IsVisible = true;

            // С пунктирной линией.
            myPane1.YAxis.MajorGrid.DashOn = 10.0F;
            myPane1.YAxis.MajorGrid.DashOff = 5.0F;

            // Размер сетки.
            myPane1.YAxis.MajorGrid.PenWidth = 1.0F;
            myPane1.XAxis.MajorGrid.PenWidth = 1.0F;

            // Show the x axis grid
            myPane2.XAxis.MajorGrid.IsVisible = true;

            // Make the grid lines dashed
            myPane2.XAxis.MajorGrid.DashOn = 10.0f;
            myPane2.XAxis.MajorGrid.DashOff = 5.0f;
            myPane2.XAxis.MajorGrid.Color = Color.Green;
            // Включение сетки для вертикальной оси.
            myPane2.YAxis.MajorGrid.IsVisible = true;

            // С пунктирной линией.
            myPane2.YAxis.MajorGrid.DashOn = 10.0F;
            myPane2.YAxis.MajorGrid.DashOff = 5.0F;

            // Размер сетки.
            myPane2.YAxis.MajorGrid.PenWidth = 1.0F;
            myPane2.XAxis.MajorGrid.PenWidth = 1.0F;


            // Show the x axis grid
            myPane3.XAxis.MajorGrid.IsVisible = true;

            // Make the grid lines dashed
            myPane3.XAxis.MajorGrid.DashOn = 10.0f;
            myPane3.XAxis.MajorGrid.DashOff = 5.0f;
            myPane3.XAxis.MajorGrid.Color = Color.Green;

            // Включение сетки для вертикальной оси.
            myPane3.YAxis.MajorGrid.IsVisible = true;

            // С пунктирной линией.
            myPane3.YAxis.MajorGrid.DashOn = 10.0F;
            myPane3.YAxis.MajorGrid.DashOff = 5.0F;

            // Размер сетки.
            myPane3.YAxis.MajorGrid.PenWidth = 1.0F;
            myPane3.XAxis.MajorGrid.PenWidth = 1.0F;



            // AxisChange recalculates tick spacing and the Y range from the new curves. It has to
            // run before the controls repaint, or the old scales would be drawn.
            zedGraphControl1.AxisChange();
            zedGraphControl2.AxisChange();
            zedGraphControl3.AxisChange();
            // Invalidate only queues a repaint, so the charts are redrawn on the next paint
            // message and not during this call.
            zedGraphControl1.Invalidate();
            zedGraphControl2.Invalidate();
            zedGraphControl3.Invalidate();
        }

        /// <summary>
        /// Plots three voltage columns (3, 4, 5) and three current columns (6, 7, 8) against
        /// elapsed seconds on panes 1 and 2. Row x is placed at 0.02 * x seconds.
        /// </summary>
        private void Zedgraf_pp(DataTable dt, int startrow, int len)
        {
            GraphPane myPane1 = zedGraphControl1.GraphPane;
            GraphPane myPane2 = zedGraphControl2.GraphPane;
            // Only panes 1 and 2 are cleared. Pane 3 keeps whatever an earlier call drew there,
            // and it is still recalculated and repainted at the end.
            myPane1.CurveList.Clear();
            myPane2.CurveList.Clear();

            // Set the titles and axis labels
            myPane1.XAxis.Title.Text = "Дата/время";
            // These date titles are replaced with seconds further down, so the final label is the
            // seconds one.
            myPane2.XAxis.Title.Text = "Дата/время";
            PointPairList ListU1 = new PointPairList();
            PointPairList ListU2 = new PointPairList();
            PointPairList ListU3 = new PointPairList();
            PointPairList ListI1 = new PointPairList();
            PointPairList ListI2 = new PointPairList();
            PointPairList ListI3 = new PointPairList();

            int x;
            for (x = 0; x < len; x++)
            {
                // The X value comes from the position in the window, not from a time column. For
                // example, x = 50 gives 1.0 s. Rows are taken to be evenly spaced, and startrow
                // maps to 0.
                ListU1.Add(0.02*x, Math.Round(Convert.ToDouble(dt.Rows[startrow + x][3]), 3));
                ListU2.Add(0.02*x, Math.Round(Convert.ToDouble(dt.Rows[startrow + x][4]), 3));
                ListU3.Add(0.02*x, Math.Round(Convert.ToDouble(dt.Rows[startrow + x][5]), 3));
                ListI1.Add(0.02 *x, Math.Round(Convert.ToDouble(dt.Rows[startrow + x][6]), 3));
                ListI2.Add(0.02 *x, Math.Round(Convert.ToDouble(dt.Rows[startrow + x][7]), 3));
                ListI3.Add(0.02 *x, Math.Round(Convert.ToDouble(dt.Rows[startrow + x][8]), 3));
            }

            LineItem Curve1 = myPane1.AddCurve("Фаза A", ListU1, Color.Orange, SymbolType.Square);
            LineItem Curve2 = myPane1.AddCurve("Фаза B", ListU2, Color.Green, SymbolType.Square);
            LineItem Curve3 = myPane1.AddCurve("Фаза C", ListU3, Color.Red, SymbolType.Square);
            LineItem Curve4 = myPane2.AddCurve("Фаза A", ListI1, Color.Orange, SymbolType.Square);
            LineItem Curve5 = myPane2.AddCurve("Фаза B", ListI2, Color.Green, SymbolType.Square);
            LineItem Curve6 = myPane2.AddCurve("Фаза C", ListI3, Color.Red, SymbolType.Square);

            Curve1.Line.Width = 2.0F;
            Curve2.Line.Width = 2.0F;
            Curve3.Line.Width = 2.0F;
            Curve4.Line.Width = 2.0F;
            Curve5.Line.Width = 2.0F;
            Curve6.Line.Width = 2.0F;


            // A linear axis is needed because the X values here are plain seconds, not XDate day
            // counts.
            myPane1.XAxis.Type = AxisType.Linear;
            myPane2.XAxis.Type = AxisType.Linear;
            myPane1.XAxis.Scale.Min = 0;
            // With a 0.02 s step, the 0 to 60 range holds rows x = 0 through 3000. Points from a
            // longer window fall past the right edge, and a shorter window leaves the right side
            // empty.
            myPane1.XAxis.Scale.Max = 60;
            myPane2.XAxis.Scale.Min = 0;
            myPane2.XAxis.Scale.Max = 60;
            myPane1.XAxis.Title.Text = "сек";
            myPane2.XAxis.Title.Text = "сек";

            // Set the Y axis labels
            myPane1.YAxis.Title.Text = "Напряжение";
            myPane1.Title.Text = "Напряжение, В";

            myPane2.YAxis.Title.Text = "Ток";
            myPane2.Title.Text = "Ток, А";


            // Show the x axis grid
            myPane1.XAxis.MajorGrid.IsVisible = true;
            // Make the grid lines dashed
            myPane1.XAxis.MajorGrid.DashOn = 10.0f;
            myPane1.XAxis.MajorGrid.DashOff = 5.0f;
            // Размещение сетки тока и напряжения.
            myPane1.XAxis.MajorGrid.Color = Color.Green;
            myPane1.YAxis.MajorGrid.Color = Color.Green;
            // Включение сетки для вертикальной оси.
            myPane1.YAxis.MajorGrid.IsVisible = true;
            // С пунктирной линией.
            myPane1.YAxis.MajorGrid.DashOn = 10.0F;
            myPane1.YAxis.MajorGrid.DashOff = 5.0F;
            // Размер сетки.
            myPane1.YAxis.MajorGrid.PenWidth = 1.0F;
            myPane1.XAxis.MajorGrid.PenWidth = 1.0F;

            // Show the x axis grid
            myPane2.XAxis.MajorGrid.IsVisible = true;
            // Make the grid lines dashed
            myPane2.XAxis.MajorGrid.DashOn = 10.0f;
            myPane2.XAxis.MajorGrid.DashOff = 5.0f;
            myPane2.XAxis.MajorGrid.Color = Color.Green;
            // Включение сетки для вертикальной оси.
            myPane2.YAxis.MajorGrid.IsVisible = true;
            // С пунктирной линией.
            myPane2.YAxis.MajorGrid.DashOn = 10.0F;
            myPane2.YAxis.MajorGrid.DashOff = 5.0F;
            // Размер сетки.
            myPane2.YAxis.MajorGrid.PenWidth = 1.0F;
            myPane2.XAxis.MajorGrid.PenWidth = 1.0F;
  


            // Pane 3 is recalculated and repainted even though this method never changes it.
            zedGraphControl1.AxisChange();
            zedGraphControl2.AxisChange();
            zedGraphControl3.AxisChange();
            zedGraphControl1.Invalidate();
            zedGraphControl2.Invalidate();
            zedGraphControl3.Invalidate();
        }

        /// <summary>
        /// Plots voltage columns 3, 4 and 5 on pane 1 only, against milliseconds with a step of
        /// 0.08 ms per row. Panes 2 and 3 are neither cleared nor changed.
        /// </summary>
        private void Zedgraf_imp(DataTable dt, int startrow, int len)
        {
            GraphPane myPane1 = zedGraphControl1.GraphPane;
            myPane1.CurveList.Clear();

            // Set the titles and axis labels
            PointPairList ListU1 = new PointPairList();
            PointPairList ListU2 = new PointPairList();
            PointPairList ListU3 = new PointPairList();
            // This date title is replaced with milliseconds after the range is set.
            myPane1.XAxis.Title.Text = "Дата/время";

            int x;
            for (x = 0; x < len; x++)
            {
                // Row x is placed at 0.08 * x ms. For example, x = 10 gives 0.8 ms.
                ListU1.Add(0.08 * x, Math.Round(Convert.ToDouble(dt.Rows[startrow + x][3]), 3));
                ListU2.Add(0.08 * x, Math.Round(Convert.ToDouble(dt.Rows[startrow + x][4]), 3));
                ListU3.Add(0.08 * x, Math.Round(Convert.ToDouble(dt.Rows[startrow + x][5]), 3));
            }

            LineItem Curve1 = myPane1.AddCurve("Фаза A", ListU1, Color.Orange, SymbolType.Square);
            LineItem Curve2 = myPane1.AddCurve("Фаза B", ListU2, Color.Green, SymbolType.Square);
            LineItem Curve3 = myPane1.AddCurve("Фаза C", ListU3, Color.Red, SymbolType.Square);

            Curve1.Line.Width = 2.0F;
            Curve2.Line.Width = 2.0F;
            Curve3.Line.Width = 2.0F;

            myPane1.XAxis.Type = AxisType.Linear;
            myPane1.XAxis.Scale.Min = 0;
            // 24.8 / 0.08 = 310, so the range shows rows x = 0 through 310, which is 311 points.
            // Rows beyond that fall outside the fixed range.
            myPane1.XAxis.Scale.Max = 24.8;
            myPane1.XAxis.Title.Text = "мс";


            // Set the Y axis labels
            myPane1.YAxis.Title.Text = "Напряжение";
            myPane1.Title.Text = "Напряжение, В";


            // Show the x axis grid
            myPane1.XAxis.MajorGrid.IsVisible = true;
            // Make the grid lines dashed
            myPane1.XAxis.MajorGrid.DashOn = 10.0f;
            myPane1.XAxis.MajorGrid.DashOff = 5.0f;
            // Размещение сетки тока и напряжения.
            myPane1.XAxis.MajorGrid.Color = Color.Green;
            myPane1.YAxis.MajorGrid.Color = Color.Green;
            // Включение сетки для вертикальной оси.
            myPane1.YAxis.MajorGrid.IsVisible = true;
            // С пунктирной линией.
            myPane1.YAxis.MajorGrid.DashOn = 10.0F;
            myPane1.YAxis.MajorGrid.DashOff = 5.0F;
            // Размер сетки.
            myPane1.YAxis.MajorGrid.PenWidth = 1.0F;
            myPane1.XAxis.MajorGrid.PenWidth = 1.0F;



            // Panes 2 and 3 are repainted with whatever they already hold.
            zedGraphControl1.AxisChange();
            zedGraphControl2.AxisChange();
            zedGraphControl3.AxisChange();
            zedGraphControl1.Invalidate();
            zedGraphControl2.Invalidate();
            zedGraphControl3.Invalidate();
        }

        /// <summary>
        /// Plots voltage columns 3, 4, 5 and current columns 6, 7, 8 on panes 1 and 2, against
        /// milliseconds with a step of 0.3 ms per row. This is the same layout as Zedgraf_pp with a
        /// different time step and range. Pane 3 is left as it was.
        /// </summary>
        private void Zedgraf_osc(DataTable dt, int startrow, int len)
        {
            GraphPane myPane1 = zedGraphControl1.GraphPane;
            GraphPane myPane2 = zedGraphControl2.GraphPane;
            myPane1.CurveList.Clear();
            myPane2.CurveList.Clear();
            // Set the titles and axis labels
            PointPairList ListU1 = new PointPairList();
            PointPairList ListU2 = new PointPairList();
            PointPairList ListU3 = new PointPairList();
            PointPairList ListI1 = new PointPairList();
            PointPairList ListI2 = new PointPairList();
            PointPairList ListI3 = new PointPairList();

            myPane1.XAxis.Title.Text = "Дата/время";
            myPane2.XAxis.Title.Text = "Дата/время";


            int x;
            // Наполняем массив точек.
            for (x = 0; x < len; x++)
            {
                // Row x is placed at 0.3 * x ms. For example, x = 100 gives 30 ms.
                ListU1.Add(0.3 * x, Math.Round(Convert.ToDouble(dt.Rows[startrow + x][3]), 3));
                ListU2.Add(0.3 * x, Math.Round(Convert.ToDouble(dt.Rows[startrow + x][4]), 3));
                ListU3.Add(0.3 * x, Math.Round(Convert.ToDouble(dt.Rows[startrow + x][5]), 3));
                ListI1.Add(0.3 * x, Math.Round(Convert.ToDouble(dt.Rows[startrow + x][6]), 3));
                ListI2.Add(0.3 * x, Math.Round(Convert.ToDouble(dt.Rows[startrow + x][7]), 3));
                ListI3.Add(0.3 * x, Math.Round(Convert.ToDouble(dt.Rows[startrow + x][8]), 3));
            }

            LineItem Curve1 = myPane1.AddCurve("Фаза A", ListU1, Color.Orange, SymbolType.Square);
            LineItem Curve2 = myPane1.AddCurve("Фаза B", ListU2, Color.Green, SymbolType.Square);
            LineItem Curve3 = myPane1.AddCurve("Фаза C", ListU3, Color.Red, SymbolType.Square);
            LineItem Curve4 = myPane2.AddCurve("Фаза A", ListI1, Color.Orange, SymbolType.Square);
            LineItem Curve5 = myPane2.AddCurve("Фаза B", ListI2, Color.Green, SymbolType.Square);
            LineItem Curve6 = myPane2.AddCurve("Фаза C", ListI3, Color.Red, SymbolType.Square);

            Curve1.Line.Width = 2.0F;
            Curve2.Line.Width = 2.0F;
            Curve3.Line.Width = 2.0F;
            Curve4.Line.Width = 2.0F;
            Curve5.Line.Width = 2.0F;
            Curve6.Line.Width = 2.0F;


            myPane1.XAxis.Type = AxisType.Linear;
            myPane2.XAxis.Type = AxisType.Linear;
            myPane1.XAxis.Scale.Min = 0;
            // 1200 / 0.3 = 4000, so rows x = 0 through 4000, which is 4001 points, fill the 0 to
            // 1200 ms range on both panes.
            myPane1.XAxis.Scale.Max = 1200;
            myPane2.XAxis.Scale.Min = 0;
            myPane2.XAxis.Scale.Max = 1200;

            myPane1.XAxis.Title.Text = "мс";
            myPane2.XAxis.Title.Text = "мс";

            // Set the Y axis labels
            myPane1.YAxis.Title.Text = "Напряжение";
            myPane1.Title.Text = "Напряжение, В";

            myPane2.YAxis.Title.Text = "Ток";
            myPane2.Title.Text = "Ток, А";

            // Show the x axis grid
            myPane1.XAxis.MajorGrid.IsVisible = true;
            // Make the grid lines dashed
            myPane1.XAxis.MajorGrid.DashOn = 10.0f;
            myPane1.XAxis.MajorGrid.DashOff = 5.0f;
            // Размещение сетки тока и напряжения.
            myPane1.XAxis.MajorGrid.Color = Color.Green;
            myPane1.YAxis.MajorGrid.Color = Color.Green;
            // Включение сетки для вертикальной оси.
            myPane1.YAxis.MajorGrid.IsVisible = true;
            // С пунктирной линией.
            myPane1.YAxis.MajorGrid.DashOn = 10.0F;
            myPane1.YAxis.MajorGrid.DashOff = 5.0F;
            // Размер сетки.
            myPane1.YAxis.MajorGrid.PenWidth = 1.0F;
            myPane1.XAxis.MajorGrid.PenWidth = 1.0F;

            // Show the x axis grid
            myPane2.XAxis.MajorGrid.IsVisible = true;
            // Make the grid lines dashed
            myPane2.XAxis.MajorGrid.DashOn = 10.0f;
            myPane2.XAxis.MajorGrid.DashOff = 5.0f;
            myPane2.XAxis.MajorGrid.Color = Color.Green;
            // Включение сетки для вертикальной оси.
            myPane2.YAxis.MajorGrid.IsVisible = true;
            // С пунктирной линией.
            myPane2.YAxis.MajorGrid.DashOn = 10.0F;
            myPane2.YAxis.MajorGrid.DashOff = 5.0F;
            // Размер сетки.
            myPane2.YAxis.MajorGrid.PenWidth = 1.0F;
            myPane2.XAxis.MajorGrid.PenWidth = 1.0F;



            // All three controls are recalculated so that panes 1 and 2 pick up the new curves.
            // Pane 3 is refreshed with its earlier content.
            zedGraphControl1.AxisChange();
            zedGraphControl2.AxisChange();
            zedGraphControl3.AxisChange();

            zedGraphControl1.Invalidate();
            zedGraphControl2.Invalidate();
            zedGraphControl3.Invalidate();
        }
          #endregion
		}  
}
