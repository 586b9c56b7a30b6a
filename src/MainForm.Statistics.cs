/*
 * Derives six power-quality verdicts for a date range from the main form's tables. data_10m
 * supplies timestamped ten-minute rows with a nominal voltage, a scheme flag and sixty frequency
 * readings. data_anpar supplies voltage, distortion and unbalance values at the same row index,
 * and data_anfur supplies per-harmonic coefficients matched by timestamp. CalcResults walks the
 * in-range rows once and, for each quantity, tracks the extreme value and how many readings fall
 * between the normal and limit bounds or beyond the limit, then turns those counts into
 * percentages of the processed rows. The verdicts go into the caller's string array, and later
 * checks for absent data override earlier ones.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using ZedGraph;
using Microsoft.Reporting.WinForms;

namespace Keeper_2._0
{   
    //Главная форма
    public partial class MainForm : Form
    {
        /// <summary>
        /// Click handler with an empty body, so choosing this menu item has no effect.
        /// </summary>
        private void заПериодToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }
        //Расчет статистики 
        private void CalcResults(DateTime dt_st, DateTime dt_end, ref string[] rez_st)
        {
            //Результаты содержат информацию о том, соответствует ли измерение нужным нормам качества или нет
            for (int k = 0; k < 6; k++)
            {
                // Every slot starts as the compliant text and is only overwritten below, so rez_st
                // must hold at least six elements; it is filled in place: 0 voltage deviation, 1
                // frequency, 2 sinusoidal distortion, 3 harmonics, 4 negative-sequence and 5
                // zero-sequence unbalance.
                rez_st[k] = "Соответствует";
            }

            //Двумерный массив, первый индекс - параметр, второй - номер гармоники - доступ с 0
            double[,] hrm_np = new double[13, 40];
            //Количество ошибочных значений частоты
            int flag_err = 0;

            //Напряжение прямой последовательности: минимумы и максимумы в пределах и за пределами норм
            double U1_min = 0;
            // U1 extremes are absolute voltages, seeded with Unom by the first in-range row and
            // turned into percent of Unom after the loop.
            double U1_min_out = 0;
            double U1_max = 0;
            double U1_max_out = 0;

            //Отклонения фазных напряжений
            double UA_min = 0;
            // Phase extremes are signed deviations from Unom in volts, so 0 means no deviation;
            // the _out pair only moves for readings beyond the limit bounds.
            double UA_min_out = 0;
            double UA_max = 0;
            double UA_max_out = 0;

            double UB_min = 0;
            double UB_min_out = 0;
            double UB_max = 0;
            double UB_max_out = 0;

            double UC_min = 0;
            double UC_min_out = 0;
            double UC_max = 0;
            double UC_max_out = 0;

            //Количество значений между нормальной и предельной границами и за предельной границей
            double U1_cnt = 0;
            // Each counter becomes a percentage of processed rows after the loop: the plain
            // counter holds readings between the normal and limit bounds, and the _out counter
            // holds readings beyond the limit.
            double U1_cnt_out = 0;
            double UA_cnt = 0;
            double UA_cnt_out = 0;
            double UB_cnt = 0;
            double UB_cnt_out = 0;
            double UC_cnt = 0;
            double UC_cnt_out = 0;

            //Коэффициенты искажения синусоидальности по фазам
            double KuA_max = 0;
            // Ku bands use the voltage-dependent norm k_s_hrm as the normal bound and 1.5 times it
            // as the limit.
            double KuA_max_out = 0;
            double KuA_cnt = 0;
            double KuA_cnt_out = 0;

            double KuB_max = 0;
            double KuB_max_out = 0;
            double KuB_cnt = 0;
            double KuB_cnt_out = 0;

            double KuC_max = 0;
            double KuC_max_out = 0;
            double KuC_cnt = 0;
            double KuC_cnt_out = 0;

            //Коэффициенты несимметрии по обратной и нулевой последовательности
            double K2u_max = 0;
            // Unbalance coefficients are checked against fixed bounds of 2 for normal and 4 for
            // limit.
            double K2u_max_out = 0;
            double K0u_max = 0;
            double K0u_max_out = 0;
            double K2u_cnt = 0;
            double K2u_cnt_out = 0;
            double K0u_cnt = 0;
            double K0u_cnt_out = 0;

            //Частота
            double f_min = 50;
            // Frequency extremes start at 50, so only readings on the matching side of 50 move
            // them; zn_otkl_f counts readings 0.2 to 0.4 Hz off 50, and f_cnt_out counts those
            // further off but above 46.
            double f_min_out = 50;
            double f_max = 50;
            double f_max_out = 50;
            double zn_otkl_f = 0;
            double f_cnt_out = 0;

            //Количество обработанных строк
            int za = 0;
            // za counts in-range rows and divides every percentage; k_s_hrm and line_num keep
            // these defaults until a row's Unom selects other norms.
            double k_s_hrm = 8; //Нормально допустимый коэффициент искажения синусоидальности
            //Переменная типа двумерный массив - допустимые значения гармоник, начиная со 2-ой.
            //Первый индекс - на какой базе рассчитаны гармоники
            //0-220 В, 1- выше 220 В и ниже 25 кВ, 2-35кВ,3-выше 35 кВ
            double[,] GARM_dop = new double[4, 39] { { 2, 5, 1, 6, 0.5, 5, 0.5, 1.5, 0.5, 3.5, 0.2, 3, 0.2, 0.3, 0.2, 2, 0.2, 1.5, 0.2, 0.2, 0.2, 1.5, 0.2, 1.5, 0.2, 1.5, 0.2, 1.5, 0.2, 1.5, 0.2, 0.2, 0.2, 1.5, 0.2, 1.5, 0.2, 1.5, 0.2 }, 
                { 1.5, 3, 0.7, 4, 0.3, 3, 0.3, 1, 0.3, 2, 0.2, 2, 0.2, 0.3, 0.2, 1.5, 0.2, 1, 0.2, 0.2, 0.2, 1, 0.2, 1, 0.2, 1, 0.2, 1, 0.2, 1, 0.2, 0.2, 0.2, 1, 0.2, 1, 0.2, 1, 0.2 },
                { 1, 3, 0.5, 3, 0.3, 2.5, 0.3, 1, 0.3, 2, 0.2, 1.5, 0.2, 0.3, 0.2, 1, 0.2, 1, 0.2, 0.2, 0.2, 1, 0.2, 1, 0.2, 1, 0.2, 1, 0.2, 1, 0.2, 0.2, 0.2, 1, 0.2, 1, 0.2, 1, 0.2 }, 
                { 0.5, 1.5, 0.3, 1.5, 0.2, 1, 0.2, 0.4, 0.2, 1, 0.2, 0.7, 0.2, 0.2, 0.2, 0.5, 0.2, 0.4, 0.2, 0.2, 0.2, 0.4, 0.2, 0.4, 0.2, 0.4, 0.2, 0.4, 0.2, 0.4, 0.2, 0.2, 0.2, 0.4, 0.2, 0.4, 0.2, 0.4, 0.2 } };
            // line_num selects the GARM_dop row; columns are harmonic number minus 2, so the 39
            // columns cover harmonics 2 to 40.
            int line_num = 0;
            //Номинальное напряжение
            double Unom = 0;
            //Признак отсутствия фаз B и C
            bool b_err_23 = false;
            //Границы отклонения напряжения
            double d_gnv1 = (Convert.ToDouble(wordForm.dgnv1)) / 100;
            // The wordForm bounds are percentages turned into fractions, e.g. 10 becomes 0.1; the
            // gnn bounds are applied below Unom as Unom*(1+d), so they must be negative for the
            // lower bands to exist, e.g. -10 gives 198 V for Unom 220.
            double d_gnv2 = Convert.ToDouble(wordForm.dgnv2) / 100;
            double d_gnn1 = Convert.ToDouble(wordForm.dgnn1) / 100;
            double d_gnn2 = Convert.ToDouble(wordForm.dgnn2) / 100;

            // Rows are filtered on the timestamp in column 1 over the half-open range from dt_st
            // up to but excluding dt_end; skipped rows leave za unchanged.
            for (int i = 0; i < data_10m.Rows.Count; i++)
            {
                //Если строка между датами
                if ((Convert.ToDateTime(data_10m.Rows[i][1]) >= dt_st) && (Convert.ToDateTime(data_10m.Rows[i][1]) < dt_end))
                {
                    // The first in-range row seeds all four U1 extremes with its Unom, so U1_min
                    // only falls and U1_max only rises from nominal; if no reading crosses a
                    // limit, the _out values stay at Unom.
                    if (za == 0)
                    {
                        U1_min = Convert.ToDouble(data_10m.Rows[i]["Unom"]);
                        U1_min_out = Convert.ToDouble(data_10m.Rows[i]["Unom"]);
                        U1_max = U1_min;
                        U1_max_out = U1_min;
                    }
                    // Unom is overwritten per row, so after the loop it holds the last in-range
                    // row's value, and the U1 percentages are scaled by it.
                    Unom = Convert.ToDouble(data_10m.Rows[i]["Unom"]);

                    // data_anpar is read at the same index i as data_10m, so both tables must list
                    // rows in the same order; e.g. UA 231 with Unom 220 gives a deviation of 11.
                    double UA = Convert.ToDouble(data_anpar.Rows[i]["UA"]) - Unom;
                    double UB = 0;
                    double UC = 0;
                    if (Convert.ToDouble(data_10m.Rows[i]["Shema"]) > 0.5)
                    {
                        // A Shema above 0.5 marks a row that has phases B and C; otherwise UB and
                        // UC stay 0, which fails the positive and negative band checks below.
                        UB = Convert.ToDouble(data_anpar.Rows[i]["UB"]) - Unom;
                        UC = Convert.ToDouble(data_anpar.Rows[i]["UC"]) - Unom;
                    }
                    else
                    {
                        // A single row without phases B and C is enough to mark both unbalance
                        // verdicts as absent for the whole period.
                        b_err_23 = true;
                    }
                    // K1u is compared as an absolute voltage: with Unom 220, d_gnv1 0.05 and
                    // d_gnv2 0.10 the bounds are 231 and 242, so 235 can raise U1_max and is
                    // counted, 228 can only raise U1_max, and 245 goes to the _out branch.
                    double IU1 = Convert.ToDouble(data_anpar.Rows[i]["K1u"]);

                    //Работа с максимальными/минимальными значениями (для каждого результата)
                    if ((IU1 > Unom) && (IU1 <= Unom * (1 + d_gnv2)))
                    {
                        if (IU1 > U1_max)
                        {
                            U1_max = IU1;
                        }
                        // Only readings past the normal bound are counted; readings between Unom
                        // and that bound affect the extreme but not the count.
                        if ((IU1 > Unom * (d_gnv1 + 1)) && (IU1 <= Unom * (d_gnv2 + 1)))
                        {
                            U1_cnt++;
                        }
                    }
                    // Below Unom the same scheme is mirrored with the gnn bounds; a reading
                    // exactly equal to Unom enters neither band.
                    if ((IU1 < Unom) && (IU1 >= Unom * (d_gnn2 + 1)))
                    {
                        //Минимальные
                        if (IU1 < U1_min)
                        {
                            U1_min = IU1;
                        }
                        if ((IU1 < Unom * (d_gnn1 + 1)) && (IU1 >= Unom * (d_gnn2 + 1)))
                        {
                            U1_cnt++;
                        }
                    }

                    // Readings beyond the limit on either side share U1_cnt_out, so the counts
                    // above and below add up.
                    if (IU1 > Unom * (d_gnv2 + 1))
                    {
                        if (IU1 > U1_max_out)
                        {
                            U1_max_out = IU1;
                        }
                        U1_cnt_out++;
                    }
                    if (IU1 < Unom * (d_gnn2 + 1))
                    {
                        if (IU1 < U1_min_out)
                        {
                            U1_min_out = IU1;
                        }
                        U1_cnt_out++;
                    }

                    //Фаза A
                    if ((UA > 0) && (UA <= Unom * d_gnv2))
                    {
                        // Phase bands compare the deviation with Unom times the bound, without
                        // adding 1, because UA is already relative to Unom; e.g. Unom 220 and
                        // d_gnv2 0.10 put the limit at 22 V.
                        if ((UA > UA_max) && (UA <= Unom * d_gnv2))
                        {
                            UA_max = UA;
                        }
                        if ((UA > d_gnv1 * Unom) && (UA <= Unom * d_gnv2))
                        {
                            UA_cnt++;
                        }
                    }

                    // With bounds -0.05 and -0.10 on Unom 220, i.e. -11 and -22 V, a deviation of
                    // -15 can lower UA_min and is counted.
                    if ((UA < 0) && (UA >= Unom * d_gnn2))
                    {
                        if ((UA < UA_min) && (UA >= Unom * d_gnn2))
                        {
                            UA_min = UA;
                        }
                        if ((UA < d_gnn1 * Unom) && (UA >= Unom * d_gnn2))
                        {
                            UA_cnt++;
                        }
                    }

                    // Any phase-A reading beyond a limit makes the voltage verdict fail after the
                    // loop, because UA_cnt_out is compared with zero there.
                    if (UA > d_gnv2 * Unom)
                    {
                        if (UA > UA_max_out)
                        {
                            UA_max_out = UA;
                        }
                        UA_cnt_out++;
                    }
                    if (UA < d_gnn2 * Unom)
                    {
                        if (UA < UA_min_out)
                        {
                            UA_min_out = UA;
                        }
                        UA_cnt_out++;
                    }

                    //Фаза B
                    if ((UB > 0) && (UB <= Unom * d_gnv2))
                    {
                        // Phase B repeats the phase A bands on UB.
                        if ((UB > UB_max) && (UB <= Unom * d_gnv2))
                        {
                            UB_max = UB;
                        }
                        if ((UB > Unom * d_gnv1) && (UB <= Unom * d_gnv2))
                        {
                            UB_cnt++;
                        }
                    }

                    if ((UB < 0) && (UB >= Unom * d_gnn2))
                    {
                        if ((UB < UB_min) && (UB >= Unom * d_gnn2))
                        {
                            UB_min = UB;
                        }
                        if ((UB < Unom * d_gnn1) && (UB >= Unom * d_gnn2))
                        {
                            UB_cnt++;
                        }
                    }

                    // UB_cnt_out feeds the voltage verdict the same way as UA_cnt_out.
                    if (UB > d_gnv2 * Unom)
                    {
                        if (UB > UB_max_out)
                        {
                            UB_max_out = UB;
                        }
                        UB_cnt_out++;
                    }
                    if (UB < d_gnn2 * Unom)
                    {
                        if (UB < UB_min_out)
                        {
                            UB_min_out = UB;
                        }
                        UB_cnt_out++;
                    }

                    //Фаза C
                    if ((UC > 0) && (UC <= Unom * d_gnv2))
                    {
                        // Phase C repeats the same bands on UC.
                        if ((UC > UC_max) && (UC <= Unom * d_gnv2))
                        {
                            UC_max = UC;
                        }
                        if ((UC > Unom * d_gnv1) && (UC <= Unom * d_gnv2))
                        {
                            UC_cnt++;
                        }
                    }

                    if ((UC < 0) && (UC >= Unom * d_gnn2))
                    {
                        // The bound here is re-read from the row's Unom column, which is the same
                        // value held in Unom.
                        if ((UC < UC_min) && (UC >= Convert.ToDouble(data_10m.Rows[i]["Unom"]) * d_gnn2))
                        {
                            UC_min = UC;
                        }
                        if ((UC < Convert.ToDouble(data_10m.Rows[i]["Unom"]) * d_gnn1) && (UC >= Convert.ToDouble(data_10m.Rows[i]["Unom"]) * d_gnn2))
                        {
                            UC_cnt++;
                        }
                    }

                    if (UC > d_gnv2 * Unom)
                    {
                        if (UC > UC_max_out)
                        {
                            UC_max_out = UC;
                        }
                        UC_cnt_out++;
                    }
                    if (UC < d_gnn2 * Unom)
                    {
                        if (UC < UC_min_out)
                        {
                            UC_min_out = UC;
                        }
                        UC_cnt_out++;
                    }

                    //Выбор норм по номинальному напряжению
                    if (Convert.ToDouble(data_10m.Rows[i]["Unom"]) == 220)
                    {
                        // Norms depend on the row's Unom: exactly 220 picks distortion norm 8 and
                        // GARM_dop row 0.
                        k_s_hrm = 8;
                        line_num = 0;
                    }
                    // Above 220 and below 25000 picks norm 5 and row 1; values that match no
                    // branch, such as exactly 25000 or below 220, keep the previous row's norms or
                    // the defaults.
                    if ((Convert.ToDouble(data_10m.Rows[i]["Unom"]) > 220) && (Convert.ToDouble(data_10m.Rows[i]["Unom"]) < 25000))
                    {
                        k_s_hrm = 5;
                        line_num = 1;
                    }


                    if (Convert.ToDouble(data_10m.Rows[i]["Unom"]) == 35000)
                    {
                        // Exactly 35000 picks norm 4 and row 2; the equality test needs Unom
                        // stored as exactly that value.
                        k_s_hrm = 4;
                        line_num = 2;
                    }
                    if (Convert.ToDouble(data_10m.Rows[i]["Unom"]) > 35000)
                    {
                        // Above 35000 picks norm 2 and row 3.
                        k_s_hrm = 2;
                        line_num = 3;
                    }

                    // KuA bands: (0, k] only tracks the maximum, (k, 1.5k] is also counted, and
                    // above 1.5k goes to the _out pair; e.g. with k 8, 9 is counted and 13 is
                    // beyond the limit, while 0 or below touches nothing.
                    if ((Convert.ToDouble(data_anpar.Rows[i]["KuA"]) > 0) && (Convert.ToDouble(data_anpar.Rows[i]["KuA"]) <= k_s_hrm * 1.5))
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["KuA"]) > KuA_max)
                        {
                            KuA_max = Convert.ToDouble(data_anpar.Rows[i]["KuA"]);
                        }
                        if ((Convert.ToDouble(data_anpar.Rows[i]["KuA"]) > k_s_hrm) && (Convert.ToDouble(data_anpar.Rows[i]["KuA"]) <= k_s_hrm * 1.5))
                        {
                            KuA_cnt++;
                        }

                    }

                    if ((Convert.ToDouble(data_anpar.Rows[i]["KuA"]) > k_s_hrm * 1.5))
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["KuA"]) > KuA_max_out)
                        {
                            KuA_max_out = Convert.ToDouble(data_anpar.Rows[i]["KuA"]);
                        }
                        KuA_cnt_out++;
                    }


                    // KuB and KuC repeat the KuA bands with the same k_s_hrm.
                    if ((Convert.ToDouble(data_anpar.Rows[i]["KuB"]) > 0) && (Convert.ToDouble(data_anpar.Rows[i]["KuB"]) <= k_s_hrm * 1.5))
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["KuB"]) > KuB_max)
                        {
                            KuB_max = Convert.ToDouble(data_anpar.Rows[i]["KuB"]);
                        }
                        if ((Convert.ToDouble(data_anpar.Rows[i]["KuB"]) > k_s_hrm) && (Convert.ToDouble(data_anpar.Rows[i]["KuB"]) <= k_s_hrm * 1.5))
                        {
                            KuB_cnt++;
                        }
                    }

                    if ((Convert.ToDouble(data_anpar.Rows[i]["KuB"]) > k_s_hrm * 1.5))
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["KuB"]) > KuB_max_out)
                        {
                            KuB_max_out = Convert.ToDouble(data_anpar.Rows[i]["KuB"]);
                        }
                        KuB_cnt_out++;
                    }



                    if ((Convert.ToDouble(data_anpar.Rows[i]["KuC"]) > 0) && (Convert.ToDouble(data_anpar.Rows[i]["KuC"]) <= k_s_hrm * 1.5))
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["KuC"]) > KuC_max)
                        {
                            KuC_max = Convert.ToDouble(data_anpar.Rows[i]["KuC"]);
                        }
                        if ((Convert.ToDouble(data_anpar.Rows[i]["KuC"]) > k_s_hrm) && (Convert.ToDouble(data_anpar.Rows[i]["KuC"]) <= k_s_hrm * 1.5))
                        {
                            KuC_cnt++;
                        }
                    }

                    if ((Convert.ToDouble(data_anpar.Rows[i]["KuC"]) > k_s_hrm * 1.5))
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["KuC"]) > KuC_max_out)
                        {
                            KuC_max_out = Convert.ToDouble(data_anpar.Rows[i]["KuC"]);
                        }
                        KuC_cnt_out++;
                    }

                    // K2u uses fixed bounds: any value in (0, 4] can raise K2u_max, values in (2,
                    // 4] are counted, and values above 4 go to the _out pair.
                    if ((Convert.ToDouble(data_anpar.Rows[i]["K2u"]) > 0) && (Convert.ToDouble(data_anpar.Rows[i]["K2u"]) <= 4))
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["K2u"]) > K2u_max)
                        {
                            K2u_max = Convert.ToDouble(data_anpar.Rows[i]["K2u"]);

                        }
                        if ((Convert.ToDouble(data_anpar.Rows[i]["K2u"]) > 2) && (Convert.ToDouble(data_anpar.Rows[i]["K2u"]) <= 4))
                        {
                            K2u_cnt++;
                        }
                    }

                    if ((Convert.ToDouble(data_anpar.Rows[i]["K2u"]) > 4))
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["K2u"]) > K2u_max_out)
                        {
                            K2u_max_out = Convert.ToDouble(data_anpar.Rows[i]["K2u"]);
                        }
                        K2u_cnt_out++;
                    }

                    // K0u follows the same fixed bounds of 2 and 4 as K2u.
                    if ((Convert.ToDouble(data_anpar.Rows[i]["K0u"]) > 0) && (Convert.ToDouble(data_anpar.Rows[i]["K0u"]) <= 4))
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["K0u"]) > K0u_max)
                        {
                            K0u_max = Convert.ToDouble(data_anpar.Rows[i]["K0u"]);
                        }
                        if ((Convert.ToDouble(data_anpar.Rows[i]["K0u"]) > 2) && (Convert.ToDouble(data_anpar.Rows[i]["K0u"]) <= 4))
                        {
                            K0u_cnt++;
                        }
                    }

                    if ((Convert.ToDouble(data_anpar.Rows[i]["K0u"]) > 4))
                    {
                        if (Convert.ToDouble(data_anpar.Rows[i]["K0u"]) > K0u_max_out)
                        {
                            K0u_max_out = Convert.ToDouble(data_anpar.Rows[i]["K0u"]);
                        }
                        K0u_cnt_out++;
                    }

                    //Отклонения частоты, 60 значений в строке
                    for (int j = 0; j < 60; j++)
                    {
                        // Columns 2 to 61 hold the row's 60 frequency readings; above 50 up to
                        // 50.4 can raise f_max, and above 50.2 is also counted, so 50.3 does both
                        // while 50.1 only moves f_max.
                        if ((Convert.ToDouble(data_10m.Rows[i][j + 2]) > 50) && (Convert.ToDouble(data_10m.Rows[i][j + 2]) <= 50.4))
                        {
                            if (Convert.ToDouble(data_10m.Rows[i][j + 2]) > f_max)
                            {
                                f_max = Convert.ToDouble(data_10m.Rows[i][j + 2]);
                            }
                            if ((Convert.ToDouble(data_10m.Rows[i][j + 2]) > 50.2) && (Convert.ToDouble(data_10m.Rows[i][j + 2]) <= 50.4))
                            {
                                zn_otkl_f++;
                            }
                        }

                        // The mirror band runs from 49.6 up to 50 and counts values under 49.8; a
                        // reading of exactly 50 falls in no band but still counts in the
                        // denominator.
                        if ((Convert.ToDouble(data_10m.Rows[i][j + 2]) < 50) && (Convert.ToDouble(data_10m.Rows[i][j + 2]) >= 49.6))
                        {
                            if (Convert.ToDouble(data_10m.Rows[i][j + 2]) < f_min)
                            {
                                f_min = Convert.ToDouble(data_10m.Rows[i][j + 2]);
                            }
                            if ((Convert.ToDouble(data_10m.Rows[i][j + 2]) < 49.8) && (Convert.ToDouble(data_10m.Rows[i][j + 2]) >= 49.6))
                            {
                                zn_otkl_f++;
                            }
                        }
                        // Above 50.4 is beyond the limit.
                        if (Convert.ToDouble(data_10m.Rows[i][j + 2]) > 50.4)
                        {
                            if (Convert.ToDouble(data_10m.Rows[i][j + 2]) > f_max_out)
                            {
                                f_max_out = Convert.ToDouble(data_10m.Rows[i][j + 2]);
                            }
                            f_cnt_out++;
                        }
                        // Between 46 and 49.6, both exclusive, is also beyond the limit; 46 and
                        // below is treated as an error, not as a deviation.
                        if ((Convert.ToDouble(data_10m.Rows[i][j + 2]) > 46) && (Convert.ToDouble(data_10m.Rows[i][j + 2]) < 49.6))
                        {
                            if (Convert.ToDouble(data_10m.Rows[i][j + 2]) < f_min_out)
                            {
                                f_min_out = Convert.ToDouble(data_10m.Rows[i][j + 2]);
                            }
                            f_cnt_out++;
                        }

                        //Значения 46 Гц и ниже считаются ошибочными
                        if (Convert.ToDouble(data_10m.Rows[i][j + 2]) <= 46)
                        {
                            // flag_err is subtracted from the reading count when frequency
                            // percentages are computed, so erroneous readings leave the
                            // denominator too.
                            flag_err++;
                        }
                    }

                    //Гармоники для того же момента времени
                    for (int j = 0; j < data_anfur.Rows.Count; j++)
                    {
                        // Every data_anfur row is scanned for each in-range data_10m row, matching
                        // the timestamp in column 1 and skipping harmonic 1 in column 2; hrm_np
                        // columns use harmonic minus 1 and GARM_dop columns harmonic minus 2, so
                        // harmonic 5 maps to hrm_np column 4 and GARM_dop column 3.
                        if ((Convert.ToDateTime(data_10m.Rows[i][1]) == Convert.ToDateTime(data_anfur.Rows[j][1])) && (Convert.ToInt32(data_anfur.Rows[j][2]) != 1))
                        {
                            //Записать номер гармоники
                            hrm_np[0, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] = Convert.ToInt32(data_anfur.Rows[j][2]);
                            //A------------------------
                            if (Convert.ToDouble(data_anfur.Rows[j]["KuA"]) <= GARM_dop[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2] * 1.5)
                            {
                                // hrm_np rows for phase A: 1 is the max within 1.5 times the
                                // permitted value, 2 the max beyond it, 3 the count between the
                                // permitted value and 1.5 times it, and 4 the count beyond; B uses
                                // 5 to 8 and C uses 9 to 12 in the same order.
                                if (Convert.ToDouble(data_anfur.Rows[j]["KuA"]) > hrm_np[1, Convert.ToInt32(data_anfur.Rows[j][2]) - 1])
                                {
                                    hrm_np[1, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] = Convert.ToDouble(data_anfur.Rows[j]["KuA"]);
                                }
                                if ((Convert.ToDouble(data_anfur.Rows[j]["KuA"]) > GARM_dop[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2]) && (Convert.ToDouble(data_anfur.Rows[j]["KuA"]) <= GARM_dop[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2] * 1.5))
                                {
                                    // Counted once per matching data_anfur row and later divided
                                    // by za.
                                    hrm_np[3, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] = hrm_np[3, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] + 1;
                                }
                            }

                            // Above 1.5 times the permitted value feeds the beyond-limit max and
                            // count.
                            if (Convert.ToDouble(data_anfur.Rows[j]["KuA"]) > GARM_dop[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2] * 1.5)
                            {
                                if (Convert.ToDouble(data_anfur.Rows[j]["KuA"]) > hrm_np[2, Convert.ToInt32(data_anfur.Rows[j][2]) - 1])
                                {
                                    hrm_np[2, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] = Convert.ToDouble(data_anfur.Rows[j]["KuA"]);
                                }
                                hrm_np[4, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] = hrm_np[4, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] + 1;
                            }

                            //B------------------------
                            if (Convert.ToDouble(data_anfur.Rows[j]["KuB"]) <= GARM_dop[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2] * 1.5)
                            {
                                // Phase B applies the same harmonic bands as phase A into rows 5
                                // to 8.
                                if (Convert.ToDouble(data_anfur.Rows[j]["KuB"]) > hrm_np[5, Convert.ToInt32(data_anfur.Rows[j][2]) - 1])
                                {
                                    hrm_np[5, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] = Convert.ToDouble(data_anfur.Rows[j]["KuB"]);
                                }
                                if ((Convert.ToDouble(data_anfur.Rows[j]["KuB"]) > GARM_dop[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2]) && (Convert.ToDouble(data_anfur.Rows[j]["KuB"]) <= GARM_dop[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2] * 1.5))
                                {
                                    hrm_np[7, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] = hrm_np[7, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] + 1;
                                }
                            }

                            if (Convert.ToDouble(data_anfur.Rows[j]["KuB"]) > GARM_dop[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2] * 1.5)
                            {
                                if (Convert.ToDouble(data_anfur.Rows[j]["KuB"]) > hrm_np[6, Convert.ToInt32(data_anfur.Rows[j][2]) - 1])
                                {
                                    hrm_np[6, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] = Convert.ToDouble(data_anfur.Rows[j]["KuB"]);
                                }
                                hrm_np[8, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] = hrm_np[8, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] + 1;
                            }

                            //C-------------------
                            if (Convert.ToDouble(data_anfur.Rows[j]["KuC"]) <= GARM_dop[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2] * 1.5)
                            {
                                // Phase C applies them into rows 9 to 12.
                                if (Convert.ToDouble(data_anfur.Rows[j]["KuC"]) > hrm_np[9, Convert.ToInt32(data_anfur.Rows[j][2]) - 1])
                                {
                                    hrm_np[9, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] = Convert.ToDouble(data_anfur.Rows[j]["KuC"]);
                                }
                                if ((Convert.ToDouble(data_anfur.Rows[j]["KuC"]) > GARM_dop[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2]) && (Convert.ToDouble(data_anfur.Rows[j]["KuC"]) <= GARM_dop[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2] * 1.5))
                                {
                                    hrm_np[11, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] = hrm_np[11, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] + 1;
                                }
                            }

                            if (Convert.ToDouble(data_anfur.Rows[j]["KuC"]) > GARM_dop[line_num, Convert.ToInt32(data_anfur.Rows[j][2]) - 2] * 1.5)
                            {
                                if (Convert.ToDouble(data_anfur.Rows[j]["KuC"]) > hrm_np[10, Convert.ToInt32(data_anfur.Rows[j][2]) - 1])
                                {
                                    hrm_np[10, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] = Convert.ToDouble(data_anfur.Rows[j]["KuC"]);
                                }
                                hrm_np[12, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] = hrm_np[12, Convert.ToInt32(data_anfur.Rows[j][2]) - 1] + 1;
                            }
                        }
                    }
                    // Incremented only for in-range rows, after all of the row's checks.
                    za++;
                }
            }

            //Перевод количеств в проценты
            U1_cnt = (U1_cnt / za) * 100;
            // With za at 0 these double divisions give NaN instead of throwing; the final za check
            // then replaces every verdict.
            U1_cnt_out = (U1_cnt_out / za) * 100;
            UA_cnt = (UA_cnt / za) * 100;
            UA_cnt_out = (UA_cnt_out / za) * 100;
            UB_cnt = (UB_cnt / za) * 100;
            UB_cnt_out = (UB_cnt_out / za) * 100;
            UC_cnt = (UC_cnt / za) * 100;
            UC_cnt_out = (UC_cnt_out / za) * 100;

            KuA_cnt = (KuA_cnt / za) * 100;
            KuA_cnt_out = (KuA_cnt_out / za) * 100;
            KuB_cnt = (KuB_cnt / za) * 100;
            KuB_cnt_out = (KuB_cnt_out / za) * 100;
            KuC_cnt = (KuC_cnt / za) * 100;
            KuC_cnt_out = (KuC_cnt_out / za) * 100;

            K2u_cnt = (K2u_cnt / za) * 100;
            K2u_cnt_out = (K2u_cnt_out / za) * 100;
            K0u_cnt = (K0u_cnt / za) * 100;
            K0u_cnt_out = (K0u_cnt_out / za) * 100;

            // For example, za 2 gives 120 readings; with 4 errors and 6 in the counted band, the
            // result is 6/116*100, about 5.17, which exceeds the 5 percent threshold.
            zn_otkl_f = (zn_otkl_f / (za * 60 - flag_err)) * 100;
            f_cnt_out = (f_cnt_out / (za * 60 - flag_err)) * 100;


            // j takes the values 3, 7 and 11, so count rows 3, 4, 7, 8, 11 and 12 become
            // percentages of za, while the max rows stay in coefficient units.
            for (int j = 3; j < 13; j = j + 4)
            {
                for (int i = 0; i < 40; i++)
                {
                    hrm_np[j, i] = (hrm_np[j, i] / za) * 100;
                    hrm_np[j + 1, i] = (hrm_np[j + 1, i] / za) * 100;
                }
            }

            // U1 extremes become percent of the last row's Unom, e.g. 235 with Unom 220 gives
            // about 106.8.
            U1_min = (U1_min / Unom) * 100;
            U1_max = (U1_max / Unom) * 100;
            U1_min_out = (U1_min_out / Unom) * 100;
            U1_max_out = (U1_max_out / Unom) * 100;

            //Отклонение напряжения
            if ((UA_cnt_out > 0) || (UB_cnt_out > 0) || (UC_cnt_out > 0))
            {
                // The voltage verdict fails on any phase reading beyond a limit; the U1 values do
                // not enter it.
                rez_st[0] = "Не соответствует";
            }

            //Отклонение частоты
            if ((zn_otkl_f > 5) || (f_cnt_out > 0))
            {
                // The frequency verdict fails when more than 5 percent of valid readings sit in
                // the counted band or any reading is beyond the limit.
                rez_st[1] = "Не соотвтетсвует";
            }

            //Коэффициент искажения синусоидальности
            if ((KuA_cnt > 5) || (KuB_cnt > 5) || (KuC_cnt > 5) || (KuA_cnt_out > 0) || (KuB_cnt_out > 0) || (KuC_cnt_out > 0))
            {
                // The distortion verdict fails on more than 5 percent in the counted band or on
                // any beyond-limit reading in any phase.
                rez_st[2] = "Не соответствует";
            }

            //Гармонические составляющие
            bool flag_err_hrm = true;
            // Columns 1 to 39 cover harmonics 2 to 40; flag_err_hrm stays true only if all of them
            // pass, and the loop stops at the first failing harmonic.
            for (int i = 1; i < 40; i++)
            {
                if ((hrm_np[3, i] > 5) || (hrm_np[4, i] > 0) || (hrm_np[7, i] > 5) || (hrm_np[8, i] > 0) || (hrm_np[11, i] > 5) || (hrm_np[12, i] > 0))
                {
                    flag_err_hrm = false;
                    break;
                }
            }

            if (flag_err_hrm == false)
            {
                rez_st[3] = "Не соответствует";
            }

            //Несимметрия по обратной последовательности
            if ((K2u_cnt > 5) || (K2u_cnt_out > 0))
            {
                // Negative-sequence unbalance uses the same rule: more than 5 percent counted or
                // any value beyond the limit.
                rez_st[4] = "Не соответствует";
            }

            //Несимметрия по нулевой последовательности
            if ((K0u_cnt > 5) || (K0u_cnt_out > 0))
            {
                rez_st[5] = "Не соотвтетсвует";
            }

            //Без фаз B и C несимметрия не определяется
            if ((b_err_23 == true))
            {
                // Placed after the unbalance verdicts so that missing phases override any result
                // computed from the zero UB and UC values.
                rez_st[4] = "Отсутствует";
                rez_st[5] = "Отсутствует";
            }

            //Без верных значений частоты за период ее отклонение не определяется
            if (za * 60 == flag_err)
            {
                // When every reading in the period was 46 Hz or below, the frequency percentages
                // had a zero denominator, so the frequency verdict is replaced.
                rez_st[1] = "Отсутствует";
            }

            //Без записей за период соответствие не определяется
            if (za == 0)
            {
                // Runs last, so an empty period marks all six verdicts absent and overrides every
                // earlier assignment.
                for (int k = 0; k < 6; k++)
                {
                    rez_st[k] = "Отсутствует";
                }
            }
        }
    }
}
