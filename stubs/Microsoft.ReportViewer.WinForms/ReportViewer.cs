// Заменитель Microsoft.Reporting.WinForms (ReportViewer, локальные отчеты RDLC) вместо настоящего
// движка отображения отчетов, которого нет под Mono. Содержит только то, что вызывает программа.
// RefreshReport загружает встроенное определение отчета (.rdlc), проверяет параметры и показывает
// простым текстом: параметры со значениями, строки наборов данных (поля в порядке из RDLC) и для
// каждой строки строки вложенных отчетов (событие SubreportProcessing). Макет отчета не рисуется.
// Ошибки, как и у настоящего ReportViewer, выводятся текстом в самом элементе, исключения не бросаются.
// Для тестов показанный текст доступен через ReportViewer.ReportText (или TextBox в Controls).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public enum DisplayMode { Normal, PrintLayout }

    public sealed class ReportParameter
    {
        public ReportParameter(string name, string value) : this(name, value, true) { }

        public ReportParameter(string name, string value, bool visible)
        {
            Name = name;
            Values.Add(value);
            Visible = visible;
        }

        public string Name { get; set; }
        public StringCollection Values { get; } = new StringCollection();
        public bool Visible { get; set; }
    }

    public sealed class ReportParameterInfo
    {
        internal ReportParameterInfo(string name, IList<string> values)
        {
            Name = name;
            Values = new ReadOnlyCollection<string>(values);
        }

        public string Name { get; }
        public IList<string> Values { get; }
    }

    public sealed class ReportParameterInfoCollection : ReadOnlyCollection<ReportParameterInfo>
    {
        internal ReportParameterInfoCollection(IList<ReportParameterInfo> list) : base(list) { }

        public ReportParameterInfo this[string name] => this.FirstOrDefault(p => p.Name == name);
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

    public sealed class ReportDataSourceCollection : Collection<ReportDataSource>
    {
        internal ReportDataSourceCollection() { }

        internal ReportDataSource Find(string name) => this.FirstOrDefault(d => d != null && d.Name == name);
    }

    public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

    public sealed class SubreportProcessingEventArgs : EventArgs
    {
        internal SubreportProcessingEventArgs(ReportParameterInfoCollection parameters)
        {
            Parameters = parameters;
        }

        public ReportParameterInfoCollection Parameters { get; }
        public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();
    }

    public sealed class LocalReport
    {
        string embeddedResource;
        Assembly settingAssembly;
        readonly List<ReportParameter> parameters = new List<ReportParameter>();

        internal LocalReport() { }

        public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();

        /// <summary>Имя встроенного ресурса с .rdlc; как и настоящий, запоминает сборку, из которой задано.</summary>
        public string ReportEmbeddedResource
        {
            get => embeddedResource;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                embeddedResource = value;
                settingAssembly = Assembly.GetCallingAssembly();
            }
        }

        public event SubreportProcessingEventHandler SubreportProcessing;

        /// <summary>Повторный вызов с тем же именем заменяет значение; проверка — при RefreshReport.</summary>
        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (var p in parameters)
            {
                this.parameters.RemoveAll(q => q.Name == p.Name);
                this.parameters.Add(p);
            }
        }

        // ---------------- обработка отчета в текст ----------------

        const string NL = "\r\n";

        internal string Process()
        {
            var sb = new StringBuilder();
            if (string.IsNullOrEmpty(embeddedResource))
                throw new ProcessingException("Не указано определение отчета (ReportEmbeddedResource).");
            var main = Definition.Load(embeddedResource, settingAssembly)
                ?? throw new ProcessingException($"Определение отчета \"{embeddedResource}\" не найдено среди встроенных ресурсов.");

            var values = new Dictionary<string, IList<string>>();
            foreach (var p in parameters)
            {
                if (!main.Parameters.Any(d => d.Name == p.Name))
                    throw new ProcessingException($"Предпринята попытка задать параметр отчета \"{p.Name}\", не определенный в этом отчете.");
                values[p.Name] = p.Values.Cast<string>().ToList();
            }
            var missing = main.Parameters.Where(d => !values.ContainsKey(d.Name) && d.Default == null).Select(d => d.Name).ToList();
            if (missing.Count > 0)
                throw new ProcessingException("Не указан один или несколько параметров, необходимых для выполнения отчета: " + string.Join(", ", missing) + ".");

            sb.Append("Отчет: ").Append(embeddedResource).Append(NL);
            sb.Append("Параметры:").Append(NL);
            foreach (var d in main.Parameters)
            {
                var v = values.TryGetValue(d.Name, out var list) ? list : d.Default;
                sb.Append("  ").Append(d.Name).Append(" = ").Append(string.Join(", ", v));
                if (!string.IsNullOrEmpty(d.Prompt) && d.Prompt != d.Name) sb.Append("  (").Append(d.Prompt).Append(')');
                sb.Append(NL);
            }
            RenderData(main, DataSources, sb, "", 0);
            return sb.ToString();
        }

        void RenderData(Definition def, ReportDataSourceCollection sources, StringBuilder sb, string indent, int depth)
        {
            foreach (var ds in def.DataSets)
            {
                var src = sources.Find(ds.Name)
                    ?? throw new ProcessingException($"Не предоставлен экземпляр источника данных для набора данных \"{ds.Name}\".");
                var rows = Rows(src.Value, ds.Name);
                sb.Append(indent).Append(ds.Name).Append(": строк ").Append(rows.Count).Append(NL);
                for (int i = 0; i < rows.Count; i++)
                {
                    var row = rows[i];
                    sb.Append(indent).Append("  [").Append(i + 1).Append("] ")
                      .Append(string.Join("; ", ds.Fields.Select(f => f.Name + "=" + Show(FieldValue(row, f)))))
                      .Append(NL);
                    foreach (var sub in def.Subreports.Where(s => s.DataSet == ds.Name))
                        RenderSubreport(def, sub, ds, row, sb, indent + "    ", depth);
                }
            }
            foreach (var sub in def.Subreports.Where(s => s.DataSet == null))
                RenderSubreport(def, sub, null, null, sb, indent + "  ", depth);
        }

        void RenderSubreport(Definition parent, SubreportItem sub, DataSetDef ds, object row, StringBuilder sb, string indent, int depth)
        {
            sb.Append(indent).Append("Вложенный отчет ").Append(sub.ReportName);
            var body = new StringBuilder();
            try
            {
                if (depth >= 10) throw new ProcessingException("слишком глубокая вложенность отчетов.");
                var passed = sub.Parameters.Select(p => (p.Name, Value: Evaluate(p.Value, ds, row))).ToList();
                sb.Append(" (").Append(string.Join(", ", passed.Select(p => p.Name + " = " + p.Value))).Append(')');

                string name = SubreportResourceName(parent.ResourceName, sub.ReportName);
                var def = Definition.Load(name, parent.Assembly)
                    ?? throw new ProcessingException($"определение вложенного отчета \"{name}\" не найдено среди встроенных ресурсов.");
                foreach (var p in passed)
                    if (!def.Parameters.Any(d => d.Name == p.Name))
                        throw new ProcessingException($"параметр \"{p.Name}\" не определен во вложенном отчете.");
                var infos = new List<ReportParameterInfo>();
                foreach (var d in def.Parameters)
                {
                    var given = passed.Where(p => p.Name == d.Name).Select(p => new List<string> { p.Value }).FirstOrDefault();
                    var v = given ?? d.Default ?? throw new ProcessingException($"не задан параметр \"{d.Name}\".");
                    infos.Add(new ReportParameterInfo(d.Name, v));
                }
                var args = new SubreportProcessingEventArgs(new ReportParameterInfoCollection(infos));
                var handler = SubreportProcessing ?? throw new ProcessingException("нет обработчика SubreportProcessing.");
                handler(this, args);
                RenderData(def, args.DataSources, body, indent + "  ", depth + 1);
            }
            catch (Exception ex)
            {
                sb.Append(':').Append(NL).Append(indent).Append("  Ошибка: не удается отобразить вложенный отчет: ")
                  .Append(ex is ProcessingException ? ex.Message : ex.GetType().Name + ": " + ex.Message).Append(NL);
                return;
            }
            sb.Append(':').Append(NL).Append(body);
        }

        static string SubreportResourceName(string mainName, string reportName)
        {
            // "Keeper_2._0.Protocol.rdlc" + "ProtocolHarm" -> "Keeper_2._0.ProtocolHarm.rdlc"
            string ext = Path.GetExtension(mainName);
            string stem = mainName.Substring(0, mainName.Length - ext.Length);
            int dot = stem.LastIndexOf('.');
            string leaf = reportName.Substring(reportName.LastIndexOfAny(new[] { '/', '\\' }) + 1);
            return (dot >= 0 ? stem.Substring(0, dot + 1) : "") + leaf + (ext.Length > 0 ? ext : ".rdlc");
        }

        static readonly Regex FieldExpr = new Regex(@"^=\s*Fields!(\w+)\.Value\s*$", RegexOptions.IgnoreCase);
        static readonly Regex StringExpr = new Regex("^=\\s*\"((?:[^\"]|\"\")*)\"\\s*$");
        static readonly Regex NumberExpr = new Regex(@"^=\s*(-?\d+(?:\.\d+)?)\s*$");

        /// <summary>Значение параметра вложенного отчета: только =Fields!X.Value и константы.</summary>
        static string Evaluate(string expr, DataSetDef ds, object row)
        {
            expr = expr ?? "";
            if (!expr.TrimStart().StartsWith("=")) return expr;
            var m = FieldExpr.Match(expr);
            if (m.Success)
            {
                var f = ds?.Fields.FirstOrDefault(x => string.Equals(x.Name, m.Groups[1].Value, StringComparison.OrdinalIgnoreCase))
                    ?? throw new ProcessingException($"выражение \"{expr}\" ссылается на поле, которого нет в наборе данных.");
                var v = FieldValue(row, f);
                if (v == Missing) throw new ProcessingException($"у строки данных нет члена \"{f.DataField}\".");
                return v == null || v is DBNull ? null : Convert.ToString(v, CultureInfo.InvariantCulture);
            }
            m = StringExpr.Match(expr);
            if (m.Success) return m.Groups[1].Value.Replace("\"\"", "\"");
            m = NumberExpr.Match(expr);
            if (m.Success) return m.Groups[1].Value;
            throw new ProcessingException($"выражение \"{expr}\" не поддерживается (только =Fields!X.Value и константы).");
        }

        static readonly object Missing = new object();

        static object FieldValue(object row, FieldDef f)
        {
            if (row == null || f.DataField == null) return Missing;
            var props = TypeDescriptor.GetProperties(row);
            var pd = props.Find(f.DataField, false) ?? props.Find(f.DataField, true);
            if (pd != null) return pd.GetValue(row);
            var t = row.GetType();
            var fi = t.GetField(f.DataField, BindingFlags.Public | BindingFlags.Instance)
                  ?? t.GetField(f.DataField, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            return fi != null ? fi.GetValue(row) : Missing;
        }

        static string Show(object v)
        {
            if (v == Missing) return "#Error";
            if (v == null || v is DBNull) return "";
            return v is IFormattable fmt ? fmt.ToString(null, CultureInfo.CurrentCulture) : v.ToString();
        }

        static List<object> Rows(object value, string name)
        {
            if (value is IListSource ls) value = ls.GetList();
            if (value == null) return new List<object>();
            if (value is IEnumerable e && !(value is string)) return e.Cast<object>().Where(r => r != null).ToList();
            throw new ProcessingException($"Значение источника данных \"{name}\" ({value.GetType().FullName}) не является списком строк.");
        }

        // ---------------- определение отчета (RDLC) ----------------

        sealed class ParameterDef
        {
            public string Name, Prompt;
            public IList<string> Default;
        }

        sealed class FieldDef { public string Name, DataField; }

        sealed class DataSetDef
        {
            public string Name;
            public List<FieldDef> Fields;
        }

        sealed class SubreportItem
        {
            public string ReportName, DataSet;
            public List<(string Name, string Value)> Parameters;
        }

        sealed class Definition
        {
            public string ResourceName;
            public Assembly Assembly;
            public List<ParameterDef> Parameters;
            public List<DataSetDef> DataSets;
            public List<SubreportItem> Subreports;

            static IEnumerable<XElement> Kids(XElement x, string name) =>
                x == null ? Enumerable.Empty<XElement>() : x.Elements().Where(e => e.Name.LocalName == name);

            static XElement Kid(XElement x, string name) => Kids(x, name).FirstOrDefault();

            static string Attr(XElement x, string name) => (string)x.Attribute(name);

            /// <summary>Ищет ресурс сначала в сборке, задавшей его имя, затем в главной и во всех загруженных.</summary>
            public static Definition Load(string resourceName, Assembly preferred)
            {
                var candidates = new List<Assembly>();
                if (preferred != null) candidates.Add(preferred);
                var entry = Assembly.GetEntryAssembly();
                if (entry != null) candidates.Add(entry);
                candidates.AddRange(AppDomain.CurrentDomain.GetAssemblies());
                foreach (var asm in candidates.Distinct())
                {
                    if (asm.IsDynamic) continue;
                    Stream s;
                    try { s = asm.GetManifestResourceStream(resourceName); }
                    catch (Exception) { continue; }
                    if (s == null) continue;
                    using (s)
                    {
                        XDocument doc;
                        try { doc = XDocument.Load(s); }
                        catch (Exception ex) { throw new ProcessingException($"Определение отчета \"{resourceName}\" не является допустимым XML: {ex.Message}"); }
                        return Parse(doc.Root, resourceName, asm);
                    }
                }
                return null;
            }

            static Definition Parse(XElement root, string resourceName, Assembly asm)
            {
                if (root == null || root.Name.LocalName != "Report")
                    throw new ProcessingException($"Определение отчета \"{resourceName}\" недопустимо: корневой элемент не Report.");
                var def = new Definition { ResourceName = resourceName, Assembly = asm };
                def.Parameters = Kids(Kid(root, "ReportParameters"), "ReportParameter").Select(p => new ParameterDef
                {
                    Name = Attr(p, "Name"),
                    Prompt = (string)Kid(p, "Prompt"),
                    Default = Kid(p, "DefaultValue") is XElement dv
                        ? Kids(Kid(dv, "Values"), "Value").Select(v => (string)v).ToList()
                        : null,
                }).ToList();
                def.DataSets = Kids(Kid(root, "DataSets"), "DataSet").Select(d => new DataSetDef
                {
                    Name = Attr(d, "Name"),
                    Fields = Kids(Kid(d, "Fields"), "Field").Select(f => new FieldDef
                    {
                        Name = Attr(f, "Name"),
                        DataField = (string)Kid(f, "DataField"),
                    }).ToList(),
                }).ToList();
                def.Subreports = root.Descendants().Where(e => e.Name.LocalName == "Subreport").Select(s => new SubreportItem
                {
                    ReportName = ((string)Kid(s, "ReportName") ?? "").Trim(),
                    DataSet = DataSetOf(s, def.DataSets),
                    Parameters = Kids(Kid(s, "Parameters"), "Parameter")
                        .Select(p => (Attr(p, "Name"), (string)Kid(p, "Value"))).ToList(),
                }).ToList();
                return def;
            }

            static readonly string[] DataRegions = { "Tablix", "Table", "List", "Matrix", "Chart" };

            /// <summary>Набор данных области данных, в которой лежит вложенный отчет (null — вне областей).</summary>
            static string DataSetOf(XElement item, List<DataSetDef> sets)
            {
                var region = item.Ancestors().FirstOrDefault(a => DataRegions.Contains(a.Name.LocalName));
                if (region == null) return null;
                var name = ((string)Kid(region, "DataSetName"))?.Trim();
                return !string.IsNullOrEmpty(name) ? name : sets.Count == 1 ? sets[0].Name : null;
            }
        }
    }

    sealed class ProcessingException : Exception
    {
        public ProcessingException(string message) : base(message) { }
    }

    public class ReportViewer : UserControl
    {
        readonly TextBox text;

        public ReportViewer()
        {
            text = new TextBox
            {
                Name = "reportText",
                Multiline = true,
                ReadOnly = true,
                WordWrap = false,
                ScrollBars = ScrollBars.Both,
                TabStop = false,
                BackColor = SystemColors.Window,
                Dock = DockStyle.Fill,
                Font = new Font(FontFamily.GenericMonospace, 9f),
            };
            Controls.Add(text);
        }

        public LocalReport LocalReport { get; } = new LocalReport();

        /// <summary>Режим показа не влияет на текст.</summary>
        public void SetDisplayMode(DisplayMode mode) { }

        /// <summary>Обрабатывает отчет синхронно и показывает результат (или текст ошибки) в элементе.</summary>
        public void RefreshReport()
        {
            string result;
            try
            {
                result = LocalReport.Process();
            }
            catch (Exception ex)
            {
                result = "Ошибка при локальной обработке отчета.\r\n"
                    + (ex is ProcessingException ? ex.Message : ex.GetType().Name + ": " + ex.Message) + "\r\n";
            }
            text.Text = result;
            text.Select(0, 0);
        }

        /// <summary>Текст, показанный последним вызовом RefreshReport (для тестов); строки через "\r\n".</summary>
        public string ReportText => text.Text;
    }
}
