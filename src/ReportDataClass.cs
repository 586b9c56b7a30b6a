/*
 * Holds the values for one report period as plain settable properties: two date strings, a
 * protocol number, a period number (AppNum), a set of double-valued measurements and a list of
 * harm entries. The constructor starts the Harm list empty, so a new object never has a null list.
 * DayIdComparer orders these objects by AppNum in ascending order, for use with List.Sort or other
 * sorting calls.
 */
using System.Collections.Generic;
using System.Windows.Forms;


namespace Keeper_2._0
{
    /// <summary>
    /// Класс, который хранит данные для отчета за один период протокола (сутки или весь архив)
    /// </summary>
    public class ReportDataClass
    {
        /// <summary>
        ///  дата начала
        /// </summary>
        public string DateBegin { get; set; }
        /// <summary>
        /// дата конца
        /// </summary>
        public string DateEnd { get; set; }
        /// <summary>
        /// номер отчета
        /// </summary>
        public int ProtNum { get; set; }
        /// <summary>
        /// The key DayIdComparer sorts by; the class does not check it for uniqueness.
        /// </summary>
        public int AppNum { get; set; }
        /// <summary>
        /// Each double from here on starts at 0.0 until a caller sets it; the class does no checks
        /// or calculations on these values.
        /// </summary>
        public double U1n { get; set; }
        public double U1v { get; set; }
        public double U1nn { get; set; }
        public double U1vv { get; set; }
        public double U1T1 { get; set; }
        public double U1T2 { get; set; }
        public double Uan { get; set; }
        public double Uann { get; set; }
        public double Uav { get; set; }
        public double Uavv { get; set; }
        public double UaT1 { get; set; }
        public double UaT2 { get; set; }
        public double Ubn { get; set; }
        public double Ubnn { get; set; }
        public double Ubv { get; set; }
        public double Ubvv { get; set; }
        public double UbT1 { get; set; }
        public double UbT2 { get; set; }
        public double Ucn { get; set; }
        public double Ucnn { get; set; }
        public double Ucv { get; set; }
        public double Ucvv { get; set; }
        public double UcT1 { get; set; }
        public double UcT2 { get; set; }
        public double KUav { get; set; }
        public double KUavv { get; set; }
        public double KuaT1 { get; set; }
        public double KuaT2 { get; set; }
        public double KUbv { get; set; }
        public double KUbvv { get; set; }
        public double KubT1 { get; set; }
        public double KubT2 { get; set; }
        public double KUcv { get; set; }
        public double KUcvv { get; set; }
        public double KucT1 { get; set; }
        public double KucT2 { get; set; }
        public double K2v { get; set; }
        public double K2vv { get; set; }
        public double K2T1 { get; set; }
        public double K2T2 { get; set; }
        public double K0v { get; set; }
        public double K0vv { get; set; }
        public double K0T1 { get; set; }
        public double K0T2 { get; set; }
        public double fn { get; set; }
        public double fnn { get; set; }
        public double fv { get; set; }
        public double fvv { get; set; }
        public double fT1 { get; set; }
        public double fT2 { get; set; }
        /// <summary>
        /// список значений измеренных величин по гармоникам
        /// </summary>
        public List<harm> Harm { get; set; }

        
        /// <summary>
        /// конструктор
        /// Создает класс отчета
        /// </summary>
        public ReportDataClass()
        {
            // Created empty here so callers can add entries without testing for null.
            Harm = new List<harm>();
        }
    }

    /// <summary>
    /// сравнение периодов протокола по номеру (AppNum)
    /// </summary>
    class DayIdComparer : IComparer<ReportDataClass>
    {

        public int Compare(ReportDataClass day1, ReportDataClass day2)
        {
            // A negative result puts day1 first: for AppNum 3 and 7 the result is -4, so the
            // period numbered 3 sorts before 7. Equal numbers give 0, and a null argument throws.
            return day1.AppNum - day2.AppNum;
        }

    }
}
