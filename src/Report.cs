/*
 * Shows a local report in a report viewer form, built from values passed to the constructor and
 * fields read from wordForm. The constructor stores the data and registers a subreport handler.
 * When the form loads, Report_Load binds the main list, fills the report parameters and renders
 * the report in print layout. Each time the report engine needs a subreport, SubreportLoad picks
 * one ReportDataClass entry by a 1-based index parameter and supplies its Harm list as that
 * subreport's data.
 */
using System.Collections.Generic;
using Microsoft.Reporting.WinForms;

namespace Keeper_2._0
{
    public partial class Report : System.Windows.Forms.Form
    {
        List<ReportDataClass> reportData;
        string[] rez;
        bool week;
        string[] device;
        /// <summary>
        /// week is stored inverted, so passing true makes the weekInterval parameter "False". dev
        /// must hold at least four entries and result at least six, because Report_Load indexes
        /// them directly.
        /// </summary>
        public Report(string[] result, bool week, List<ReportDataClass> data, string []dev)
        {
            InitializeComponent();       
            device = dev;
            reportData = data;
            rez = result;
            this.week = !week;            
            // The handler must be attached before rendering; without it, subreports get no data
            // source.
            reportViewer1.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(SubreportLoad);       
        }
        private void SubreportLoad(object sender, SubreportProcessingEventArgs e)
        {
            // The subreport passes a 1-based position, so "3" selects reportData[2]. A non-numeric
            // value or an index outside the list throws.
            int index = int.Parse(e.Parameters[0].Values[0]) - 1;
            List<harm> lt = reportData[index].Harm;
            // The name must match the data set that the subreport definition expects.
            e.DataSources.Add(new ReportDataSource("DataSet1", lt));
        }

        private void Report_Load(object sender, System.EventArgs e)
        {
            List<ReportParameter> para = new List<ReportParameter>();
            ReportDataClassBindingSource.DataSource = reportData;                       
            para.Add(new ReportParameter("nompr", wordForm.nompr, true));
            // perizm is expected as "start-end": "10-20" gives start "10" and end "20". Text
            // without a dash makes the [1] access throw, and any pieces after a second dash are
            // dropped.
            para.Add(new ReportParameter("perizm_start", wordForm.perizm.Split('-')[0], true));
            para.Add(new ReportParameter("perizm_end", wordForm.perizm.Split('-')[1], true));
            para.Add(new ReportParameter("orgkr", wordForm.orgkr, true));
            para.Add(new ReportParameter("orgpoln", wordForm.orgpoln, true));
            para.Add(new ReportParameter("orgryk", wordForm.orgryk, true));
            para.Add(new ReportParameter("orgad", wordForm.orgad, true));
            para.Add(new ReportParameter("akknom", wordForm.akknom, true));
            para.Add(new ReportParameter("akkwho", wordForm.akkwho, true));
            para.Add(new ReportParameter("akkdo", wordForm.akkdo, true));
            para.Add(new ReportParameter("zakname", wordForm.zakname, true));
            para.Add(new ReportParameter("zakad", wordForm.zakad, true));
            para.Add(new ReportParameter("pkmest", wordForm.pkmest, true));
            para.Add(new ReportParameter("pkad", wordForm.pkad, true));
            para.Add(new ReportParameter("pkcp", wordForm.pkcp, true));
            para.Add(new ReportParameter("yst1", wordForm.yst1, true));
            para.Add(new ReportParameter("yst2", wordForm.yst2, true));
            para.Add(new ReportParameter("ysp1", wordForm.ysp1, true));
            para.Add(new ReportParameter("ysp2", wordForm.ysp2, true));
            para.Add(new ReportParameter("ysh1", wordForm.ysh1, true));
            para.Add(new ReportParameter("ysh2", wordForm.ysh2, true));
            para.Add(new ReportParameter("ysu1", wordForm.ysu1, true));
            para.Add(new ReportParameter("ysu2", wordForm.ysu2, true));
            para.Add(new ReportParameter("ysf1", wordForm.ysf1, true));
            para.Add(new ReportParameter("ysf2", wordForm.ysf2, true));
            para.Add(new ReportParameter("dgnv1", wordForm.dgnv1, true));
            para.Add(new ReportParameter("dgnv2", wordForm.dgnv2, true));
            para.Add(new ReportParameter("dgnn1", wordForm.dgnn1, true));
            para.Add(new ReportParameter("dgnn2", wordForm.dgnn2, true));
            para.Add(new ReportParameter("dgnvm1", wordForm.dgnvm1, true));
            para.Add(new ReportParameter("dgnvm2", wordForm.dgnvm2, true));

            para.Add(new ReportParameter("dgnnm1", wordForm.dgnnm1, true));
            para.Add(new ReportParameter("dgnnm2", wordForm.dgnnm2, true));            
            
            // Joins the first two device entries with a dot, so {"A","1",x,"77"} gives type "A.1"
            // and number "77"; device[2] is not used.
            para.Add(new ReportParameter("devType", device[0] + "." + device[1], true));
            para.Add(new ReportParameter("devNumber", device[3], true));

            
            // The six results are mapped by position, so rez must keep this order.
            para.Add(new ReportParameter("weekInterval", week.ToString()));
            para.Add(new ReportParameter("dU_Result", rez[0]));
            para.Add(new ReportParameter("dF_Result", rez[1]));
            para.Add(new ReportParameter("kU_Result", rez[2]));
            para.Add(new ReportParameter("kUn_Result", rez[3]));
            para.Add(new ReportParameter("k2_Result", rez[4]));
            para.Add(new ReportParameter("k0_Result", rez[5]));

            // Parameters are set before RefreshReport so that the render uses them.
            this.reportViewer1.LocalReport.SetParameters(para);
            reportViewer1.SetDisplayMode(DisplayMode.PrintLayout);
            this.reportViewer1.RefreshReport();
        }

        private void reportViewer1_Load(object sender, System.EventArgs e)
        {

        }   
    }
}
