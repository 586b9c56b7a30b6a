using System;
using System.Linq;

namespace Keeper.Tests
{
    /// <summary>
    /// Файл прибора КЭ.02 с двумя архивами: 15.01.2024 10:00–10:30 (10-минутные записи 10:10 и 10:20 с 40 гармониками,
    /// минутные, провал, импульс, осциллограмма, фликер, события, уставки) и 16.01.2024 00:00 – 18.01.2024 00:00
    /// (10-минутные записи 16.01 12:00 и 17.01 12:00).
    /// </summary>
    public static class Sample
    {
        public static readonly DateTime T0 = new DateTime(2024, 1, 15, 10, 0, 0);
        public const double Ua = 220, Ia = 5, Unom = 220, KTT = 10, Harm3 = 0.05, Freq1 = 50.02, Freq2 = 49.98;

        /// <param name="shema">1 — звезда, 2 — треугольник (в 10-минутных записях)</param>
        /// <param name="ua">фазное напряжение 10-минутных записей, В (по умолчанию номинальное)</param>
        /// <param name="stop">второй архив закрыт событием окончания</param>
        public static ImFile File(int shema = 1, double ua = Ua, bool stop = true)
        {
            ImFile f = new ImFile();
            Event(f, T0, 2);
            f.Add(ImFile.Osn, T0, 4, 10, 20, 5, 90, 110, 3, 1, 50, -KTT, 7);//уставки: звезда, КТТ 10
            Interval(f, T0.AddMinutes(10), Freq1, shema, ua);
            Interval(f, T0.AddMinutes(20), Freq2, shema, ua);
            f.Add(ImFile.Osn, T0.AddMinutes(10), 3, 0, 0.5, 0.6, 0.7);//Pst
            f.Add(ImFile.Osn, T0.AddMinutes(20), 3, 1, 0.8, 0.9, 1.25);//Plt
            f.Add(ImFile.Osn, T0.AddMinutes(20), 3, 0, 0.55, 0.65, 0.75);
            f.Add(ImFile.Osn, T0.AddMinutes(29), 3, 1, 0.85, 0.95, 1.3);
            f.Add(ImFile.Osn, T0.AddMinutes(15), 3, 8, 10070, 0.5, 0);//провал фазы B до 70 %
            f.Add(ImFile.Osn, T0.AddMinutes(16), 3, 6, 150, 0.001, 0);//импульс
            Event(f, T0.AddMinutes(25), 4);
            Event(f, T0.AddMinutes(26), 5);
            Event(f, T0.AddMinutes(30), 3);
            for (int m = 1; m <= 2; m++)
                f.Add(ImFile.Min, T0.AddMinutes(m), 0, 220 + m, 221 + m, 222 + m, 1.5, 2 + m, 2.5, 3, 1500 * m, 300 * m, 0.5);
            f.Add(ImFile.Prov, T0.AddMinutes(15), 1, Samples(3000, k => new double[] { 220, 150 + 0.01 * k, 220, 1, 2, 3 }));
            f.Add(ImFile.Imp, T0.AddMinutes(16), 1, Samples(50, k => new double[] { k, 2 * k, 3 * k, 0, 0, 0 }));
            f.Add(ImFile.Osc, T0.AddMinutes(17), 1, Samples(100, k => new double[] { 300 - k, 200 - k, 100 - k, 4, 5, 6 }));
            f.Add(ImFile.Imp, T0.AddMinutes(18), 1, Samples(10, k => new double[] { -k, 0, 0, 0, 0, 0 }));
            f.Add(ImFile.Osc, T0.AddMinutes(19), 1, Samples(20, k => new double[] { 7, 8, 9, 1, 2, 3 }));

            DateTime t2 = new DateTime(2024, 1, 16);
            Event(f, t2, 2);
            Interval(f, t2.AddHours(12), Freq1, shema, ua);
            Interval(f, t2.AddHours(36), Freq2, shema, ua);
            if (stop) Event(f, t2.AddDays(2), 3);
            return f;
        }

        /// <summary>Sample и 10-минутная запись 17.01.2024 16:00 с частотой 0 во всех 60 значениях (прибор без сети)</summary>
        public static ImFile MeterOff()
        {
            ImFile f = File();
            Interval(f, new DateTime(2024, 1, 17, 16, 0, 0), 0, 1, Ua);
            return f;
        }

        static void Event(ImFile f, DateTime t, int type)
        {
            f.Add(ImFile.Osn, t, 3, type, 0, 0, 0);
        }

        static double[] Samples(int n, Func<int, double[]> sample)
        {
            return Enumerable.Range(0, n).SelectMany(sample).ToArray();
        }

        /// <summary>10-минутная запись (60 значений частоты, фазы A, B, C по 13, DuN, DiN, Shema, Unom, KTT) и 40 гармоник;
        /// h3 — 3-я гармоника напряжения (тока — вдвое больше)</summary>
        public static void Interval(ImFile f, DateTime t, double freq, int shema, double ua, double h3 = Harm3)
        {
            double[] phase = { 5, -3, 1.5, -1, 0, 0, 2, 1, 6, 4, 5, ua * ua * (1 + h3 * h3), Ia * Ia };
            double[] rec = Enumerable.Repeat(freq, 60).Concat(phase).Concat(phase).Concat(phase)
                .Concat(new double[] { 0, 0, shema, Unom, KTT }).ToArray();
            f.Add(ImFile.Osn, t, 1, rec);
            double u = ua * Math.Sqrt(2), i = Ia * Math.Sqrt(2);
            for (int h = 1; h <= 40; h++)
            {
                double[] v = new double[17];
                v[0] = h;
                for (int p = 0; p < 3; p++)
                {
                    double fu = -2 * Math.PI / 3 * p, fi = fu - Math.PI / 6;//фазы A, B, C; ток отстает на 30°
                    if (h == 1)
                    {
                        v[1 + 2 * p] = u * Math.Sin(fu); v[2 + 2 * p] = u * Math.Cos(fu);
                        v[9 + 2 * p] = i * Math.Sin(fi); v[10 + 2 * p] = i * Math.Cos(fi);
                    }
                    if (h == 3) { v[2 + 2 * p] = u * h3; v[10 + 2 * p] = i * 2 * h3; }
                }
                f.Add(ImFile.Osn, t, 2, v);
            }
        }
    }
}
