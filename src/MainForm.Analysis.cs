/*
 * Reads the per-harmonic Fourier components stored for one instrument. It turns them into
 * harmonic, power, angle and sequence figures and writes them back as analysis rows. Rows come
 * sorted by timestamp and harmonic number, and one loop walks them; for each timestamp the
 * harmonic-1 row, any middle harmonics and the harmonic-40 row each take their own branch. The
 * harmonic-1 row resets the running sums and fixes the fundamental reference values. Every
 * processed row inserts one dbAn_kn row, and each harmonic-40 row also folds the sums carried in
 * method locals into one dbAn_par summary row. Timestamps that already have a dbAn_par row are
 * skipped, and the status-bar progress bar advances once per row either way.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ZedGraph;                 // графики
using System.Collections;       // для стробоскопа
using System.Data.SqlServerCe;  // для работы с базой SQL Server Compact
using System.IO;                // рабoта с файлами


///////////////////////////ГЛАВНЫЙ ОКОННЫЙ ПРОГРАММЫ/////////////////////////////////
/// 
namespace Keeper_2._0 
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// place is used as ins_nom in both selects, so one call covers a single instrument. The
        /// method returns nothing. Its output is the rows it inserts through db_ins. All
        /// accumulators are locals declared before the loop, so values computed on one row survive
        /// to later rows of the same timestamp. A new call starts every sum from zero.
        /// </summary>
        private void Info_analys(int place)
        {
            // dt10m receives the harmonic rows and is read by position. Column 0 is used as
            // ins_nom, 1 as date_time, 2 as the harmonic number, and 3 to 18 as eight value pairs:
            // voltages A, B, C, N, then currents A, B, C, N.
            DataTable dt10m = new DataTable();
            // dt10m_av holds the timestamps that already have a dbAn_par row for this instrument.
            // It serves only as the skip list checked at the top of the loop.
            DataTable dt10m_av = new DataTable();
            // dt10m_name is refilled on each harmonic-1 row with that timestamp's DuA..DiN, Shema
            // and KTT. The harmonic-40 row of the same timestamp reads it again, which is why it
            // lives outside the loop.
            DataTable dt10m_name = new DataTable();
            string statement = "";


            // Ordering by date_time and then harm_nom puts a timestamp's harmonic 1 before its
            // other harmonics and harmonic 40 after the lower numbers. The branches below rely on
            // this order: harmonic 1 resets the sums and harmonic 40 turns them into the summary
            // row.
            statement = "SELECT * FROM dbIns_fur WHERE ins_nom = " + place + " ORDER BY date_time, harm_nom ";
            dt_sel(statement, ref dt10m);

            // Only date_time is selected, because the skip test compares nothing but timestamps.
            statement = "SELECT date_time FROM dbAn_par WHERE ins_nom = " + place + " ORDER BY date_time ";
            dt_sel(statement, ref dt10m_av);

            // KuA..KiN are the per-row harmonic percentages written to dbAn_kn. Each branch
            // recomputes them before its insert, so no value leaks between rows.
            double KuA = 0, KuB = 0, KuC = 0, KuN = 0;
            double KiA = 0, KiB = 0, KiC = 0, KiN = 0;
            // Each of these holds the sum of squared amplitudes of harmonics 2 to 40 for one
            // channel. Harmonic 1 sets it to zero, the other branches add to it, and the
            // harmonic-40 branch overwrites it with a percentage of the fundamental.
            double S40KuA = 0, S40KuB = 0, S40KuC = 0, S40KuN = 0;
            double S40KiA = 0, S40KiB = 0, S40KiC = 0, S40KiN = 0;
            // These are the squared fundamental amplitudes per channel. They are set only by a
            // harmonic-1 row, and every later row of that timestamp divides by them.
            double S_up_A = 0, S_up_B = 0, S_up_C = 0, S_up_n = 0;
            double S_ui_A = 0, S_ui_B = 0, S_ui_C = 0, S_ui_n = 0;
            // psX and qsX are the running sums of active and reactive power over all harmonics of
            // a timestamp. Harmonic 1 assigns them and later rows add to them.
            double psA = 0, psB = 0, psC = 0, psN = 0;
            double qsA = 0, qsB = 0, qsC = 0, qsN = 0;
            // These are the fundamental RMS values computed on the harmonic-1 row. They are
            // written only later, in the dbAn_par row built at harmonic 40.
            double UA = 0, UB = 0, UC = 0, UN = 0;
            double IA = 0, IB = 0, IC = 0, IN = 0;
            double PA, PB, PC, PN;
            double QA, QB, QC, QN;
            double phiA, phiB, phiC, phiN;
            // The fi variables first receive the raw arctangent of each vector. For scheme 1 or 2
            // most of them are then overwritten with angles relative to phase-A voltage. Whatever
            // value remains at harmonic 40 is stored.
            double fiAu = 0, fiBu = 0, fiCu = 0, fiNu = 0;
            double fiAi = 0, fiBi = 0, fiCi = 0, fiNi = 0;
            // The sequence figures are computed once on the harmonic-1 row and carried unchanged
            // to the harmonic-40 insert.
            double Fi2 = 0, Fi0 = 0;
            double K2u = 0, K2i = 0, K0u = 0, K0i = 0;
            double k1u = 0, k1i = 0;
            // Each S40u/S40i sum starts from the fundamental's squared amplitude and adds every
            // later harmonic. Unlike S40Ku/S40Ki it includes harmonic 1 and is stored as an
            // absolute value.
            double S40uA = 0, S40uB = 0, S40uC = 0, S40uN = 0;
            double S40iA = 0, S40iB = 0, S40iC = 0, S40iN = 0;
            // shema and KTT are assigned at the start of every row, so they do not carry between
            // iterations.
            double shema, KTT;

            // The bar runs from 1 to the row count with step 1, and each row in dt10m produces
            // exactly one PerformStep. All bar access goes through ui_call.
            ui_call(() =>
            {
                toolStripProgressBar2.Minimum = 1;
                toolStripProgressBar2.Maximum = dt10m.Rows.Count;
                toolStripProgressBar2.Value = toolStripProgressBar2.Minimum;
                toolStripProgressBar2.Step = 1;
            });

            
            foreach (DataRow row in dt10m.Rows)
            {
                // The test matches on timestamp alone, so every harmonic row of an already
                // summarised timestamp is skipped, not just the first. Each row scans the whole
                // dt10m_av list.
                bool analysed = false;
                if (dt10m_av.Rows.Count != 0)
                { 
                    foreach (DataRow row1 in dt10m_av.Rows)
                    {
                        if (Convert.ToDateTime(row1[0]) == Convert.ToDateTime(row[1]))
                        {
                            analysed = true;
                            break;
                        }
                    }
                }
                // A skipped row still steps the bar, which keeps the step count equal to the row
                // count.
                if (analysed)
                {
                    ui_call(() => toolStripProgressBar2.PerformStep());
                    continue;
                }
                // Both defaults are 1, and a harmonic-1 row with work_type other than 5 may
                // replace them from dbIns_10m. With KTT = 1 the current scaling by Math.Abs(KTT)
                // leaves values unchanged.
                shema = 1;
                KTT = 1;
                // Only a harmonic-1 row queries dbIns_10m. Other rows of the same timestamp reuse
                // the table loaded here.
                if (Convert.ToInt32(row[2]) == 1)
                {
                    DateTime times = Convert.ToDateTime(row[1]);

                    // The query is keyed by the row's own ins_nom and its timestamp formatted to
                    // whole seconds. That must match how date_time is stored in dbIns_10m.
                    statement = "SELECT DuA, DiA, DuB, DiB, DuC, DiC, DuN, DiN, Shema, KTT FROM dbIns_10m WHERE ins_nom = " + Convert.ToInt32(row[0]) + " AND date_time = '" + times.ToString("yyyy-MM-dd HH:mm:ss") + "'; ";
                    dt_sel(statement, ref dt10m_name);
                    // When work_type is 5 the row is still loaded for the DuA..DiN values, but
                    // Shema and KTT keep their defaults of 1.
                    if (work_type != 5)
                    {
                        // shema is compared with 1.5 for the phase conversion and power formulas,
                        // and with exactly 1 or 2 for the relative angles. A value other than 1 or
                        // 2 therefore changes the powers but leaves the angles raw.
                        shema = Convert.ToDouble(dt10m_name.Rows[0]["Shema"]);
                        KTT = Convert.ToDouble(dt10m_name.Rows[0]["KTT"]);
                    }
                }

                // Each channel comes as a pair. The angle code below takes atan(x1 / x2), so the
                // value ending in 2 acts as the real part and the one ending in 1 as the imaginary
                // part.
                double Ua1 = Convert.ToDouble(row[3]);
                double Ua2 = Convert.ToDouble(row[4]);
                double Ub1 = Convert.ToDouble(row[5]);
                double Ub2 = Convert.ToDouble(row[6]);
                double Uc1 = Convert.ToDouble(row[7]);
                double Uc2 = Convert.ToDouble(row[8]);
                double Un1 = Convert.ToDouble(row[9]);
                double Un2 = Convert.ToDouble(row[10]);
                double Ia1 = Convert.ToDouble(row[11]);
                double Ia2 = Convert.ToDouble(row[12]);
                double Ib1 = Convert.ToDouble(row[13]);
                double Ib2 = Convert.ToDouble(row[14]);
                double Ic1 = Convert.ToDouble(row[15]);
                double Ic2 = Convert.ToDouble(row[16]);
                double In1 = Convert.ToDouble(row[17]);
                double In2 = Convert.ToDouble(row[18]);

                ////////Преобразование по фазам для схемы 2/////////
                if (shema > 1.5)
                {
                    // Above 1.5, both components of the B voltage are replaced by the vector sum
                    // of A and C. For example, Ua = (100, 0) and Uc = (-50, 86.6) give Ub = (50,
                    // 86.6). Both components are set before anything reads them.
                    Ub2 = Ua2 + Uc2;
                    Ub1 = Ua1 + Uc1;
                }

                // The harmonic-1 branch opens a new timestamp. It sets the reference squares and
                // zeroes the harmonic sums, then computes RMS values, powers, angles and sequence
                // figures. It writes one dbAn_kn row and seeds the total-square sums.
                if (Convert.ToInt32(row[2]) == 1)
                {
                    // Each square is rounded to 10 decimal places. For example, Ua2 = 311 and Ua1
                    // = 0 give 96721, the denominator every later Ku on phase A uses for this
                    // timestamp.
                    S_up_A = Math.Round(Math.Pow(Ua2, 2) + Math.Pow(Ua1, 2), 10);//квадрат основной составляющей напряжения 
                    S_up_B = Math.Round(Math.Pow(Ub2, 2) + Math.Pow(Ub1, 2), 10);
                    S_up_C = Math.Round(Math.Pow(Uc2, 2) + Math.Pow(Uc1, 2), 10);
                    S_up_n = Math.Round(Math.Pow(Un2, 2) + Math.Pow(Un1, 2), 10);
                    S_ui_A = Math.Round(Math.Pow(Ia2, 2) + Math.Pow(Ia1, 2), 10);//квадрат основной составляющей тока
                    S_ui_B = Math.Round(Math.Pow(Ib2, 2) + Math.Pow(Ib1, 2), 10);
                    S_ui_C = Math.Round(Math.Pow(Ic2, 2) + Math.Pow(Ic1, 2), 10);
                    S_ui_n = Math.Round(Math.Pow(In2, 2) + Math.Pow(In1, 2), 10);
                    // These resets must come before harmonics 2 to 40 add into the sums. Otherwise
                    // the previous timestamp's percentages would leak in.
                    S40KuA = 0;
                    S40KuB = 0;
                    S40KuC = 0;
                    S40KuN = 0;
                    S40KiA = 0;
                    S40KiB = 0;
                    S40KiC = 0;
                    S40KiN = 0;
                    // The numerators were just zeroed, so every Ku and Ki on this row works out as
                    // 0 divided by a square. The result is 0, or NaN when the fundamental is zero
                    // (0/0), and the check that follows turns NaN into 0.
                    try
                    { KuA = Math.Sqrt(S40KuA / S_up_A) * 100.0; }
                    catch
                    { KuA = 0; }
                    if (Double.IsNaN(KuA))
                    {
                        KuA = 0;
                    }
                    try
                    { KuB = Math.Sqrt(S40KuB / S_up_B) * 100.0; }
                    catch
                    { KuB = 0; }
                    if (Double.IsNaN(KuB))
                    {
                        KuB = 0;
                    }
                    try
                    { KuC = Math.Sqrt(S40KuC / S_up_C) * 100.0; }
                    catch
                    { KuC = 0; }
                    if (Double.IsNaN(KuC))
                    {
                        KuC = 0;
                    }
                    try
                    { KuN = Math.Sqrt(S40KuN / S_up_n) * 100.0; }
                    catch
                    { KuN = 0; }
                    if (Double.IsNaN(KuN))
                    {
                        KuN = 0;
                    }
                    try
                    { KiA = Math.Sqrt(S40KiA / S_ui_A) * 100.0; }
                    catch
                    { KiA = 0; }
                    if (Double.IsNaN(KiA))
                    {
                        KiA = 0;
                    }
                    try
                    { KiB = Math.Sqrt(S40KiB / S_ui_B) * 100.0; }
                    catch
                    { KiB = 0; }
                    if (Double.IsNaN(KiB))
                    {
                        KiB = 0;
                    }
                    try
                    { KiC = Math.Sqrt(S40KiC / S_ui_C) * 100.0; }
                    catch
                    { KiC = 0; }
                    if (Double.IsNaN(KiC))
                    {
                        KiC = 0;
                    }
                    try
                    { KiN = Math.Sqrt(S40KiN / S_ui_n) * 100.0; }
                    catch
                    { KiN = 0; }
                    if (Double.IsNaN(KiN))
                    {
                        KiN = 0;
                    }
                    //действующие значения основной составляющей
                    UA = Math.Sqrt(0.5 * (Math.Pow(Ua2, 2) + Math.Pow(Ua1, 2)));
                    // The value above is the amplitude divided by √2. For example, Ua = (311, 0)
                    // gives sqrt(0.5 · 96721) ≈ 219.9. A NaN result is reset to 0 here.
                    if (Double.IsNaN(UA))
                    {
                        UA = 0;
                    }
                    UB = Math.Sqrt(0.5 * (Math.Pow(Ub2, 2) + Math.Pow(Ub1, 2)));
                    if (Double.IsNaN(UB))
                    {
                        UB = 0;
                    }
                    UC = Math.Sqrt(0.5 * (Math.Pow(Uc2, 2) + Math.Pow(Uc1, 2)));
                    if (Double.IsNaN(UC))
                    {
                        UC = 0;
                    }
                    UN = Math.Sqrt(0.5 * (Math.Pow(Un2, 2) + Math.Pow(Un1, 2)));
                    if (Double.IsNaN(UN))
                    {
                        UN = 0;
                    }
                    // Only currents are multiplied by the absolute value of KTT; voltages are not.
                    // For example, KTT = -40 and a current amplitude of 5 give IA = 40 · 3.54 ≈
                    // 141.4.
                    IA = Math.Abs(KTT) * Math.Sqrt(0.5 * (Math.Pow(Ia2, 2) + Math.Pow(Ia1, 2)));
                    if (Double.IsNaN(IA))
                    {
                        IA = 0;
                    }
                    IB = Math.Abs(KTT) * Math.Sqrt(0.5 * (Math.Pow(Ib2, 2) + Math.Pow(Ib1, 2)));
                    if (Double.IsNaN(IB))
                    {
                        IB = 0;
                    }
                    IC = Math.Abs(KTT) * Math.Sqrt(0.5 * (Math.Pow(Ic2, 2) + Math.Pow(Ic1, 2)));
                    if (Double.IsNaN(IC))
                    {
                        IC = 0;
                    }
                    IN = Math.Abs(KTT) * Math.Sqrt(0.5 * (Math.Pow(In2, 2) + Math.Pow(In1, 2)));
                    if (Double.IsNaN(IN))
                    {
                        IN = 0;
                    }
                    // P is half of |KTT| times the dot product of the voltage and current pairs. Q
                    // is half of |KTT| times U2·I1 − U1·I2. For example, U = (311, 0) with I =
                    // (10, 0) gives P = 1555 and Q = 0, while I = (0, 10) gives P = 0 and Q =
                    // 1555.
                    if (shema <= 1.5)
                    {
                        PA = Math.Abs(KTT) * 1.0 / 2.0 * (Ua2 * Ia2 + Ua1 * Ia1);
                        PB = Math.Abs(KTT) * 1.0 / 2.0 * (Ub2 * Ib2 + Ub1 * Ib1);
                        PC = Math.Abs(KTT) * 1.0 / 2.0 * (Uc2 * Ic2 + Uc1 * Ic1);
                        PN = Math.Abs(KTT) * 1.0 / 2.0 * (Un2 * In2 + Un1 * In1);
                        QA = Math.Abs(KTT) * 1.0 / 2.0 * (Ua2 * Ia1 - Ua1 * Ia2);
                        QB = Math.Abs(KTT) * 1.0 / 2.0 * (Ub2 * Ib1 - Ub1 * Ib2);
                        QC = Math.Abs(KTT) * 1.0 / 2.0 * (Uc2 * Ic1 - Uc1 * Ic2);
                        QN = Math.Abs(KTT) * 1.0 / 2.0 * (Un2 * In1 - Un1 * In2);
                    }
                    else
                    {
                        // Scheme 2 puts the A and C contributions together into PA and QA and
                        // zeroes the other phases. It also swaps KuB and KuC, which on this row
                        // are both 0.
                        PA = Math.Abs(KTT) * 1.0 / 2.0 * (Ua2 * Ia2 + Ua1 * Ia1 + (Uc2 * Ic2 + Uc1 * Ic1));
                        QA = Math.Abs(KTT) * 1.0 / 2.0 * (Ua2 * Ia1 - Ua1 * Ia2 + (Uc2 * Ic1 - Uc1 * Ic2));
                        PB = 0;
                        PC = 0;
                        PN = 0;
                        QB = 0;
                        QC = 0;
                        QN = 0;
                        double tmp = KuB;
                        KuB = KuC;
                        KuC = tmp;
                    }
                    // Plain assignment, not addition, starts the power sums for the new timestamp.
                    // The middle and harmonic-40 branches then add to them.
                    psA = PA;
                    psB = PB;
                    psC = PC;
                    psN = PN;
                    qsA = QA;
                    qsB = QB;
                    qsC = QC;
                    qsN = QN;
                    // Each phase angle is atan(Q/P), in the open range −π/2 to π/2, and is
                    // computed only when both Q and P are non-zero. A purely active or purely
                    // reactive phase gets 0. For example, P = Q = 1555 gives π/4.
                    if (QA != 0 && PA != 0)
                    {
                        try
                        {
                            phiA = Math.Atan(QA / PA);
                        }
                        catch
                        {
                            phiA = 0;
                        }
                    }
                    else
                    {
                        phiA = 0;
                    }
                    if (QB != 0 && PB != 0)
                    {
                        try
                        {
                            phiB = Math.Atan(QB / PB);
                        }
                        catch
                        {
                            phiB = 0;
                        }
                    }
                    else
                    {
                        phiB = 0;
                    }
                    if (QC != 0 && PC != 0)
                    {
                        try
                        {
                            phiC = Math.Atan(QC / PC);
                        }
                        catch
                        {
                            phiC = 0;
                        }
                    }
                    else
                    {
                        phiC = 0;
                    }
                    if (QN != 0 && PN != 0)
                    {
                        try
                        {
                            phiN = Math.Atan(QN / PN);
                        }
                        catch
                        {
                            phiN = 0;
                        }
                    }
                    else
                    {
                        phiN = 0;
                    }

                    //абсолютные углы векторов напряжений и токов
                    double angUA, angUB, angUC, angUN, angIA, angIB, angIC, angIN;
                    // This converts the half-plane arctangent into a full-circle angle in (0, 2π].
                    // Check: (−1, 1) gives π − π/4 = 3π/4, and (−1, −1) gives π + π/4 = 5π/4. (1,
                    // −1) gives 2π − π/4. A positive real-only vector, (1, 0), gives 2π rather
                    // than 0. With a zero real part, the sign of the imaginary part picks 3π/2 or
                    // π/2, and π/2 also covers the all-zero vector.
                    if (Ua2 != 0)
                    {
                        fiAu = Math.Atan(Ua1 / Ua2);
                        if (fiAu <= 0)
                        {
                            if (Ua2 < 0)
                            {
                                angUA = Math.PI + fiAu;
                            }
                            else
                            {
                                angUA = 2 * Math.PI + fiAu;
                            }
                        }
                        else if (Ua2 < 0)
                        {
                            angUA = Math.PI + fiAu;
                        }
                        else
                        {
                            angUA = fiAu;
                        }
                    }
                    else if (Ua1 < 0)
                    {
                        angUA = 3 * Math.PI / 2;
                    }
                    else
                    {
                        angUA = Math.PI / 2;
                    }
                    // The same quadrant rules are applied to the B voltage. The raw arctangent
                    // left in fiBu is overwritten below for scheme 1 or 2.
                    if (Ub2 != 0)
                    {
                        fiBu = Math.Atan(Ub1 / Ub2);
                        if (fiBu <= 0)
                        {
                            if (Ub2 < 0)
                            {
                                angUB = Math.PI + fiBu;
                            }
                            else
                            {
                                angUB = 2 * Math.PI + fiBu;
                            }
                        }
                        else if (Ub2 < 0)
                        {
                            angUB = Math.PI + fiBu;
                        }
                        else
                        {
                            angUB = fiBu;
                        }
                    }
                    else if (Ub1 < 0)
                    {
                        angUB = 3 * Math.PI / 2;
                    }
                    else
                    {
                        angUB = Math.PI / 2;
                    }
                    if (Uc2 != 0)
                    {
                        fiCu = Math.Atan(Uc1 / Uc2);
                        if (fiCu <= 0)
                        {
                            if (Uc2 < 0)
                            {
                                angUC = Math.PI + fiCu;
                            }
                            else
                            {
                                angUC = 2 * Math.PI + fiCu;
                            }
                        }
                        else if (Uc2 < 0)
                        {
                            angUC = Math.PI + fiCu;
                        }
                        else
                        {
                            angUC = fiCu;
                        }
                    }
                    else if (Uc1 < 0)
                    {
                        angUC = 3 * Math.PI / 2;
                    }
                    else
                    {
                        angUC = Math.PI / 2;
                    }
                    if (Un2 != 0)
                    {
                        fiNu = Math.Atan(Un1 / Un2);
                        if (fiNu <= 0)
                        {
                            if (Un2 < 0)
                            {
                                angUN = Math.PI + fiNu;
                            }
                            else
                            {
                                angUN = 2 * Math.PI + fiNu;
                            }
                        }
                        else if (Un2 < 0)
                        {
                            angUN = Math.PI + fiNu;
                        }
                        else
                        {
                            angUN = fiNu;
                        }
                    }
                    else if (Un1 < 0)
                    {
                        angUN = 3 * Math.PI / 2;
                    }
                    else
                    {
                        angUN = Math.PI / 2;
                    }
                    // Current angles follow the same rules as voltage angles. KTT plays no part
                    // here, since only the direction of each pair matters.
                    if (Ia2 != 0)
                    {
                        fiAi = Math.Atan(Ia1 / Ia2);
                        if (fiAi <= 0)
                        {
                            if (Ia2 < 0)
                            {
                                angIA = Math.PI + fiAi;
                            }
                            else
                            {
                                angIA = 2 * Math.PI + fiAi;
                            }
                        }
                        else if (Ia2 < 0)
                        {
                            angIA = Math.PI + fiAi;
                        }
                        else
                        {
                            angIA = fiAi;
                        }
                    }
                    else if (Ia1 < 0)
                    {
                        angIA = 3 * Math.PI / 2;
                    }
                    else
                    {
                        angIA = Math.PI / 2;
                    }
                    if (Ib2 != 0)
                    {
                        fiBi = Math.Atan(Ib1 / Ib2);
                        if (fiBi <= 0)
                        {
                            if (Ib2 < 0)
                            {
                                angIB = Math.PI + fiBi;
                            }
                            else
                            {
                                angIB = 2 * Math.PI + fiBi;
                            }
                        }
                        else if (Ib2 < 0)
                        {
                            angIB = Math.PI + fiBi;
                        }
                        else
                        {
                            angIB = fiBi;
                        }
                    }
                    else if (Ib1 < 0)
                    {
                        angIB = 3 * Math.PI / 2;
                    }
                    else
                    {
                        angIB = Math.PI / 2;
                    }
                    if (Ic2 != 0)
                    {
                        fiCi = Math.Atan(Ic1 / Ic2);
                        if (fiCi <= 0)
                        {
                            if (Ic2 < 0)
                            {
                                angIC = Math.PI + fiCi;
                            }
                            else
                            {
                                angIC = 2 * Math.PI + fiCi;
                            }
                        }
                        else if (Ic2 < 0)
                        {
                            angIC = Math.PI + fiCi;
                        }
                        else
                        {
                            angIC = fiCi;
                        }
                    }
                    else if (Ic1 < 0)
                    {
                        angIC = 3 * Math.PI / 2;
                    }
                    else
                    {
                        angIC = Math.PI / 2;
                    }
                    if (In2 != 0)
                    {
                        fiNi = Math.Atan(In1 / In2);
                        if (fiNi <= 0)
                        {
                            if (In2 < 0)
                            {
                                angIN = Math.PI + fiNi;
                            }
                            else
                            {
                                angIN = 2 * Math.PI + fiNi;
                            }
                        }
                        else if (In2 < 0)
                        {
                            angIN = Math.PI + fiNi;
                        }
                        else
                        {
                            angIN = fiNi;
                        }
                    }
                    else if (In1 < 0)
                    {
                        angIN = 3 * Math.PI / 2;
                    }
                    else
                    {
                        angIN = Math.PI / 2;
                    }

                    //углы относительно напряжения фазы A
                    if (shema == 1)
                    {
                        // Scheme 1 measures everything from the A voltage, which is forced to 0. A
                        // 2π offset is added and then removed once if the result exceeds π. For
                        // example, angUA = 2π and angUB = 4π/3 give 4π/3, which becomes −2π/3,
                        // i.e. −120°.
                        fiAu = 0;
                        fiBu = angUB + 2 * Math.PI - angUA;
                        if (fiBu > Math.PI)
                        {
                            fiBu -= 2 * Math.PI;
                        }
                        fiCu = angUC + 2 * Math.PI - angUA;
                        if (fiCu > Math.PI)
                        {
                            fiCu -= 2 * Math.PI;
                        }
                        // No 2π is added here, so a current lagging its voltage gives a negative
                        // value. For example, angUA = 2π and angIA = 2π − 0.5 give −0.5.
                        fiAi = angIA - angUA;
                        if (fiAi > Math.PI)
                        {
                            fiAi -= 2 * Math.PI;
                        }
                        fiBi = angIB + 2 * Math.PI - angUA;
                        if (fiBi > Math.PI)
                        {
                            fiBi -= 2 * Math.PI;
                        }
                        fiCi = angIC + 2 * Math.PI - angUA;
                        if (fiCi > Math.PI)
                        {
                            fiCi -= 2 * Math.PI;
                        }
                        // fiNi is made relative to the A voltage, but fiNu is not reassigned in
                        // either scheme. It keeps the raw arctangent of the N voltage.
                        fiNi = angIN + 2 * Math.PI - angUA;
                        if (fiNi > Math.PI)
                        {
                            fiNi -= 2 * Math.PI;
                        }
                    }
                    else if (shema == 2)
                    {
                        // Scheme 2 fixes the A voltage angle at π/6 and fills fiBi from the C
                        // current and fiCi from the B current. fiNi keeps its raw arctangent here.
                        fiAu = Math.PI / 6;
                        fiBu = angUB + 2 * Math.PI - angUA;
                        if (fiBu > Math.PI)
                        {
                            fiBu -= 2 * Math.PI;
                        }
                        fiCu = angUC + 2 * Math.PI - angUA;
                        if (fiCu > Math.PI)
                        {
                            fiCu -= 2 * Math.PI;
                        }
                        fiAi = angIA - angUA;
                        if (fiAi > Math.PI)
                        {
                            fiAi -= 2 * Math.PI;
                        }
                        fiBi = angIC + 2 * Math.PI - angUA;
                        if (fiBi > Math.PI)
                        {
                            fiBi -= 2 * Math.PI;
                        }
                        fiCi = angIB + 2 * Math.PI - angUA;
                        if (fiCi > Math.PI)
                        {
                            fiCi -= 2 * Math.PI;
                        }
                    }


                    // Every value is quoted, and commas are replaced by points so a decimal-comma
                    // culture still produces numbers with decimal points. The timestamp uses the
                    // same second-resolution format as the select. phiA..phiN fill the cosA..cosN
                    // columns.
                    statement = "INSERT INTO dbAn_kn (ins_nom, date_time, harm_nom, KuA, KuB, KuC, KiA, KiB, KiC, PA, PB, PC, QA, QB, QC, cosA, cosB, cosC, KuN, Kin, Pn, QN, cosN) VALUES('"
                                                   + Convert.ToInt32(row[0]) + "', '" + Convert.ToDateTime(row[1]).ToString("yyyy-MM-dd HH:mm:ss") + "', '" + Convert.ToInt32(row[2]) + "', '" + KuA.ToString().Replace(',', '.') + "', '" + KuB.ToString().Replace(',', '.') + "', '"
                                                   + KuC.ToString().Replace(',', '.') + "', '" + KiA.ToString().Replace(',', '.') + "', '" + KiB.ToString().Replace(',', '.') + "', '" + KiC.ToString().Replace(',', '.') + "', '" + PA.ToString().Replace(',', '.') + "', '"
                                                   + PB.ToString().Replace(',', '.') + "', '" + PC.ToString().Replace(',', '.') + "', '" + QA.ToString().Replace(',', '.') + "', '" + QB.ToString().Replace(',', '.') + "', '" + QC.ToString().Replace(',', '.') + "', '"
                                                   + phiA.ToString().Replace(',', '.') + "', '" + phiB.ToString().Replace(',', '.') + "', '" + phiC.ToString().Replace(',', '.') + "', '" +
                                                   KuN.ToString().Replace(',', '.') + "', '" + KiN.ToString().Replace(',', '.') + "', '" + PN.ToString().Replace(',', '.') + "', '" + QN.ToString().Replace(',', '.') + "', '" + phiN.ToString().Replace(',', '.') + "'); ";

                    // This inserts the harmonic-1 dbAn_kn row. It goes out before the sequence
                    // figures are computed, since that row does not include them.
                    db_ins(statement);

                    #region прямая и обратная
                    ////////Отдельно расчет для коэффициентов k1u и k1i
                    double Punp = Ua2 + (-0.5 * Ub2 - 0.8660254 * Ub1) + (-0.5 * Uc2 + 0.8660254 * Uc1);
                    // This forms the positive-sequence sum with (x2, x1) as (real, imaginary). B
                    // is rotated by +120° and C by −120° (0.8660254 = sin 60°). In a balanced set,
                    // A = 311∠0, B = 311∠−120° and C = 311∠120° all line up, so the real part is
                    // about 933 and the imaginary part about 0.
                    double Qunp = Ua1 + (0.8660254 * Ub2 - 0.5 * Ub1) + (-0.8660254 * Uc2 - 0.5 * Uc1);
                    double Pinp = Ia2 + (-0.5 * Ib2 - 0.8660254 * Ib1) + (-0.5 * Ic2 + 0.8660254 * Ic1);
                    double Qinp = Ia1 + (0.8660254 * Ib2 - 0.5 * Ib1) + (-0.8660254 * Ic2 - 0.5 * Ic1);

                    // Dividing by 3 and by √2 gives an RMS value. In the balanced example, 933 / 3
                    // / 1.414 ≈ 219.9, the same as UA.
                    k1u = Math.Sqrt(Math.Pow(Punp, 2) + Math.Pow(Qunp, 2)) / 3 / Math.Sqrt(2);
                    k1i = Math.Sqrt(Math.Pow(Pinp, 2) + Math.Pow(Qinp, 2)) / 3 / Math.Sqrt(2);

                    //нулевая последовательность
                    if (shema < 1.5)
                    {
                        // The zero-sequence sum is the plain vector sum of the three phases. It is
                        // 0 for the balanced example above.
                        double Pu0 = Ua2 + Ub2 + Uc2;
                        double Qu0 = Ua1 + Ub1 + Uc1;
                        double Pi0 = Ia2 + Ib2 + Ic2;
                        double Qi0 = Ia1 + Ib1 + Ic1;
                        try
                        {
                            // The percentage is taken relative to k1u. A zero k1u produces
                            // Infinity or NaN rather than an exception. The checks in the
                            // harmonic-40 branch turn those into 0 before the value is stored.
                            K0u = Math.Sqrt(Math.Pow(Pu0, 2) + Math.Pow(Qu0, 2)) / 3 / k1u * 100.0;
                        }
                        catch
                        {
                            K0u = 0;
                        }
                        try
                        {
                            K0i = Math.Sqrt(Math.Pow(Pi0, 2) + Math.Pow(Qi0, 2)) / 3 / k1i * 100.0;
                        }
                        catch
                        {
                            K0i = 0;
                        }
                        try
                        {
                            // The angle is atan(real/imag) of the voltage sum minus the same for
                            // the current sum. For a balanced set both ratios are 0/0, so Fi0 is
                            // NaN until the harmonic-40 checks zero it.
                            Fi0 = Math.Atan(Pu0 / Qu0) - Math.Atan(Pi0 / Qi0);
                        }
                        catch
                        {
                            Fi0 = 0;
                        }
                    }
                    else
                    {
                        // When the scheme value is 1.5 or above, the zero-sequence figures are
                        // stored as 0.
                        K0u = 0;
                        K0i = 0;
                        Fi0 = 0;
                    }

                    //обратная последовательность
                    double Puobr = Ua2 + (-0.5 * Ub2 + 0.8660254 * Ub1) + (-0.5 * Uc2 - 0.8660254 * Uc1);
                    // The negative-sequence sum reverses the rotations: B is turned by −120° and C
                    // by +120°. For the balanced example, A∠0, B∠120° and C∠240° cancel to 0, so
                    // K2u comes out 0.
                    double Quobr = Ua1 + (-0.8660254 * Ub2 - 0.5 * Ub1) + (0.8660254 * Uc2 - 0.5 * Uc1);
                    double Piobr = Ia2 + (-0.5 * Ib2 + 0.8660254 * Ib1) + (-0.5 * Ic2 - 0.8660254 * Ic1);
                    double Qiobr = Ia1 + (-0.8660254 * Ib2 - 0.5 * Ib1) + (0.8660254 * Ic2 - 0.5 * Ic1);
                    try
                    {
                        // As with K0u, a zero k1u gives a non-finite value, which the harmonic-40
                        // checks reset to 0.
                        K2u = Math.Sqrt(Math.Pow(Puobr, 2) + Math.Pow(Quobr, 2)) / 3 / k1u * 100.0;
                    }
                    catch
                    {
                        K2u = 0;
                    }
                    try
                    {
                        K2i = Math.Sqrt(Math.Pow(Piobr, 2) + Math.Pow(Qiobr, 2)) / 3 / k1i * 100.0;
                    }
                    catch
                    {
                        K2i = 0;
                    }
                    try
                    {
                        // Fi2 uses the same atan(real/imag) difference as Fi0, applied to the
                        // negative-sequence sums.
                        Fi2 = Math.Atan(Puobr / Quobr) - Math.Atan(Piobr / Qiobr);
                    }
                    catch
                    {
                        Fi2 = 0;
                    }
                    #endregion

                    //добавление квадратов основной составляющей напряжения и тока
                    S40uA = S_up_A;
                    // These sums start from the fundamental squares, so the totals reached at
                    // harmonic 40 cover harmonics 1 through 40.
                    S40uB = S_up_B;
                    S40uC = S_up_C;
                    S40uN = S_up_n;
                    S40iA = S_ui_A;
                    S40iB = S_ui_B;
                    S40iC = S_ui_C;
                    S40iN = S_ui_n;
                }
                else if (Convert.ToInt32(row[2]) == 40)
                {
                    //квадраты напряжений k-ой гармоники
                    double S_kuA = Math.Round(Math.Pow(Ua2, 2) + Math.Pow(Ua1, 2), 10);
                    // The harmonic-40 branch first does what the middle-harmonic branch does:
                    // squares, percentages, powers and one dbAn_kn row. It then closes the
                    // timestamp by converting the sums and writing the dbAn_par row.
                    double S_kuB = Math.Round(Math.Pow(Ub2, 2) + Math.Pow(Ub1, 2), 10);
                    double S_kuC = Math.Round(Math.Pow(Uc2, 2) + Math.Pow(Uc1, 2), 10);
                    double S_kuN = Math.Round(Math.Pow(Un2, 2) + Math.Pow(Un1, 2), 10);
                    //квадраты токов k-ой гармоники
                    double S_kiA = Math.Round(Math.Pow(Ia2, 2) + Math.Pow(Ia1, 2), 10);
                    double S_kiB = Math.Round(Math.Pow(Ib2, 2) + Math.Pow(Ib1, 2), 10);
                    double S_kiC = Math.Round(Math.Pow(Ic2, 2) + Math.Pow(Ic1, 2), 10);
                    double S_kiN = Math.Round(Math.Pow(In2, 2) + Math.Pow(In1, 2), 10);
                    // Harmonic 40 is added before the sums are converted to percentages below.
                    // Otherwise it would be left out of the total.
                    S40KuA += S_kuA;
                    S40KuB += S_kuB;
                    S40KuC += S_kuC;
                    S40KuN += S_kuN;
                    S40KiA += S_kiA;
                    S40KiB += S_kiB;
                    S40KiC += S_kiC;
                    S40KiN += S_kiN;
                    try
                    {
                        // Each harmonic percentage is the ratio of amplitudes. For example, a
                        // harmonic of amplitude 15.55 against a 311 fundamental gives sqrt(241.8 /
                        // 96721) · 100 = 5.
                        KuA = Math.Sqrt(S_kuA / S_up_A) * 100.0;//перерасчет в проценты к квадрату осн. составляющей
                    }
                    catch
                    {
                        KuA = 0;
                    }
                    if (Double.IsNaN(KuA))
                    {
                        KuA = 0;
                    }
                    try
                    {
                        KuB = Math.Sqrt(S_kuB / S_up_B) * 100.0;
                    }
                    catch
                    {
                        KuB = 0;
                    }
                    if (Double.IsNaN(KuB))
                    {
                        KuB = 0;
                    }
                    // A non-zero harmonic over a zero fundamental gives +Infinity rather than an
                    // exception. This check stores 0 instead.
                    if (Double.IsInfinity(KuB))
                    {
                        KuB = 0;
                    }
                    try
                    {
                        KuC = Math.Sqrt(S_kuC / S_up_C) * 100.0;
                    }
                    catch
                    {
                        KuC = 0;
                    }
                    if (Double.IsNaN(KuC))
                    {
                        KuC = 0;
                    }
                    if (Double.IsInfinity(KuC))
                    {
                        KuC = 0;
                    }
                    try
                    {
                        KuN = Math.Sqrt(S_kuN / S_up_n) * 100.0;
                    }
                    catch
                    {
                        KuN = 0;
                    }
                    if (Double.IsNaN(KuN))
                    {
                        KuN = 0;
                    }
                    if (Double.IsInfinity(KuN))
                    {
                        KuN = 0;
                    }
                    try
                    {
                        KiA = Math.Sqrt(S_kiA / S_ui_A) * 100.0;
                    }
                    catch
                    {
                        KiA = 0;
                    }
                    if (Double.IsNaN(KiA))
                    {
                        KiA = 0;
                    }
                    if (Double.IsInfinity(KiA))
                    {
                        KiA = 0;
                    }
                    try
                    {
                        KiB = Math.Sqrt(S_kiB / S_ui_B) * 100.0;
                    }
                    catch
                    {
                        KiB = 0;
                    }
                    if (Double.IsNaN(KiB))
                    {
                        KiB = 0;
                    }
                    if (Double.IsInfinity(KiB))
                    {
                        KiB = 0;
                    }
                    try
                    {
                        KiC = Math.Sqrt(S_kiC / S_ui_C) * 100.0;
                    }
                    catch
                    {
                        KiC = 0;
                    }
                    if (Double.IsNaN(KiC))
                    {
                        KiC = 0;
                    }
                    if (Double.IsInfinity(KiC))
                    {
                        KiC = 0;
                    }
                    try
                    {
                        KiN = Math.Sqrt(S_kiN / S_ui_n) * 100.0;
                    }
                    catch
                    {
                        KiN = 0;
                    }
                    if (Double.IsNaN(KiN))
                    {
                        KiN = 0;
                    }
                    if (Double.IsInfinity(KiN))
                    {
                        KiN = 0;
                    }
                    if (shema <= 1.5)
                    {
                        PA = Math.Abs(KTT) * 1.0 / 2.0 * (Ua2 * Ia2 + Ua1 * Ia1);
                        PB = Math.Abs(KTT) * 1.0 / 2.0 * (Ub2 * Ib2 + Ub1 * Ib1);
                        PC = Math.Abs(KTT) * 1.0 / 2.0 * (Uc2 * Ic2 + Uc1 * Ic1);
                        PN = Math.Abs(KTT) * 1.0 / 2.0 * (Un2 * In2 + Un1 * In1);
                        QA = Math.Abs(KTT) * 1.0 / 2.0 * (Ua2 * Ia1 - Ua1 * Ia2);
                        QB = Math.Abs(KTT) * 1.0 / 2.0 * (Ub2 * Ib1 - Ub1 * Ib2);
                        QC = Math.Abs(KTT) * 1.0 / 2.0 * (Uc2 * Ic1 - Uc1 * Ic2);
                        QN = Math.Abs(KTT) * 1.0 / 2.0 * (Un2 * In1 - Un1 * In2);
                    }
                    else
                    {
                        PA = Math.Abs(KTT) * 1.0 / 2.0 * (Ua2 * Ia2 + Ua1 * Ia1 + (Uc2 * Ic2 + Uc1 * Ic1));
                        QA = Math.Abs(KTT) * 1.0 / 2.0 * (Ua2 * Ia1 - Ua1 * Ia2 + (Uc2 * Ic1 - Uc1 * Ic2));
                        PB = 0;
                        PC = 0;
                        PN = 0;
                        QB = 0;
                        QC = 0;
                        QN = 0;
                        double tmp = KuB;
                        KuB = KuC;
                        KuC = tmp;
                    }
                    // Adding to the sums started on the harmonic-1 row gives total P and Q over
                    // every processed harmonic.
                    psA += PA;
                    psB += PB;
                    psC += PC;
                    psN += PN;
                    qsA += QA;
                    qsB += QB;
                    qsC += QC;
                    qsN += QN;
                    if (QA != 0 && PA != 0)
                    {
                        try
                        {
                            phiA = Math.Atan(QA / PA);
                        }
                        catch
                        {
                            phiA = 0;
                        }
                    }
                    else
                    {
                        phiA = 0;
                    }
                    if (QB != 0 && PB != 0)
                    {
                        try
                        {
                            phiB = Math.Atan(QB / PB);
                        }
                        catch
                        {
                            phiB = 0;
                        }
                    }
                    else
                    {
                        phiB = 0;
                    }
                    if (QC != 0 && PC != 0)
                    {
                        try
                        {
                            phiC = Math.Atan(QC / PC);
                        }
                        catch
                        {
                            phiC = 0;
                        }
                    }
                    else
                    {
                        phiC = 0;
                    }
                    if (QN != 0 && PN != 0)
                    {
                        try
                        {
                            phiN = Math.Atan(QN / PN);
                        }
                        catch
                        {
                            phiN = 0;
                        }
                    }
                    else
                    {
                        phiN = 0;
                    }
                    // This is the dbAn_kn row for harmonic 40, in the same layout and formatting
                    // as the harmonic-1 insert.
                    statement = "INSERT INTO dbAn_kn (ins_nom, date_time, harm_nom, KuA, KuB, KuC, KiA, KiB, KiC, PA, PB, PC, QA, QB, QC, cosA, cosB, cosC, KuN, Kin, Pn, QN, cosN) VALUES('"
                                                  + Convert.ToInt32(row[0]) + "', '" + Convert.ToDateTime(row[1]).ToString("yyyy-MM-dd HH:mm:ss") + "', '" + Convert.ToInt32(row[2]) + "', '" + KuA.ToString().Replace(',', '.') + "', '" + KuB.ToString().Replace(',', '.') + "', '"
                                                  + KuC.ToString().Replace(',', '.') + "', '" + KiA.ToString().Replace(',', '.') + "', '" + KiB.ToString().Replace(',', '.') + "', '" + KiC.ToString().Replace(',', '.') + "', '" + PA.ToString().Replace(',', '.') + "', '"
                                                  + PB.ToString().Replace(',', '.') + "', '" + PC.ToString().Replace(',', '.') + "', '" + QA.ToString().Replace(',', '.') + "', '" + QB.ToString().Replace(',', '.') + "', '" + QC.ToString().Replace(',', '.') + "', '"
                                                  + phiA.ToString().Replace(',', '.') + "', '" + phiB.ToString().Replace(',', '.') + "', '" + phiC.ToString().Replace(',', '.') + "', '" +
                                                  KuN.ToString().Replace(',', '.') + "', '" + KiN.ToString().Replace(',', '.') + "', '" + PN.ToString().Replace(',', '.') + "', '" + QN.ToString().Replace(',', '.') + "', '" + phiN.ToString().Replace(',', '.') + "'); ";

                    db_ins(statement);
                    // The harmonic-40 squares complete the total-square sums used by the control
                    // points and the D40 columns.
                    S40uA += S_kuA;
                    S40uB += S_kuB;
                    S40uC += S_kuC;
                    S40uN += S_kuN;
                    S40iA += S_kiA;
                    S40iB += S_kiB;
                    S40iC += S_kiC;
                    S40iN += S_kiN;

                    //расчет относительных содержаний высших гармоник
                    S40KuA = Math.Sqrt(S40KuA / S_up_A) * 100;
                    // The sums are overwritten in place with percentages of the fundamental. For
                    // example, harmonic squares totalling 967.21 against 96721 give sqrt(0.01) ·
                    // 100 = 10. The variables then hold percentages until the next harmonic-1 row
                    // resets them.
                    S40KuB = Math.Sqrt(S40KuB / S_up_B) * 100;
                    S40KuC = Math.Sqrt(S40KuC / S_up_C) * 100;
                    S40KuN = Math.Sqrt(S40KuN / S_up_n) * 100;
                    S40KiA = Math.Sqrt(S40KiA / S_ui_A) * 100;
                    S40KiB = Math.Sqrt(S40KiB / S_ui_B) * 100;
                    S40KiC = Math.Sqrt(S40KiC / S_ui_C) * 100;
                    S40KiN = Math.Sqrt(S40KiN / S_ui_n) * 100;

                    #region запись параметров
                    //расчет абсолютных содержаний высших гармоник
                    double controlPointUA = Convert.ToDouble(dt10m_name.Rows[0][0]) - S40uA;
                    // Following the select order, columns 0 to 7 of dt10m_name are DuA, DiA, DuB,
                    // DiB, DuC, DiC, DuN and DiN. Each control point is the stored value minus the
                    // accumulated square sum for that channel. The table was loaded by this
                    // timestamp's harmonic-1 row.
                    double controlPointIA = Convert.ToDouble(dt10m_name.Rows[0][1]) - S40iA;
                    double controlPointUB = Convert.ToDouble(dt10m_name.Rows[0][2]) - S40uB;
                    double controlPointIB = Convert.ToDouble(dt10m_name.Rows[0][3]) - S40iB;
                    double controlPointUC = Convert.ToDouble(dt10m_name.Rows[0][4]) - S40uC;
                    double controlPointIC = Convert.ToDouble(dt10m_name.Rows[0][5]) - S40iC;
                    double controlPointUN, controlPointIN;
                    try
                    { controlPointUN = Convert.ToDouble(dt10m_name.Rows[0][6]) - S40uN; }
                    catch
                    { controlPointUN = 0; }
                    try
                    { controlPointIN = Convert.ToDouble(dt10m_name.Rows[0][7]) - S40iN; }
                    catch
                    { controlPointIN = 0; }

                    //действующие значения напряжений и токов
                    double UAs = Math.Sqrt(Convert.ToDouble(dt10m_name.Rows[0][0]));
                    // These RMS values are the square roots of the stored DuX and DiX values,
                    // without KTT scaling. The N values get the same NULL guard as the control
                    // points.
                    double UBs = Math.Sqrt(Convert.ToDouble(dt10m_name.Rows[0][2]));
                    double UCs = Math.Sqrt(Convert.ToDouble(dt10m_name.Rows[0][4]));
                    double UNs, INs;
                    try
                    { UNs = Math.Sqrt(Convert.ToDouble(dt10m_name.Rows[0][6])); }
                    catch
                    { UNs = 0; }
                    double IAs = Math.Sqrt(Convert.ToDouble(dt10m_name.Rows[0][1]));
                    double IBs = Math.Sqrt(Convert.ToDouble(dt10m_name.Rows[0][3]));
                    double ICs = Math.Sqrt(Convert.ToDouble(dt10m_name.Rows[0][5]));
                    try
                    { INs = Math.Sqrt(Convert.ToDouble(dt10m_name.Rows[0][7])); }
                    catch
                    { INs = 0; }

                    double KnAu, KnBu, KnCu, KnNu, KnAi, KnBi, KnCi, KnNi;
                    // A negative remainder gives 0. Otherwise the value is sqrt(2 · remainder /
                    // fundamental square) · 100. For example, a remainder of 1500 against 48000
                    // gives sqrt(0.0625) · 100 = 25.
                    if (controlPointUA >= 0)
                    {
                        KnAu = Math.Sqrt(2.0 * controlPointUA / S_up_A) * 100;
                    }
                    else
                    {
                        KnAu = 0;
                    }
                    if (Double.IsNaN(KnAu))
                    {
                        KnAu = 0;
                    }
                    if (Double.IsInfinity(KnAu))
                    {
                        KnAu = 0;
                    }
                    if (controlPointUB >= 0)
                    {
                        KnBu = Math.Sqrt(2.0 * controlPointUB / S_up_B) * 100;
                    }
                    else
                    {
                        KnBu = 0;
                    }
                    if (Double.IsNaN(KnBu))
                    {
                        KnBu = 0;
                    }
                    if (Double.IsInfinity(KnBu))
                    {
                        KnBu = 0;
                    }
                    if (controlPointUC >= 0)
                    {
                        KnCu = Math.Sqrt(2.0 * controlPointUC / S_up_C) * 100;
                    }
                    else
                    {
                        KnCu = 0;
                    }
                    if (Double.IsNaN(KnCu))
                    {
                        KnCu = 0;
                    }
                    if (Double.IsInfinity(KnCu))
                    {
                        KnCu = 0;
                    }
                    if (controlPointUN >= 0)
                    {
                        KnNu = Math.Sqrt(2.0 * controlPointUN / S_up_n) * 100;
                    }
                    else
                    {
                        KnNu = 0;
                    }
                    if (Double.IsNaN(KnNu))
                    {
                        KnNu = 0;
                    }
                    if (Double.IsInfinity(KnNu))
                    {
                        KnNu = 0;
                    }
                    if (controlPointIA >= 0)
                    {
                        KnAi = Math.Sqrt(2.0 * controlPointIA / S_ui_A) * 100;
                    }
                    else
                    {
                        KnAi = 0;
                    }
                    if (Double.IsNaN(KnAi))
                    {
                        KnAi = 0;
                    }
                    if (Double.IsInfinity(KnAi))
                    {
                        KnAi = 0;
                    }
                    if (controlPointIB >= 0)
                    {
                        KnBi = Math.Sqrt(2.0 * controlPointIB / S_ui_B) * 100;
                    }
                    else
                    {
                        KnBi = 0;
                    }
                    if (Double.IsNaN(KnBi))
                    {
                        KnBi = 0;
                    }
                    if (Double.IsInfinity(KnBi))
                    {
                        KnBi = 0;
                    }
                    if (controlPointIC >= 0)
                    {
                        KnCi = Math.Sqrt(2.0 * controlPointIC / S_ui_C) * 100;
                    }
                    else
                    {
                        KnCi = 0;
                    }
                    if (Double.IsNaN(KnCi))
                    {
                        KnCi = 0;
                    }
                    if (Double.IsInfinity(KnCi))
                    {
                        KnCi = 0;
                    }
                    if (controlPointIN >= 0)
                    {
                        KnNi = Math.Sqrt(2.0 * controlPointIN / S_ui_n) * 100;
                    }
                    else
                    {
                        KnNi = 0;
                    }
                    if (Double.IsNaN(KnNi))
                    {
                        KnNi = 0;
                    }
                    if (Double.IsInfinity(KnNi))
                    {
                        KnNi = 0;
                    }

                    // From here on, every value that feeds the dbAn_par insert is checked for NaN
                    // and Infinity and reset to 0. That includes values computed on the harmonic-1
                    // row, so the statement contains only numbers.
                    if (Double.IsNaN(S40KiA))
                    {
                        S40KiA = 0;
                    }
                    if (Double.IsInfinity(S40KiA))
                    {
                        S40KiA = 0;
                    }
                    if (Double.IsNaN(S40KiB))
                    {
                        S40KiB = 0;
                    }
                    if (Double.IsInfinity(S40KiB))
                    {
                        S40KiB = 0;
                    }
                    if (Double.IsNaN(S40KiC))
                    {
                        S40KiC = 0;
                    }
                    if (Double.IsInfinity(S40KiC))
                    {
                        S40KiC = 0;
                    }
                    if (Double.IsNaN(S40KiN))
                    {
                        S40KiN = 0;
                    }
                    if (Double.IsInfinity(S40KiN))
                    {
                        S40KiN = 0;
                    }
                    if (Double.IsNaN(S40KuA))
                    {
                        S40KuA = 0;
                    }
                    if (Double.IsInfinity(S40KuA))
                    {
                        S40KuA = 0;
                    }
                    if (Double.IsNaN(S40KuB))
                    {
                        S40KuB = 0;
                    }
                    if (Double.IsInfinity(S40KuB))
                    {
                        S40KuB = 0;
                    }
                    if (Double.IsNaN(S40KuC))
                    {
                        S40KuC = 0;
                    }
                    if (Double.IsInfinity(S40KuC))
                    {
                        S40KuC = 0;
                    }
                    if (Double.IsNaN(S40KuN))
                    {
                        S40KuN = 0;
                    }
                    if (Double.IsInfinity(S40KuN))
                    {
                        S40KuN = 0;
                    }
                    if (Double.IsNaN(K2u))
                    {
                        K2u = 0;
                    }
                    if (Double.IsInfinity(K2u))
                    {
                        K2u = 0;
                    }
                    if (Double.IsNaN(K2i))
                    {
                        K2i = 0;
                    }
                    if (Double.IsInfinity(K2i))
                    {
                        K2i = 0;
                    }
                    if (Double.IsNaN(K0u))
                    {
                        K0u = 0;
                    }
                    if (Double.IsInfinity(K0u))
                    {
                        K0u = 0;
                    }
                    if (Double.IsNaN(K0i))
                    {
                        K0i = 0;
                    }
                    if (Double.IsInfinity(K0i))
                    {
                        K0i = 0;
                    }
                    if (Double.IsNaN(Fi2))
                    {
                        Fi2 = 0;
                    }
                    if (Double.IsInfinity(Fi2))
                    {
                        Fi2 = 0;
                    }
                    if (Double.IsNaN(Fi0))
                    {
                        Fi0 = 0;
                    }
                    if (Double.IsInfinity(Fi0))
                    {
                        Fi0 = 0;
                    }
                    if (Double.IsNaN(S40uA))
                    {
                        S40uA = 0;
                    }
                    if (Double.IsInfinity(S40uA))
                    {
                        S40uA = 0;
                    }
                    if (Double.IsNaN(S40uB))
                    {
                        S40uB = 0;
                    }
                    if (Double.IsInfinity(S40uB))
                    {
                        S40uB = 0;
                    }
                    if (Double.IsNaN(S40uC))
                    {
                        S40uC = 0;
                    }
                    if (Double.IsInfinity(S40uC))
                    {
                        S40uC = 0;
                    }
                    if (Double.IsNaN(S40uN))
                    {
                        S40uN = 0;
                    }
                    if (Double.IsInfinity(S40uN))
                    {
                        S40uN = 0;
                    }
                    if (Double.IsNaN(S40iA))
                    {
                        S40iA = 0;
                    }
                    if (Double.IsInfinity(S40iA))
                    {
                        S40iA = 0;
                    }
                    if (Double.IsNaN(S40iB))
                    {
                        S40iB = 0;
                    }
                    if (Double.IsInfinity(S40iB))
                    {
                        S40iB = 0;
                    }
                    if (Double.IsNaN(S40iC))
                    {
                        S40iC = 0;
                    }
                    if (Double.IsInfinity(S40iC))
                    {
                        S40iC = 0;
                    }
                    if (Double.IsNaN(S40iN))
                    {
                        S40iN = 0;
                    }
                    if (Double.IsInfinity(S40iN))
                    {
                        S40iN = 0;
                    }
                    if (Double.IsNaN(controlPointUA))
                    {
                        controlPointUA = 0;
                    }
                    if (Double.IsInfinity(controlPointUA))
                    {
                        controlPointUA = 0;
                    }
                    if (Double.IsNaN(controlPointUB))
                    {
                        controlPointUB = 0;
                    }
                    if (Double.IsInfinity(controlPointUB))
                    {
                        controlPointUB = 0;
                    }
                    if (Double.IsNaN(controlPointUC))
                    {
                        controlPointUC = 0;
                    }
                    if (Double.IsInfinity(controlPointUC))
                    {
                        controlPointUC = 0;
                    }
                    if (Double.IsNaN(controlPointUN))
                    {
                        controlPointUN = 0;
                    }
                    if (Double.IsInfinity(controlPointUN))
                    {
                        controlPointUN = 0;
                    }
                    if (Double.IsNaN(controlPointIA))
                    {
                        controlPointIA = 0;
                    }
                    if (Double.IsInfinity(controlPointIA))
                    {
                        controlPointIA = 0;
                    }
                    if (Double.IsNaN(controlPointIB))
                    {
                        controlPointIB = 0;
                    }
                    if (Double.IsInfinity(controlPointIB))
                    {
                        controlPointIB = 0;
                    }
                    if (Double.IsNaN(controlPointIC))
                    {
                        controlPointIC = 0;
                    }
                    if (Double.IsInfinity(controlPointIC))
                    {
                        controlPointIC = 0;
                    }
                    if (Double.IsNaN(controlPointIN))
                    {
                        controlPointIN = 0;
                    }
                    if (Double.IsInfinity(controlPointIN))
                    {
                        controlPointIN = 0;
                    }
                    if (Double.IsNaN(psA))
                    {
                        psA = 0;
                    }
                    if (Double.IsInfinity(psA))
                    {
                        psA = 0;
                    }
                    if (Double.IsNaN(psB))
                    {
                        psB = 0;
                    }
                    if (Double.IsInfinity(psB))
                    {
                        psB = 0;
                    }
                    if (Double.IsNaN(psC))
                    {
                        psC = 0;
                    }
                    if (Double.IsInfinity(psC))
                    {
                        psC = 0;
                    }
                    if (Double.IsNaN(psN))
                    {
                        psN = 0;
                    }
                    if (Double.IsInfinity(psN))
                    {
                        psN = 0;
                    }
                    if (Double.IsNaN(qsA))
                    {
                        qsA = 0;
                    }
                    if (Double.IsInfinity(qsA))
                    {
                        qsA = 0;
                    }
                    if (Double.IsNaN(qsB))
                    {
                        qsB = 0;
                    }
                    if (Double.IsInfinity(qsB))
                    {
                        qsB = 0;
                    }
                    if (Double.IsNaN(qsC))
                    {
                        qsC = 0;
                    }
                    if (Double.IsInfinity(qsC))
                    {
                        qsC = 0;
                    }
                    if (Double.IsNaN(qsN))
                    {
                        qsN = 0;
                    }
                    if (Double.IsInfinity(qsN))
                    {
                        qsN = 0;
                    }
                    if (Double.IsNaN(UA))
                    {
                        UA = 0;
                    }
                    if (Double.IsInfinity(UA))
                    {
                        UA = 0;
                    }
                    if (Double.IsNaN(UB))
                    {
                        UB = 0;
                    }
                    if (Double.IsInfinity(UB))
                    {
                        UB = 0;
                    }
                    if (Double.IsNaN(UC))
                    {
                        UC = 0;
                    }
                    if (Double.IsInfinity(UC))
                    {
                        UC = 0;
                    }
                    if (Double.IsNaN(UN))
                    {
                        UN = 0;
                    }
                    if (Double.IsInfinity(UN))
                    {
                        UN = 0;
                    }
                    if (Double.IsNaN(IA))
                    {
                        IA = 0;
                    }
                    if (Double.IsInfinity(IA))
                    {
                        IA = 0;
                    }
                    if (Double.IsNaN(IB))
                    {
                        IB = 0;
                    }
                    if (Double.IsInfinity(IB))
                    {
                        IB = 0;
                    }
                    if (Double.IsNaN(IC))
                    {
                        IC = 0;
                    }
                    if (Double.IsInfinity(IC))
                    {
                        IC = 0;
                    }
                    if (Double.IsNaN(IN))
                    {
                        IN = 0;
                    }
                    if (Double.IsInfinity(IN))
                    {
                        IN = 0;
                    }
                    if (Double.IsNaN(UAs))
                    {
                        UAs = 0;
                    }
                    if (Double.IsInfinity(UAs))
                    {
                        UAs = 0;
                    }
                    if (Double.IsNaN(UBs))
                    {
                        UBs = 0;
                    }
                    if (Double.IsInfinity(UBs))
                    {
                        UBs = 0;
                    }
                    if (Double.IsNaN(UCs))
                    {
                        UCs = 0;
                    }
                    if (Double.IsInfinity(UCs))
                    {
                        UCs = 0;
                    }
                    if (Double.IsNaN(UNs))
                    {
                        UNs = 0;
                    }
                    if (Double.IsInfinity(UNs))
                    {
                        UNs = 0;
                    }
                    if (Double.IsNaN(IAs))
                    {
                        IAs = 0;
                    }
                    if (Double.IsInfinity(IAs))
                    {
                        IAs = 0;
                    }
                    if (Double.IsNaN(IBs))
                    {
                        IBs = 0;
                    }
                    if (Double.IsInfinity(IBs))
                    {
                        IBs = 0;
                    }
                    if (Double.IsNaN(ICs))
                    {
                        ICs = 0;
                    }
                    if (Double.IsInfinity(ICs))
                    {
                        ICs = 0;
                    }
                    if (Double.IsNaN(INs))
                    {
                        INs = 0;
                    }
                    if (Double.IsInfinity(INs))
                    {
                        INs = 0;
                    }
                    if (Double.IsNaN(fiAu))
                    {
                        fiAu = 0;
                    }
                    if (Double.IsInfinity(fiAu))
                    {
                        fiAu = 0;
                    }
                    if (Double.IsNaN(fiBu))
                    {
                        fiBu = 0;
                    }
                    if (Double.IsInfinity(fiBu))
                    {
                        fiBu = 0;
                    }
                    if (Double.IsNaN(fiCu))
                    {
                        fiCu = 0;
                    }
                    if (Double.IsInfinity(fiCu))
                    {
                        fiCu = 0;
                    }
                    if (Double.IsNaN(fiNu))
                    {
                        fiNu = 0;
                    }
                    if (Double.IsInfinity(fiNu))
                    {
                        fiNu = 0;
                    }
                    if (Double.IsNaN(fiAi))
                    {
                        fiAi = 0;
                    }
                    if (Double.IsInfinity(fiAi))
                    {
                        fiAi = 0;
                    }
                    if (Double.IsNaN(fiBi))
                    {
                        fiBi = 0;
                    }
                    if (Double.IsInfinity(fiBi))
                    {
                        fiBi = 0;
                    }
                    if (Double.IsNaN(fiCi))
                    {
                        fiCi = 0;
                    }
                    if (Double.IsInfinity(fiCi))
                    {
                        fiCi = 0;
                    }
                    if (Double.IsNaN(fiNi))
                    {
                        fiNi = 0;
                    }
                    if (Double.IsInfinity(fiNi))
                    {
                        fiNi = 0;
                    }
                    if (Double.IsNaN(k1u))
                    {
                        k1u = 0;
                    }
                    if (Double.IsInfinity(k1u))
                    {
                        k1u = 0;
                    }
                    if (Double.IsNaN(k1i))
                    {
                        k1i = 0;
                    }
                    if (Double.IsInfinity(k1i))
                    {
                        k1i = 0;
                    }

                    // Apparent power is the magnitude of the accumulated P and Q. For example, psA
                    // = 3 and qsA = 4 give 5. Only A to C are computed this way; the SsN column is
                    // filled with UNs · INs.
                    double SsA = Math.Sqrt(Math.Pow(psA, 2) + Math.Pow(qsA, 2));
                    double SsB = Math.Sqrt(Math.Pow(psB, 2) + Math.Pow(qsB, 2));
                    double SsC = Math.Sqrt(Math.Pow(psC, 2) + Math.Pow(qsC, 2));

                    /////////////////////ИНСЕРТ/////////////////////////
                    statement = "INSERT INTO dbAn_par (ins_nom, date_time, KuA, KuB, KuC, KiA, KiB, KiC, KuN, KiN, K2u, K0u, K2i, K0i, Fi2, Fi0, D40uA, D40uB, D40uC, D40uN, dDuA, dDuB, dDuc, dDuN, D40iA, D40iB, D40iC, D40iN, dDiA, dDiB, dDic, dDiN, PsA, PsB, PsC, PsN, QsA, QsB, QsC, QsN, SsA, SsB, SsC, SsN, UA, UB, UC, UN, IA, IB, IC, INg, UAs, UBs, UCs, UNs, IAs, IBs, ICs, INs, FiAu, FiBu, FiCu, FiNu, FiAi, FiBi, FiCi, FiNi, cosA, cosB, cosC, cosN,KnAu, KnBu, KnCu, KnNu, KnAi, KnBi, KnCi, KnNi, k1u, k1i) VALUES('"
                        + Convert.ToInt32(row[0]) + "', '" + Convert.ToDateTime(row[1]).ToString("yyyy-MM-dd HH:mm:ss")
     + "', '" + S40KuA.ToString().Replace(',', '.')
     + "', '" + S40KuB.ToString().Replace(',', '.')
     + "', '" + S40KuC.ToString().Replace(',', '.')
     + "', '" + S40KiA.ToString().Replace(',', '.')
     + "', '" + S40KiB.ToString().Replace(',', '.')
     + "', '" + S40KiC.ToString().Replace(',', '.')
     + "', '" + S40KuN.ToString().Replace(',', '.')
     + "', '" + S40KiN.ToString().Replace(',', '.')
     + "', '" + K2u.ToString().Replace(',', '.')
     + "', '" + K0u.ToString().Replace(',', '.')
     + "', '" + K2i.ToString().Replace(',', '.')
     + "', '" + K0i.ToString().Replace(',', '.')
     + "', '" + Fi2.ToString().Replace(',', '.')
     + "', '" + Fi0.ToString().Replace(',', '.')
     + "', '" + S40uA.ToString().Replace(',', '.')
     + "', '" + S40uB.ToString().Replace(',', '.')
     + "', '" + S40uC.ToString().Replace(',', '.')
     + "', '" + S40uN.ToString().Replace(',', '.')
     + "', '" + controlPointUA.ToString().Replace(',', '.')
     + "', '" + controlPointUB.ToString().Replace(',', '.')
     + "', '" + controlPointUC.ToString().Replace(',', '.')
     + "', '" + controlPointUN.ToString().Replace(',', '.')
     + "', '" + S40iA.ToString().Replace(',', '.')
     + "', '" + S40iB.ToString().Replace(',', '.')
     + "', '" + S40iC.ToString().Replace(',', '.')
     + "', '" + S40iN.ToString().Replace(',', '.')
     + "', '" + controlPointIA.ToString().Replace(',', '.')
     + "', '" + controlPointIB.ToString().Replace(',', '.')
     + "', '" + controlPointIC.ToString().Replace(',', '.')
     + "', '" + controlPointIN.ToString().Replace(',', '.')
     + "', '" + psA.ToString().Replace(',', '.')
     + "', '" + psB.ToString().Replace(',', '.')
     + "', '" + psC.ToString().Replace(',', '.')
     + "', '" + psN.ToString().Replace(',', '.')
     + "', '" + qsA.ToString().Replace(',', '.')
     + "', '" + qsB.ToString().Replace(',', '.')
     + "', '" + qsC.ToString().Replace(',', '.')
     + "', '" + qsN.ToString().Replace(',', '.')
     + "', '" + SsA.ToString().Replace(',', '.')
     + "', '" + SsB.ToString().Replace(',', '.')
     + "', '" + SsC.ToString().Replace(',', '.')
     + "', '" + (UNs * INs).ToString().Replace(',', '.')
     + "', '" + UA.ToString().Replace(',', '.')
     + "', '" + UB.ToString().Replace(',', '.')
     + "', '" + UC.ToString().Replace(',', '.')
     + "', '" + UN.ToString().Replace(',', '.')
     + "', '" + IA.ToString().Replace(',', '.')
     + "', '" + IB.ToString().Replace(',', '.')
     + "', '" + IC.ToString().Replace(',', '.')
     + "', '" + IN.ToString().Replace(',', '.')
     + "', '" + UAs.ToString().Replace(',', '.')
     + "', '" + UBs.ToString().Replace(',', '.')
     + "', '" + UCs.ToString().Replace(',', '.')
     + "', '" + UNs.ToString().Replace(',', '.')
     + "', '" + IAs.ToString().Replace(',', '.')
     + "', '" + IBs.ToString().Replace(',', '.')
     + "', '" + ICs.ToString().Replace(',', '.')
     + "', '" + INs.ToString().Replace(',', '.')
     + "', '" + fiAu.ToString().Replace(',', '.')
     + "', '" + fiBu.ToString().Replace(',', '.')
     + "', '" + fiCu.ToString().Replace(',', '.')
     + "', '" + fiNu.ToString().Replace(',', '.')
     + "', '" + fiAi.ToString().Replace(',', '.')
     + "', '" + fiBi.ToString().Replace(',', '.')
     + "', '" + fiCi.ToString().Replace(',', '.')
     + "', '" + fiNi.ToString().Replace(',', '.')
     + "', '" + Math.Cos(fiAu - fiAi).ToString().Replace(',', '.')
     + "', '" + Math.Cos(fiBu - fiBi).ToString().Replace(',', '.')
     + "', '" + Math.Cos(fiCu - fiCi).ToString().Replace(',', '.')
     + "', '" + Math.Cos(fiNu - fiNi).ToString().Replace(',', '.')
     + "', '" + KnAu.ToString().Replace(',', '.')
     + "', '" + KnBu.ToString().Replace(',', '.')
     + "', '" + KnCu.ToString().Replace(',', '.')
     + "', '" + KnNu.ToString().Replace(',', '.')
     + "', '" + KnAi.ToString().Replace(',', '.')
     + "', '" + KnBi.ToString().Replace(',', '.')
     + "', '" + KnCi.ToString().Replace(',', '.')
     + "', '" + KnNi.ToString().Replace(',', '.')
     + "', '" + k1u.ToString().Replace(',', '.')
     + "', '" + k1i.ToString().Replace(',', '.') + "'); ";
                    // This writes the single summary row for the timestamp, and the skip test on
                    // later calls looks for exactly this row. The cosA..cosN columns hold
                    // Math.Cos(voltage angle − current angle). For example, with scheme 1, fiAu =
                    // 0 and fiAi = −0.5 give cos 0.5 ≈ 0.878.
                    db_ins(statement);
                    #endregion
                }
                else
                {
                    //квадраты напряжений k-ой гармоники
                    double S_kuA = Math.Round(Math.Pow(Ua2, 2) + Math.Pow(Ua1, 2), 10);
                    // Any harmonic number other than 1 and 40 lands in this branch. It uses the
                    // fundamental squares from the latest harmonic-1 row and adds to the sums
                    // without writing a summary.
                    double S_kuB = Math.Round(Math.Pow(Ub2, 2) + Math.Pow(Ub1, 2), 10);
                    double S_kuC = Math.Round(Math.Pow(Uc2, 2) + Math.Pow(Uc1, 2), 10);
                    double S_kuN = Math.Round(Math.Pow(Un2, 2) + Math.Pow(Un1, 2), 10);
                    //квадраты токов k-ой гармоники
                    double S_kiA = Math.Round(Math.Pow(Ia2, 2) + Math.Pow(Ia1, 2), 10);
                    double S_kiB = Math.Round(Math.Pow(Ib2, 2) + Math.Pow(Ib1, 2), 10);
                    double S_kiC = Math.Round(Math.Pow(Ic2, 2) + Math.Pow(Ic1, 2), 10);
                    double S_kiN = Math.Round(Math.Pow(In2, 2) + Math.Pow(In1, 2), 10);
                    // These sums build toward the total-harmonic percentages. Only the harmonic-40
                    // branch turns them into percentages.
                    S40KuA += S_kuA;
                    S40KuB += S_kuB;
                    S40KuC += S_kuC;
                    S40KuN += S_kuN;
                    S40KiA += S_kiA;
                    S40KiB += S_kiB;
                    S40KiC += S_kiC;
                    S40KiN += S_kiN;
                    // These are the same per-harmonic percentages as in the harmonic-40 branch. A
                    // zero fundamental gives NaN or Infinity, which the checks set to 0.
                    try
                    { KuA = Math.Sqrt(S_kuA / S_up_A) * 100.0; }//перерасчет в проценты к квадрату осн. составляющей
                    catch
                    { KuA = 0; }
                    if (Double.IsNaN(KuA))
                    {
                        KuA = 0;
                    }
                    try
                    { KuB = Math.Sqrt(S_kuB / S_up_B) * 100.0; }
                    catch
                    { KuB = 0; }
                    if (Double.IsNaN(KuB))
                    {
                        KuB = 0;
                    }
                    if (Double.IsInfinity(KuB))
                    {
                        KuB = 0;
                    }
                    try
                    { KuC = Math.Sqrt(S_kuC / S_up_C) * 100.0; }
                    catch
                    { KuC = 0; }
                    if (Double.IsNaN(KuC))
                    {
                        KuC = 0;
                    }
                    if (Double.IsInfinity(KuC))
                    {
                        KuC = 0;
                    }
                    try
                    { KuN = Math.Sqrt(S_kuN / S_up_n) * 100.0; }
                    catch
                    { KuN = 0; }
                    if (Double.IsNaN(KuN))
                    {
                        KuN = 0;
                    }
                    if (Double.IsInfinity(KuN))
                    {
                        KuN = 0;
                    }
                    try
                    { KiA = Math.Sqrt(S_kiA / S_ui_A) * 100.0; }
                    catch
                    { KiA = 0; }
                    if (Double.IsNaN(KiA))
                    {
                        KiA = 0;
                    }
                    if (Double.IsInfinity(KiA))
                    {
                        KiA = 0;
                    }
                    try
                    { KiB = Math.Sqrt(S_kiB / S_ui_B) * 100.0; }
                    catch
                    { KiB = 0; }
                    if (Double.IsNaN(KiB))
                    {
                        KiB = 0;
                    }
                    if (Double.IsInfinity(KiB))
                    {
                        KiB = 0;
                    }
                    try
                    { KiC = Math.Sqrt(S_kiC / S_ui_C) * 100.0; }
                    catch
                    { KiC = 0; }
                    if (Double.IsNaN(KiC))
                    {
                        KiC = 0;
                    }
                    if (Double.IsInfinity(KiC))
                    {
                        KiC = 0;
                    }
                    try
                    { KiN = Math.Sqrt(S_kiN / S_ui_n) * 100.0; }
                    catch
                    { KiN = 0; }
                    if (Double.IsNaN(KiN))
                    {
                        KiN = 0;
                    }
                    if (Double.IsInfinity(KiN))
                    {
                        KiN = 0;
                    }
                    if (shema <= 1.5)
                    {
                        PA = Math.Abs(KTT) * 1.0 / 2.0 * (Ua2 * Ia2 + Ua1 * Ia1);
                        PB = Math.Abs(KTT) * 1.0 / 2.0 * (Ub2 * Ib2 + Ub1 * Ib1);
                        PC = Math.Abs(KTT) * 1.0 / 2.0 * (Uc2 * Ic2 + Uc1 * Ic1);
                        PN = Math.Abs(KTT) * 1.0 / 2.0 * (Un2 * In2 + Un1 * In1);
                        QA = Math.Abs(KTT) * 1.0 / 2.0 * (Ua2 * Ia1 - Ua1 * Ia2);
                        QB = Math.Abs(KTT) * 1.0 / 2.0 * (Ub2 * Ib1 - Ub1 * Ib2);
                        QC = Math.Abs(KTT) * 1.0 / 2.0 * (Uc2 * Ic1 - Uc1 * Ic2);
                        QN = Math.Abs(KTT) * 1.0 / 2.0 * (Un2 * In1 - Un1 * In2);
                    }
                    else
                    {
                        PA = Math.Abs(KTT) * 1.0 / 2.0 * (Ua2 * Ia2 + Ua1 * Ia1 + (Uc2 * Ic2 + Uc1 * Ic1));
                        QA = Math.Abs(KTT) * 1.0 / 2.0 * (Ua2 * Ia1 - Ua1 * Ia2 + (Uc2 * Ic1 - Uc1 * Ic2));
                        PB = 0;
                        PC = 0;
                        PN = 0;
                        QB = 0;
                        QC = 0;
                        QN = 0;
                        double tmp = KuB;
                        KuB = KuC;
                        KuC = tmp;
                    }
                    // Each middle harmonic's P and Q add to the totals that the harmonic-40 row
                    // stores as PsX and QsX.
                    psA += PA;
                    psB += PB;
                    psC += PC;
                    psN += PN;
                    qsA += QA;
                    qsB += QB;
                    qsC += QC;
                    qsN += QN;
                    if (QA != 0 && PA != 0)
                    {
                        try
                        {
                            phiA = Math.Atan(QA / PA);
                        }
                        catch
                        {
                            phiA = 0;
                        }
                    }
                    else
                    {
                        phiA = 0;
                    }
                    if (QB != 0 && PB != 0)
                    {
                        try
                        {
                            phiB = Math.Atan(QB / PB);
                        }
                        catch
                        {
                            phiB = 0;
                        }
                    }
                    else
                    {
                        phiB = 0;
                    }
                    if (QC != 0 && PC != 0)
                    {
                        try
                        {
                            phiC = Math.Atan(QC / PC);
                        }
                        catch
                        {
                            phiC = 0;
                        }
                    }
                    else
                    {
                        phiC = 0;
                    }
                    if (QN != 0 && PN != 0)
                    {
                        try
                        {
                            phiN = Math.Atan(QN / PN);
                        }
                        catch
                        {
                            phiN = 0;
                        }
                    }
                    else
                    {
                        phiN = 0;
                    }
                    // One dbAn_kn row is written per middle harmonic, in the same layout as the
                    // other two inserts.
                    statement = "INSERT INTO dbAn_kn (ins_nom, date_time, harm_nom, KuA, KuB, KuC, KiA, KiB, KiC, PA, PB, PC, QA, QB, QC, cosA, cosB, cosC, KuN, Kin, Pn, QN, cosN) VALUES('"
                                                  + Convert.ToInt32(row[0]) + "', '" + Convert.ToDateTime(row[1]).ToString("yyyy-MM-dd HH:mm:ss") + "', '" + Convert.ToInt32(row[2]) + "', '" + KuA.ToString().Replace(',', '.') + "', '" + KuB.ToString().Replace(',', '.') + "', '"
                                                  + KuC.ToString().Replace(',', '.') + "', '" + KiA.ToString().Replace(',', '.') + "', '" + KiB.ToString().Replace(',', '.') + "', '" + KiC.ToString().Replace(',', '.') + "', '" + PA.ToString().Replace(',', '.') + "', '"
                                                  + PB.ToString().Replace(',', '.') + "', '" + PC.ToString().Replace(',', '.') + "', '" + QA.ToString().Replace(',', '.') + "', '" + QB.ToString().Replace(',', '.') + "', '" + QC.ToString().Replace(',', '.') + "', '"
                                                  + phiA.ToString().Replace(',', '.') + "', '" + phiB.ToString().Replace(',', '.') + "', '" + phiC.ToString().Replace(',', '.') + "', '" +
                                                  KuN.ToString().Replace(',', '.') + "', '" + KiN.ToString().Replace(',', '.') + "', '" + PN.ToString().Replace(',', '.') + "', '" + QN.ToString().Replace(',', '.') + "', '" + phiN.ToString().Replace(',', '.') + "'); ";

                    db_ins(statement);
                    //добавление квадратов k-ой гармоники напряжения и тока
                    S40uA += S_kuA;
                    // These sums carry on to the harmonic-40 row. This branch writes no summary,
                    // so a timestamp without a harmonic-40 row never reaches dbAn_par and is not
                    // skipped on a later call.
                    S40uB += S_kuB;
                    S40uC += S_kuC;
                    S40uN += S_kuN;
                    S40iA += S_kiA;
                    S40iB += S_kiB;
                    S40iC += S_kiC;
                    S40iN += S_kiN;
                }
                // Each processed row steps the bar once, matching the step taken on the skip path.
                ui_call(() => toolStripProgressBar2.PerformStep());
            }
        }
    }
}
