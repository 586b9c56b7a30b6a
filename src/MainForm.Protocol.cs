/*
 * Summarises the records of data_10m, with the rows at the same index in data_anpar, whose
 * timestamp falls in a half-open interval, together with the data_anfur rows that carry the same
 * timestamp, into a ReportDataClass. Each quantity is checked against an inner and an outer limit.
 * The code keeps the extreme value inside the outer limit and beyond it. It counts records between
 * the two limits (the T1 counters) and beyond the outer limit (the T2 counters). Voltage limits
 * come from the percentage strings in wordForm's static fields, distortion limits from the
 * record's Unom, and per-harmonic limits from the def_harm table. After the scan, counts become
 * percentages of the records seen and voltage extremes become percentages of the last record's
 * Unom; everything is rounded to one decimal and returned through the out parameter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Keeper_2._0
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// dt_st is inclusive and dt_end exclusive. prt_nom and appNum must parse as integers, or
        /// Convert.ToInt32 throws at the very end, after the whole scan has run.
        /// </summary>
        private void temp_rasch_prot(DateTime dt_st, DateTime dt_end,string prt_nom, string appNum, out ReportDataClass result)
        {
            ReportDataClass report_data = new ReportDataClass();


            // Suffix n holds the lowest value inside the outer lower limit and nn the lowest
            // beyond it; v and vv do the same for the highest values on the upper side. The u1
            // values are absolute K1u readings, while the ua, ub and uc values are deviations from
            // Unom.
            double u1n = 0, u1nn = 0, u1v = 0, u1vv = 0;
            double uan = 0, uann = 0, uav = 0, uavv = 0;
            double ubn = 0, ubnn = 0, ubv = 0, ubvv = 0;
            double ucn = 0, ucnn = 0, ucv = 0, ucvv = 0;
            // Counters are incremented once per record and turned into percentages of k after the
            // loop; each T1 counter collects the upper and lower bands together, and so does each
            // T2 counter.
            double u1T1 = 0, u1T2 = 0, uaT1 = 0, uaT2 = 0, ubT1 = 0, ubT2 = 0, ucT1 = 0, ucT2 = 0;
            double kuav = 0, kuavv = 0, kuaT1 = 0, kuaT2 = 0;
            double kubv = 0, kubvv = 0, kubT1 = 0, kubT2 = 0;
            double kucv = 0, kucvv = 0, kucT1 = 0, kucT2 = 0;
            double k2v = 0, k2vv = 0, k0v = 0, k0vv = 0, k2T1 = 0, k2T2 = 0, k0T1 = 0, k0T2 = 0;
            // Frequency extremes start at 50 so that, once 50 is subtracted at the end, a side
            // with no readings reports 0.
            double fn = 50, fnn = 50, fv = 50, fvv = 50, fT1 = 0, fT2 = 0;
            // One column per harmonic number n, at index n-1. Row 0 marks that n was seen. For
            // phase A, rows 1 to 4 hold the maximum within 1.5 times the limit, the maximum beyond
            // it, the count between the limit and 1.5 times it, and the count beyond. Rows 5-8
            // hold the same for phase B and rows 9-12 for phase C.
            double[,] hrm_np = new double[13, 40];
            // Number of records inside the interval; it is the denominator of every percentage
            // computed after the loop.
            int k = 0;
            double norma = 8;
            // Four rows chosen by line_num and 39 columns, where column n-2 is the limit for
            // harmonic n from 2 to 40; the inner band ends at the entry itself and the outer band
            // at 1.5 times it.
            double[,] def_harm = { { 2, 5, 1, 6, 0.5, 5, 0.5, 1.5, 0.5, 3.5, 0.2, 3, 0.2, 0.3, 0.2, 2, 0.2, 1.5, 0.2, 0.2, 0.2, 1.5, 0.2, 1.5, 0.2, 1.5, 0.2, 1.5, 0.2, 1.5, 0.2, 0.2, 0.2, 1.5, 0.2, 1.5, 0.2, 1.5, 0.2 },
            { 1.5, 3, 0.7, 4, 0.3, 3, 0.3, 1, 0.3, 2, 0.2, 2, 0.2, 0.3, 0.2, 1.5, 0.2, 1, 0.2, 0.2, 0.2, 1, 0.2, 1, 0.2, 1, 0.2, 1, 0.2, 1, 0.2, 0.2, 0.2, 1, 0.2, 1, 0.2, 1, 0.2 },
            { 1, 3, 0.5, 3, 0.3, 2.5, 0.3, 1, 0.3, 2, 0.2, 1.5, 0.2, 0.3, 0.2, 1, 0.2, 1, 0.2, 0.2, 0.2, 1, 0.2, 1, 0.2, 1, 0.2, 1, 0.2, 1, 0.2, 0.2, 0.2, 1, 0.2, 1, 0.2, 1, 0.2 },
            { 0.5, 1.5, 0.3, 1.5, 0.2, 1, 0.2, 0.4, 0.2, 1, 0.2, 0.7, 0.2, 0.2, 0.2, 0.5, 0.2, 0.4, 0.2, 0.2, 0.2, 0.4, 0.2, 0.4, 0.2, 0.4, 0.2, 0.4, 0.2, 0.4, 0.2, 0.2, 0.2, 0.4, 0.2, 0.4, 0.2, 0.4, 0.2 } };
            int line_num = 0;
            // Overwritten for each record, so the conversions after the loop use the Unom of the
            // last record in the interval.
            double unomon = 0;
            // The dialog's limit strings are parsed with the current culture; the defaults 5, 10,
            // -5 and -10 become 0.05, 0.10, -0.05 and -0.10, so the lower limits act as negative
            // offsets wherever they are added to 1 or multiplied by Unom.
            double kpu = Convert.ToDouble(wordForm.dgnv1) / 100, kmu = Convert.ToDouble(wordForm.dgnv2) / 100;
            double kpn = Convert.ToDouble(wordForm.dgnn1) / 100, kmn = Convert.ToDouble(wordForm.dgnn2) / 100;
            // Counts frequency readings at or below 46; these are excluded from the frequency
            // denominator.
            int flag_err = 0;
            // Rows of data_10m and data_anpar are paired by the index i, so both tables need the
            // same row order, and data_anpar must have at least as many rows.
            for (int i = 0; i < data_10m.Rows.Count; i++)
            {
                if ((Convert.ToDateTime(data_10m.Rows[i][1]) >= dt_st) &&
                    (Convert.ToDateTime(data_10m.Rows[i][1]) < dt_end))
                {
                    // Seeds the K1u extremes with the first in-range record's Unom, so a side that
                    // never receives a reading ends up at 0 percent after the final conversion.
                    if (k == 0)
                    {
                        u1n = Convert.ToDouble(data_10m.Rows[i]["Unom"]);
                        u1nn = Convert.ToDouble(data_10m.Rows[i]["Unom"]);
                        u1v = u1n;
                        u1vv = u1n;
                    }


                    double UA, UB, UC;

                    unomon = Convert.ToDouble(data_10m.Rows[i]["Unom"]);
                    // UA becomes the deviation from Unom in the same units; for example, a UA of
                    // 231 with a Unom of 220 gives 11.
                    UA = Convert.ToDouble(data_anpar.Rows[i]["UA"]) - unomon;
                    UB = 0;
                    UC = 0;
                    // When Shema is not above 0.5, UB and UC stay 0; with a positive upper limit
                    // and a negative lower limit, 0 falls into none of the phase bands, so phases
                    // B and C get no counts and no extremes.
                    if (Convert.ToDouble(data_10m.Rows[i]["Shema"]) > 0.5)
                    {
                        UB = Convert.ToDouble(data_anpar.Rows[i]["UB"]) -unomon;
                        UC = Convert.ToDouble(data_anpar.Rows[i]["UC"]) - unomon;
                    }

                    // With a Unom of 220 and the default limits, the upper outer bound is 242 and
                    // the inner bound 231. A K1u of 235 can raise u1v and counts toward u1T1,
                    // while one of 245 is handled by the outer branch further down.
                    if ((Convert.ToDouble(data_anpar.Rows[i]["K1u"]) > unomon) &&
                        (Convert.ToDouble(data_anpar.Rows[i]["K1u"]) <= unomon * (1 + kmu)))
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["K1u"]) > u1v)
                        {
                            u1v = Convert.ToDouble(data_anpar.Rows[i]["K1u"]);
                        }
                        if ((Convert.ToDouble(data_anpar.Rows[i]["K1u"]) > unomon * (kpu + 1)) &&
                            (Convert.ToDouble(data_anpar.Rows[i]["K1u"]) <= unomon * (kmu + 1)))
                        {
                            u1T1++;
                        }
                    }

                    // This mirrors the upper side using the negative limits, with bounds of 198
                    // and 209 for a Unom of 220; a K1u exactly equal to Unom falls in neither band
                    // and is counted nowhere.
                    if ((Convert.ToDouble(data_anpar.Rows[i]["K1u"]) < unomon) &&
                        (Convert.ToDouble(data_anpar.Rows[i]["K1u"]) >= unomon * (kmn + 1)))
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["K1u"]) < u1n)
                        {
                            u1n = Convert.ToDouble(data_anpar.Rows[i]["K1u"]);
                        }
                        if ((Convert.ToDouble(data_anpar.Rows[i]["K1u"]) < unomon * (kpn + 1)) &&
                            (Convert.ToDouble(data_anpar.Rows[i]["K1u"]) >= unomon * (kmn + 1)))
                        {
                            u1T1++;
                        }
                    }
                    // Beyond the outer limit on either side, the extreme is recorded and u1T2 is
                    // counted.
                    if (Convert.ToDouble(data_anpar.Rows[i]["K1u"]) > unomon * (kmu + 1))
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["K1u"]) > u1vv)
                        {
                            u1vv = Convert.ToDouble(data_anpar.Rows[i]["K1u"]);
                        }
                        u1T2++;
                    }
                    if (Convert.ToDouble(data_anpar.Rows[i]["K1u"]) < unomon * (kmn + 1))
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["K1u"]) < u1nn)
                        {
                            u1nn = Convert.ToDouble(data_anpar.Rows[i]["K1u"]);
                        }
                        u1T2++;
                    }
                    //фаза A
                    if ((UA > 0) && (UA <= unomon * kmu))
                    {
                        // Phase checks work on deviations, so the bounds are simply kpu, kmu, kpn
                        // or kmn times Unom; for a Unom of 220, a UA of 15 counts toward uaT1 and
                        // a UA of 25 toward uaT2.
                        if ((UA > uav) && (UA <= unomon * kmu))
                        {
                            uav = UA;
                        }
                        if ((UA > kpu * unomon) && (UA <= unomon * kmu))
                        {
                            uaT1++;
                        }
                    }

                    // The lower side compares against negative products: with a Unom of 220, a UA
                    // of -15 lies between -22 and -11 and counts toward uaT1.
                    if ((UA < 0) && (UA >= unomon * kmn))
                    {

                        if ((UA < uan) && (UA >= unomon * kmn))
                        {
                            uan = UA;

                        }
                        if ((UA < kpn * unomon) && (UA >= unomon * kmn))
                        {
                            uaT1++;
                        }
                    }

                    if (UA > kmu * unomon)
                    {
                        if (UA > uavv)
                        {
                            uavv = UA;
                        }
                        uaT2++;
                    }
                    if (UA < kmn * unomon)
                    {
                        if (UA < uann)
                        {
                            uann = UA;
                        }
                        uaT2++;
                    }
                    //фаза B
                    if ((UB > 0) && (UB <= unomon * kmu))
                    {
                        // Phase B uses the same bands as phase A and stays at zero unless Shema is
                        // above 0.5.
                        if ((UB > ubv) && (UB <= unomon * kmu))
                        {
                            ubv = UB;
                        }
                        if ((UB > kpu * unomon) && (UB <= unomon * kmu))
                        {
                            ubT1++;
                        }
                    }

                    if ((UB < 0) && (UB >= unomon * kmn))
                    {

                        if ((UB < ubn) && (UB >= unomon * kmn))
                        {
                            ubn = UB;

                        }
                        if ((UB < kpn * unomon) && (UB >= unomon * kmn))
                        {
                            ubT1++;
                        }
                    }

                    if (UB > kmu * unomon)
                    {
                        if (UB > ubvv)
                        {
                            ubvv = UB;
                        }
                        ubT2++;
                    }
                    if (UB < kmn * unomon)
                    {
                        if (UB < ubnn)
                        {
                            ubnn = UB;
                        }
                        ubT2++;
                    }
                    //фаза C
                    if ((UC > 0) && (UC <= unomon * kmu))
                    {
                        // Phase C follows the same pattern as phases A and B.
                        if ((UC > ucv) && (UC <= unomon * kmu))
                        {
                            ucv = UC;
                        }
                        if ((UC > kpu * unomon) && (UC <= unomon * kmu))
                        {
                            ucT1++;
                        }
                    }

                    if ((UC < 0) && (UC >= unomon * kmn))
                    {

                        if ((UC < ucn) && (UC >= unomon * kmn))
                        {
                            ucn = UC;

                        }
                        if ((UC < kpn * unomon) && (UC >= unomon * kmn))
                        {
                            ucT1++;
                        }
                    }

                    if (UC > kmu * unomon)
                    {
                        if (UC > ucvv)
                        {
                            ucvv = UC;
                        }
                        ucT2++;
                    }
                    if (UC < kmn * unomon)
                    {
                        if (UC < ucnn)
                        {
                            ucnn = UC;
                        }
                        ucT2++;
                    }

                    //nomer norm
                    if (Convert.ToDouble(data_10m.Rows[i]["Unom"]) == 220)
                    {
                        // The distortion limit norma and the harmonic table row line_num depend on
                        // Unom: 220 gives 8 and row 0; above 220 and below 25000 gives 5 and row
                        // 1; exactly 35000 gives 4 and row 2; above 35000 gives 2 and row 3. Any
                        // other Unom matches no branch and keeps the values from the previous
                        // record, or 8 and row 0 for the first record.
                        norma = 8;
                        line_num = 0;
                    }
                    if ((Convert.ToDouble(data_10m.Rows[i]["Unom"]) > 220) &&
                        (Convert.ToDouble(data_10m.Rows[i]["Unom"]) < 25000))
                    {
                        norma = 5;
                        line_num = 1;
                    }
                    if (Convert.ToDouble(data_10m.Rows[i]["Unom"]) == 35000)
                    {
                        norma = 4;
                        line_num = 2;
                    }
                    if (Convert.ToDouble(data_10m.Rows[i]["Unom"]) > 35000)
                    {
                        norma = 2;
                        line_num = 3;
                    }

                    // With a norma of 8, a KuA above 8 and up to 12 counts toward kuaT1 and one
                    // above 12 toward kuaT2. Zero or negative values enter neither branch, and a
                    // positive value at or under 8 can still raise kuav.
                    if ((Convert.ToDouble(data_anpar.Rows[i]["KuA"]) > 0) &&
                      (Convert.ToDouble(data_anpar.Rows[i]["KuA"]) <= norma * 1.5))
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["KuA"]) > kuav)
                        {
                            kuav = Convert.ToDouble(data_anpar.Rows[i]["KuA"]);
                        }
                        if ((Convert.ToDouble(data_anpar.Rows[i]["KuA"]) > norma) &&
                            (Convert.ToDouble(data_anpar.Rows[i]["KuA"]) <= norma * 1.5))
                        {
                            kuaT1++;
                        }
                    }
                    if (Convert.ToDouble(data_anpar.Rows[i]["KuA"]) > norma * 1.5)
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["KuA"]) > kuavv)
                        {
                            kuavv = Convert.ToDouble(data_anpar.Rows[i]["KuA"]);
                        }
                        kuaT2++;
                    }
                    // Phase B uses the same norma-based bands as KuA.
                    if ((Convert.ToDouble(data_anpar.Rows[i]["KuB"]) > 0) &&
                      (Convert.ToDouble(data_anpar.Rows[i]["KuB"]) <= norma * 1.5))
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["KuB"]) > kubv)
                        {
                            kubv = Convert.ToDouble(data_anpar.Rows[i]["KuB"]);
                        }
                        if ((Convert.ToDouble(data_anpar.Rows[i]["KuB"]) > norma) &&
                            (Convert.ToDouble(data_anpar.Rows[i]["KuB"]) <= norma * 1.5))
                        {
                            kubT1++;
                        }
                    }
                    if (Convert.ToDouble(data_anpar.Rows[i]["KuB"]) > norma * 1.5)
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["KuB"]) > kubvv)
                        {
                            kubvv = Convert.ToDouble(data_anpar.Rows[i]["KuB"]);
                        }
                        kubT2++;
                    }
                    // Phase C uses the same norma-based bands as KuA.
                    if ((Convert.ToDouble(data_anpar.Rows[i]["KuC"]) > 0) &&
                      (Convert.ToDouble(data_anpar.Rows[i]["KuC"]) <= norma * 1.5))
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["KuC"]) > kucv)
                        {
                            kucv = Convert.ToDouble(data_anpar.Rows[i]["KuC"]);
                        }
                        if ((Convert.ToDouble(data_anpar.Rows[i]["KuC"]) > norma) &&
                            (Convert.ToDouble(data_anpar.Rows[i]["KuC"]) <= norma * 1.5))
                        {
                            kucT1++;
                        }
                    }
                    if (Convert.ToDouble(data_anpar.Rows[i]["KuC"]) > norma * 1.5)
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["KuC"]) > kucvv)
                        {
                            kucvv = Convert.ToDouble(data_anpar.Rows[i]["KuC"]);
                        }
                        kucT2++;
                    }
                    // K2u and K0u use fixed limits of 2 and 4 whatever the Unom: a value of 3
                    // counts in T1 and one of 4.5 counts in T2.
                    if ((Convert.ToDouble(data_anpar.Rows[i]["K2u"]) > 0) &&
                      (Convert.ToDouble(data_anpar.Rows[i]["K2u"]) <= 4))
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["K2u"]) > k2v)
                        {
                            k2v = Convert.ToDouble(data_anpar.Rows[i]["K2u"]);
                        }
                        if ((Convert.ToDouble(data_anpar.Rows[i]["K2u"]) > 2) &&
                            (Convert.ToDouble(data_anpar.Rows[i]["K2u"]) <= 4))
                        {
                            k2T1++;
                        }
                    }
                    if (Convert.ToDouble(data_anpar.Rows[i]["K2u"]) > 4)
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["K2u"]) > k2vv)
                        {
                            k2vv = Convert.ToDouble(data_anpar.Rows[i]["K2u"]);
                        }
                        k2T2++;
                    }
                    if ((Convert.ToDouble(data_anpar.Rows[i]["K0u"]) > 0) &&
                      (Convert.ToDouble(data_anpar.Rows[i]["K0u"]) <= 4))
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["K0u"]) > k0v)
                        {
                            k0v = Convert.ToDouble(data_anpar.Rows[i]["K0u"]);
                        }
                        if ((Convert.ToDouble(data_anpar.Rows[i]["K0u"]) > 2) &&
                            (Convert.ToDouble(data_anpar.Rows[i]["K0u"]) <= 4))
                        {
                            k0T1++;
                        }
                    }
                    if (Convert.ToDouble(data_anpar.Rows[i]["K0u"]) > 4)
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["K0u"]) > k0vv)
                        {
                            k0vv = Convert.ToDouble(data_anpar.Rows[i]["K0u"]);
                        }
                        k0T2++;
                    }

                    //частота
                    for (int j = 0; j < 60; j++)
                    {
                        // Columns 2 to 61 of a data_10m row hold sixty readings, and each is
                        // classified on its own. A reading of 50.3 counts in fT1 and may raise fv;
                        // 50.5 counts in fT2; 49.7 counts in fT1; 49.5 counts in fT2. A reading of
                        // exactly 50 counts nowhere but still enters the denominator.
                        if ((Convert.ToDouble(data_10m.Rows[i][j + 2]) > 50) &&
                           (Convert.ToDouble(data_10m.Rows[i][j + 2]) <= 50.4))
                        {
                            if (Convert.ToDouble(data_10m.Rows[i][j + 2]) > fv)
                            {
                                fv = Convert.ToDouble(data_10m.Rows[i][j + 2]);
                            }
                            if ((Convert.ToDouble(data_10m.Rows[i][j + 2]) > 50.2) &&
                                (Convert.ToDouble(data_10m.Rows[i][j + 2]) <= 50.4))
                            {
                                fT1++;
                            }
                        }
                        if ((Convert.ToDouble(data_10m.Rows[i][j + 2]) < 50) &&
                          (Convert.ToDouble(data_10m.Rows[i][j + 2]) >= 49.6))
                        {
                            if (Convert.ToDouble(data_10m.Rows[i][j + 2]) < fn)
                            {
                                fn = Convert.ToDouble(data_10m.Rows[i][j + 2]);
                            }
                            if ((Convert.ToDouble(data_10m.Rows[i][j + 2]) < 49.8) &&
                                (Convert.ToDouble(data_10m.Rows[i][j + 2]) >= 49.6))
                            {
                                fT1++;
                            }
                        }
                        if (Convert.ToDouble(data_10m.Rows[i][j + 2]) > 50.4)
                        {

                            if (Convert.ToDouble(data_10m.Rows[i][j + 2]) > fvv)
                            {
                                fvv = Convert.ToDouble(data_10m.Rows[i][j + 2]);
                            }
                            fT2++;
                        }
                        if ((Convert.ToDouble(data_10m.Rows[i][j + 2]) > 46) &&
                           (Convert.ToDouble(data_10m.Rows[i][j + 2]) < 49.6))
                        {

                            if (Convert.ToDouble(data_10m.Rows[i][j + 2]) < fnn)
                            {
                                fnn = Convert.ToDouble(data_10m.Rows[i][j + 2]);
                            }
                            fT2++;
                        }
                        // Readings at or below 46 are not classified; they are subtracted from the
                        // denominator of fT1 and fT2.
                        if (Convert.ToDouble(data_10m.Rows[i][j + 2]) <= 46)
                        {
                            flag_err++;
                        }

                    }



                    //гармоники
                    for (int j = 0; j < data_anfur.Rows.Count; j++)
                    {
                        // For every in-range record, the whole of data_anfur is scanned. Rows with
                        // the same timestamp and a harmonic number other than 1 are used, with
                        // column 2 supplying that number n.
                        if ((Convert.ToDateTime(data_10m.Rows[i][1]) == Convert.ToDateTime(data_anfur.Rows[j][1])) &&
                            (Convert.ToInt32(data_anfur.Rows[j][2]) != 1))
                        {
                            // Marks harmonic n as present; the report list is later built only
                            // from marked columns.
                            hrm_np[0, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] = Convert.ToInt32(data_anfur.Rows[j][2]);
                            // The limit for harmonic n is def_harm[line_num, n-2]; if that entry
                            // is 5, the inner band runs above 5 up to 7.5. Any value at or under
                            // 7.5 can raise the row 1 maximum, even one below the limit.
                            if (Convert.ToDouble(data_anfur.Rows[j]["KuA"]) <= def_harm[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2] * 1.5)
                            {
                                if (Convert.ToDouble(data_anfur.Rows[j]["KuA"]) > hrm_np[1, Convert.ToInt32(data_anfur.Rows[j][2]) - 1])
                                {
                                    hrm_np[1, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] = Convert.ToDouble(data_anfur.Rows[j]["KuA"]);
                                }
                                if ((Convert.ToDouble(data_anfur.Rows[j]["KuA"]) > def_harm[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2]) &&
                                    (Convert.ToDouble(data_anfur.Rows[j]["KuA"]) <= def_harm[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2] * 1.5))
                                {
                                    hrm_np[3, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] += 1;
                                }
                            }
                            // Values above 1.5 times the limit update the row 2 maximum and the
                            // row 4 count.
                            if (Convert.ToDouble(data_anfur.Rows[j]["KuA"]) > def_harm[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2] * 1.5)
                            {
                                if (Convert.ToDouble(data_anfur.Rows[j]["KuA"]) > hrm_np[2, Convert.ToInt32(data_anfur.Rows[j][2]) - 1])
                                {
                                    hrm_np[2, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] = Convert.ToDouble(data_anfur.Rows[j]["KuA"]);
                                }
                                hrm_np[4, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] += 1;
                            }

                            // Phases B and C repeat the phase A pattern in rows 5-8 and 9-12.
                            if (Convert.ToDouble(data_anfur.Rows[j]["KuB"]) <= def_harm[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2] * 1.5)
                            {
                                if (Convert.ToDouble(data_anfur.Rows[j]["KuB"]) > hrm_np[5, Convert.ToInt32(data_anfur.Rows[j][2]) - 1])
                                {
                                    hrm_np[5, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] = Convert.ToDouble(data_anfur.Rows[j]["KuB"]);
                                }
                                if ((Convert.ToDouble(data_anfur.Rows[j]["KuB"]) > def_harm[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2]) &&
                                    (Convert.ToDouble(data_anfur.Rows[j]["KuB"]) <= def_harm[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2] * 1.5))
                                {
                                    hrm_np[7, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] += 1;
                                }
                            }
                            if (Convert.ToDouble(data_anfur.Rows[j]["KuB"]) > def_harm[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2] * 1.5)
                            {
                                if (Convert.ToDouble(data_anfur.Rows[j]["KuB"]) > hrm_np[6, Convert.ToInt32(data_anfur.Rows[j][2]) - 1])
                                {
                                    hrm_np[6, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] = Convert.ToDouble(data_anfur.Rows[j]["KuB"]);
                                }
                                hrm_np[8, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] += 1;
                            }

                            if (Convert.ToDouble(data_anfur.Rows[j]["KuC"]) <= def_harm[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2] * 1.5)
                            {
                                if (Convert.ToDouble(data_anfur.Rows[j]["KuC"]) > hrm_np[9, Convert.ToInt32(data_anfur.Rows[j][2]) - 1])
                                {
                                    hrm_np[9, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] = Convert.ToDouble(data_anfur.Rows[j]["KuC"]);
                                }
                                if ((Convert.ToDouble(data_anfur.Rows[j]["KuC"]) > def_harm[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2]) &&
                                    (Convert.ToDouble(data_anfur.Rows[j]["KuC"]) <= def_harm[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2] * 1.5))
                                {
                                    hrm_np[11, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] += 1;
                                }
                            }
                            if (Convert.ToDouble(data_anfur.Rows[j]["KuC"]) > def_harm[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2] * 1.5)
                            {
                                if (Convert.ToDouble(data_anfur.Rows[j]["KuC"]) > hrm_np[10, Convert.ToInt32(data_anfur.Rows[j][2]) - 1])
                                {
                                    hrm_np[10, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] = Convert.ToDouble(data_anfur.Rows[j]["KuC"]);
                                }
                                hrm_np[12, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] += 1;
                            }
                        }
                    }
                    // k grows only for records inside the interval, after all of their checks have
                    // run.
                    k++;
                }
            }
            //переход к %
            u1T1 = (u1T1 / k) * 100;
            // Counts become percentages of the k records; for example, 3 of 144 records gives
            // about 2.08, later rounded to 2.1. When no record falls in the interval, k is 0 and
            // these double divisions yield NaN.
            u1T2 = (u1T2 / k) * 100;
            uaT1 = (uaT1 / k) * 100;
            uaT2 = (uaT2 / k) * 100;
            ubT1 = (ubT1 / k) * 100;
            ubT2 = (ubT2 / k) * 100;
            ucT1 = (ucT1 / k) * 100;
            ucT2 = (ucT2 / k) * 100;
            kuaT1 = (kuaT1 / k) * 100;
            kuaT2 = (kuaT2 / k) * 100;
            kubT1 = (kubT1 / k) * 100;
            kubT2 = (kubT2 / k) * 100;
            kucT1 = (kucT1 / k) * 100;
            kucT2 = (kucT2 / k) * 100;
            k2T1 = (k2T1 / k) * 100;
            k2T2 = (k2T2 / k) * 100;
            k0T1 = (k0T1 / k) * 100;
            k0T2 = (k0T2 / k) * 100;
            // The denominator is every reading of every record minus those at or below 46: 144
            // records give 8640 readings, and if 40 are at or below 46 the denominator is 8600.
            fT1 = (fT1 / (k * 60 - flag_err)) * 100;
            fT2 = (fT2 / (k * 60 - flag_err)) * 100;
            // j takes the values 3, 7 and 11, and j+1 gives 4, 8 and 12, so only the count rows of
            // hrm_np become percentages; the maximum rows keep their raw values.
            for (int j = 3; j < 13; j += 4)
            {
                for (int i = 0; i < 40; i++)
                {
                    hrm_np[j, i] = (hrm_np[j, i] / k) * 100;
                    hrm_np[j+1, i] = (hrm_np[j+1, i] / k) * 100;
                }
            }

            // K1u extremes are absolute values, so they become deviation percentages: a u1v of 235
            // with a unomon of 220 gives about 6.82, reported as 6.8.
            u1n = ((u1n - unomon) / unomon) * 100;
            u1v = ((u1v - unomon) / unomon) * 100;
            u1nn = ((u1nn - unomon) / unomon) * 100;
            u1vv = ((u1vv - unomon) / unomon) * 100;
            // Frequency extremes become deviations from 50; an fnn of 49.5 becomes -0.5.
            fn -= 50;
            fnn -= 50;
            fv -= 50;
            fvv -= 50;
            // Phase extremes are already deviations from Unom and only need scaling: a uav of 11
            // with a unomon of 220 gives 5.
            uan = (uan / unomon) * 100;
            uann = (uann / unomon) * 100;
            uav = (uav / unomon) * 100;
            uavv = (uavv / unomon) * 100;
            ubn = (ubn / unomon) * 100;
            ubnn = (ubnn / unomon) * 100;
            ubv = (ubv / unomon) * 100;
            ubvv = (ubvv / unomon) * 100;
            ucn = (ucn / unomon) * 100;
            ucnn = (ucnn / unomon) * 100;
            ucv = (ucv / unomon) * 100;
            ucvv = (ucvv / unomon) * 100;

            report_data.AppNum = Convert.ToInt32(appNum);
            // Dates are written as text in the current culture's default format.
            report_data.DateBegin = dt_st.ToString();
            report_data.DateEnd = dt_end.ToString();
            // Math.Round with one digit uses the default midpoint rule, which rounds to even.
            report_data.fn = Math.Round(fn, 1);
            report_data.fnn = Math.Round(fnn, 1);
            report_data.fT1 = Math.Round(fT1, 1);
            report_data.fT2 = Math.Round(fT2, 1);
            report_data.fv = Math.Round(fv, 1);
            report_data.fvv = Math.Round(fvv, 1);
            report_data.K0T1 = Math.Round(k0T1, 1);
            report_data.K0T2 = Math.Round(k0T2, 1);
            report_data.K0v = Math.Round(k0v, 1);
            report_data.K0vv = Math.Round(k0vv, 1);
            report_data.K2T1 = Math.Round(k2T1, 1);
            report_data.K2T2 = Math.Round(k2T2, 1);
            report_data.K2v = Math.Round(k2v, 1);
            report_data.K2vv = Math.Round(k2vv, 1);
            report_data.KuaT1 = Math.Round(kuaT1, 1);
            report_data.KuaT2 = Math.Round(kuaT2, 1);
            report_data.KUav = Math.Round(kuav, 1);
            report_data.KUavv = Math.Round(kuavv, 1);
            report_data.KubT1 = Math.Round(kubT1, 1);
            report_data.KubT2 = Math.Round(kubT2, 1);
            report_data.KUbv = Math.Round(kubv, 1);
            report_data.KUbvv = Math.Round(kubvv, 1);
            report_data.KucT1 = Math.Round(kucT1, 1);
            report_data.KucT2 = Math.Round(kucT2, 1);
            report_data.KUcv = Math.Round(kucv, 1);
            report_data.KUcvv = Math.Round(kucvv, 1);
            report_data.ProtNum = Convert.ToInt32(prt_nom);
            report_data.U1n = Math.Round(u1n, 1);
            report_data.U1nn = Math.Round(u1nn, 1);
            report_data.U1T1 = Math.Round(u1T1, 1);
            report_data.U1T2 = Math.Round(u1T2, 1);
            report_data.U1v = Math.Round(u1v, 1);
            report_data.U1vv = Math.Round(u1vv, 1);
            report_data.Uan = Math.Round(uan, 1);
            report_data.Uann = Math.Round(uann, 1);
            report_data.UaT1 = Math.Round(uaT1, 1);
            report_data.UaT2 = Math.Round(uaT2, 1);
            report_data.Uav = Math.Round(uav, 1);
            report_data.Uavv = Math.Round(uavv, 1);
            report_data.Ubn = Math.Round(ubn, 1);
            report_data.Ubnn = Math.Round(ubnn, 1);
            report_data.UbT1 = Math.Round(ubT1, 1);
            report_data.UbT2 = Math.Round(ubT2, 1);
            report_data.Ubv = Math.Round(ubv, 1);
            report_data.Ubvv = Math.Round(ubvv, 1);
            report_data.Ucn = Math.Round(ucn, 1);
            report_data.Ucnn = Math.Round(ucnn, 1);
            report_data.UcT1 = Math.Round(ucT1, 1);
            report_data.UcT2 = Math.Round(ucT2, 1);
            report_data.Ucv = Math.Round(ucv, 1);
            report_data.Ucvv = Math.Round(ucvv, 1);
            List<harm> hrm_list = new List<harm>();
            //формирование списка гармоник

            for (int i = 0; i < 40; i++)
            {
                // Only harmonics marked during the scan get a row; 0 means the harmonic was never
                // seen, and harmonic 1 is already skipped by the scan.
                if (hrm_np[0, i] != 0 && hrm_np[0, i] != 1)
                {
                    harm hrm_row = new harm();
                    // Column i of hrm_np belongs to harmonic i+1.
                    hrm_row.n = i + 1;

                    hrm_row.KnAv = Math.Round(hrm_np[1, i], 1);
                    hrm_row.KnAvv = Math.Round(hrm_np[2, i], 1);
                    hrm_row.KnAT1 = Math.Round(hrm_np[3, i], 1);
                    hrm_row.KnAT2 = Math.Round(hrm_np[4, i], 1);
                    hrm_row.KnBv = Math.Round(hrm_np[5, i], 1);
                    hrm_row.KnBvv = Math.Round(hrm_np[6, i], 1);
                    hrm_row.KnBT1 = Math.Round(hrm_np[7, i], 1);
                    hrm_row.KnBT2 = Math.Round(hrm_np[8, i], 1);
                    hrm_row.KnCv = Math.Round(hrm_np[9, i], 1);
                    hrm_row.KnCvv = Math.Round(hrm_np[10, i], 1);
                    hrm_row.KnCT1 = Math.Round(hrm_np[11, i], 1);
                    hrm_row.KnCT2 = Math.Round(hrm_np[12, i], 1);
                    // Column i-1 of def_harm is the entry for harmonic i+1, matching the n-2 index
                    // used during the scan; line_num here is whatever the last in-range record
                    // set.
                    hrm_row.KnNorm = Math.Round(def_harm[line_num, i - 1], 1);
                    hrm_row.KnPred = Math.Round(def_harm[line_num, i - 1] * 1.5, 1);
                    hrm_list.Add(hrm_row);
                }
            }
            report_data.Harm = hrm_list;
            // The out parameter is assigned only here, once every field and the harmonic list are
            // filled.
            result = report_data;
        }
    }
}
