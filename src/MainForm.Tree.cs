/*
 * Builds a tree of measurement periods for the device picked in the toolbar combo box. It reads
 * the device type and number from the combo text, queries the joined device and state rows in time
 * order, and pairs each opening type 2 row with the following type 3 row. One root node is added
 * per period, then the first node is selected and the split container is shown.
 */
using System;
using System.Windows.Forms;
using ZedGraph;
using System.Data.SqlServerCe;
using System.Data;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using DataTable = System.Data.DataTable;		   


namespace Keeper_2._0
{
    public partial class MainForm : Form 
    {
        //Создание дерева вкладок
        private void TreeView_construction()
        {
            treeView1.ImageList = myiml;
            treeView1.ImageIndex = 1;
            treeView1.Nodes.Clear();
            splitContainer1.Visible = false;
            nSelectDevInd = toolStripComboBox1.SelectedIndex;
            // Tokens at index 1 and 3 must be decimal numbers, or the conversions throw.
            string[] deviceString = toolStripComboBox1.Text.Split(' ', '.');
            int i = Convert.ToInt32(deviceString[1], 10);
            int n = Convert.ToInt32(deviceString[3], 10);
            work_type = i;
            string str = "";
            str = "SELECT distinct dbIns_dev.ins_nom, dbIns_sost.date_time, dbIns_sost.type, dbIns_sost.a1, dbIns_sost.a2, dbIns_sost.a3 " +
            "FROM dbIns_dev, dbIns_sost " +
            "WHERE dbIns_dev.dev_num = " + n + " " +
            "AND dbIns_dev.dev_type = " + i + " " +
            "AND dbIns_dev.ins_nom = dbIns_sost.ins_nom " +
            " ORDER BY dbIns_sost.date_time ";
            cmd.CommandText = str;

            DataTable table = new DataTable();
            dataAdapter.Fill(table); 
            int j = 0;
            // Sized to the row count as an upper bound, since every period needs its own start
            // row.
            string[,] arh_dates = new string[2, table.Rows.Count];
            if (table.Rows.Count == 0)
            {
                // With no rows, the method leaves the tree empty and the split container hidden.
                return;
            }

            dbid = (int)table.Rows[0][0];
            bool arh_open = false;

            foreach (DataRow rows in table.Rows)
            {

                // A type 2 row opens a period only when none is open, so repeated starts keep the
                // first start time.
                if (Convert.ToInt32(rows[2]) == 2 && arh_open == false)
                {
                    arh_dates[0, j] = rows[1].ToString();
                    arh_dates[1, j] = "";
                    j++;
                    arh_open = true;
                }
                else if (Convert.ToInt32(rows[2]) == 3)
                {
                    // A later type 3 row that comes before the next start overwrites this end
                    // time.
                    arh_dates[1, j - 1] = rows[1].ToString();
                    arh_open = false;
                }
            }




            tnd = new TreeNode[j];

            for (int i1 = 0; i1 < j; i1++)
            {
                // TrimEnd removes the trailing space, so an unclosed period reads as "start -".
                tnd[i1] = new TreeNode((arh_dates[0, i1] + " - " + arh_dates[1, i1]).TrimEnd());//без конца измерения: "начало -"
                treeView1.Nodes.Add(tnd[i1]);


            }

            // Rows that contain no type 2 start leave the split container hidden.
            if (treeView1.Nodes.Count > 0)
            {
                treeView1.SelectedNode = tnd[0];
                treeView1.Update();
                splitContainer1.Visible = true;

            }



        }

    }
}
