// Заменитель Microsoft.Reporting.WinForms (ReportViewer, локальные отчеты RDLC) вместо настоящего
// движка отображения отчетов, которого нет под Mono. Содержит только то, что вызывает программа.
// RefreshReport читает встроенное определение отчета (.rdlc) и показывает простым текстом: параметры
// со значениями, строки наборов данных (поля в порядке из RDLC) и под каждой строкой строки вложенных
// отчетов (событие SubreportProcessing). Макет отчета не рисуется; ошибка выводится текстом в элементе.
// Для тестов показанный текст доступен через ReportViewer.ReportText.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public enum DisplayMode { Normal, PrintLayout }

    public sealed class ReportParameter
    {
        /// <summary>
        /// The visible argument is ignored and this stub has no Visible property, unlike the
        /// library's ReportParameter, which stores the flag and exposes it as Visible.
        /// </summary>
        public ReportParameter(string name, string value, bool visible = true)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public string Value { get; }
    }

    public sealed class ReportParameterInfo
    {
        internal ReportParameterInfo(string value)
        {
            Values = new[] { value };
        }

        public IList<string> Values { get; }
    }

    public sealed class ReportDataSource
    {
        public ReportDataSource() { }

        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

    public sealed class SubreportProcessingEventArgs : EventArgs
    {
        internal SubreportProcessingEventArgs(IList<ReportParameterInfo> parameters)
        {
            Parameters = parameters;
        }

        public IList<ReportParameterInfo> Parameters { get; }
        public List<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();
    }

    public sealed class LocalReport
    {
        const string NL = "\r\n";
        readonly Dictionary<string, string> parameters = new Dictionary<string, string>();

        public List<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();
        public string ReportEmbeddedResource { get; set; }
        public event SubreportProcessingEventHandler SubreportProcessing;

        public void SetParameters(IEnumerable<ReportParameter> list)
        {
            foreach (ReportParameter p in list)
                parameters[p.Name] = p.Value;
        }

        internal string Process()
        {
            XElement report = Load(ReportEmbeddedResource);
            var sb = new StringBuilder("Отчет: " + ReportEmbeddedResource + NL + "Параметры:" + NL);
            foreach (XElement p in Kids(report, "ReportParameter"))
                sb.Append("  " + (string)p.Attribute("Name") + " = " + parameters[(string)p.Attribute("Name")] + NL);
            Rows(report, DataSources, sb, "");
            return sb.ToString();
        }

        /// <summary>строки каждого набора данных, под строкой — вложенные отчеты из области этого набора</summary>
        void Rows(XElement report, List<ReportDataSource> sources, StringBuilder sb, string indent)
        {
            foreach (XElement set in Kids(report, "DataSet"))
            {
                string name = (string)set.Attribute("Name");
                var fields = Kids(set, "Field").Select(f => new { Name = (string)f.Attribute("Name"), Data = (string)Kid(f, "DataField") }).ToList();
                var rows = ((IEnumerable)sources.First(s => s.Name == name).Value).Cast<object>().ToList();
                sb.Append(indent + name + ": строк " + rows.Count + NL);
                for (int i = 0; i < rows.Count; i++)
                {
                    PropertyDescriptorCollection props = TypeDescriptor.GetProperties(rows[i]);
                    sb.Append(indent + "  [" + (i + 1) + "] "
                        + string.Join("; ", fields.Select(f => f.Name + "=" + Convert.ToString(props[f.Data].GetValue(rows[i])))) + NL);
                    foreach (XElement sub in Kids(report, "Subreport").Where(s => s.Ancestors().Select(a => Kid(a, "DataSetName")).First(d => d != null) == name))
                        Subreport(sub, props, rows[i], sb, indent + "    ");
                }
            }
        }

        /// <summary>параметры вида =Fields!X.Value берутся из строки; данные дает обработчик SubreportProcessing</summary>
        void Subreport(XElement sub, PropertyDescriptorCollection props, object row, StringBuilder sb, string indent)
        {
            var values = Kids(sub, "Parameter").Select(p => new
            {
                Name = (string)p.Attribute("Name"),
                Value = Convert.ToString(props[Regex.Match(Kid(p, "Value"), @"Fields!(\w+)\.Value").Groups[1].Value].GetValue(row))
            }).ToList();
            sb.Append(indent + "Вложенный отчет " + Kid(sub, "ReportName") + " (" + string.Join(", ", values.Select(v => v.Name + " = " + v.Value)) + "):" + NL);
            var args = new SubreportProcessingEventArgs(values.Select(v => new ReportParameterInfo(v.Value)).ToList());
            SubreportProcessing(this, args);
            //"Keeper_2._0.Protocol.rdlc" + "ProtocolHarm" -> "Keeper_2._0.ProtocolHarm.rdlc"
            string space = ReportEmbeddedResource.Substring(0, ReportEmbeddedResource.LastIndexOf('.', ReportEmbeddedResource.Length - 6) + 1);
            Rows(Load(space + Kid(sub, "ReportName").Trim() + ".rdlc"), args.DataSources, sb, indent + "  ");
        }

        static XElement Load(string resource)
        {
            return XDocument.Load(AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .Select(a => a.GetManifestResourceStream(resource)).First(s => s != null)).Root;
        }

        static IEnumerable<XElement> Kids(XElement x, string name)
        {
            return x.Descendants().Where(e => e.Name.LocalName == name);
        }

        static string Kid(XElement x, string name)
        {
            return (string)x.Elements().FirstOrDefault(e => e.Name.LocalName == name);
        }
    }

    public class ReportViewer : UserControl
    {
        readonly TextBox text = new TextBox
        {
            Multiline = true,
            ReadOnly = true,
            WordWrap = false,
            ScrollBars = ScrollBars.Both,
            Dock = DockStyle.Fill,
            Font = new Font(FontFamily.GenericMonospace, 9f),
        };

        public ReportViewer()
        {
            Controls.Add(text);
        }

        public LocalReport LocalReport { get; } = new LocalReport();

        /// <summary>Режим показа не влияет на текст.</summary>
        public void SetDisplayMode(DisplayMode mode) { }

        public void RefreshReport()
        {
            try
            {
                // Here the report is processed synchronously on the calling thread before
                // RefreshReport returns, whereas the library's RefreshReport starts processing in
                // the background and signals completion through its rendering events.
                text.Text = LocalReport.Process();
            }
            catch (Exception ex)
            {
                text.Text = "Ошибка при локальной обработке отчета: " + ex.Message;
            }
        }

        /// <summary>Текст, показанный последним вызовом RefreshReport (для тестов); строки через "\r\n".</summary>
        public string ReportText => text.Text;
    }
}
