using System;
using System.IO;

namespace Keeper.Tests
{
    /// <summary>
    /// Файл измерений N.IMk в раскладке прибора: слова big-endian, пять блоков со своих смещений,
    /// запись = слово даты, заголовок (канал, длина), значения в формате DSP, заголовок; 0xFF в неиспользуемых байтах.
    /// </summary>
    public class ImFile
    {
        public const int Osn = 0, Imp = 1, Osc = 2, Prov = 3, Min = 4;
        /// <summary>
        /// Start offsets of the five blocks. The buffer ends 64 KiB after the last one, so the
        /// minute block holds at most 16384 words.
        /// </summary>
        static readonly int[] start = { 0, 6291456, 6815744, 11010048, 14417920 };
        /// <summary>
        /// Write position of each block; Add advances it.
        /// </summary>
        readonly int[] pos = (int[])start.Clone();
        readonly byte[] data = new byte[14417920 + 65536];

        public ImFile()
        {
            // Unwritten words read as 0xFFFFFFFF. ImportTests relies on this to find where the
            // minute block ends.
            for (int i = 0; i < data.Length; i++) data[i] = 0xFF;
        }

        public ImFile Add(int block, DateTime t, int chan, params double[] values)
        {
            // The channel sits in the low 14 bits and the value count above them. A channel of
            // 16384 or more would overlap the count.
            uint header = (uint)chan | (uint)values.Length << 14;
            Word(block, Date(t));
            Word(block, header);
            foreach (double v in values) Word(block, Dsp(v));
            // The header is repeated after the values to close the record.
            Word(block, header);
            return this;
        }

        public void Save(string path)
        {
            File.WriteAllBytes(path, data);
        }

        void Word(int block, uint w)
        {
            // Big-endian: 0x12345678 is stored as 12 34 56 78.
            for (int k = 0; k < 4; k++) data[pos[block] + k] = (byte)(w >> (24 - 8 * k));
            pos[block] += 4;
        }

        public static uint Date(DateTime t)
        {
            // Field widths are 6 bits for seconds, 6 for minutes, 5 for hours, 5 for days, 4 for
            // months and 6 for years after 2000, so years 2000–2063 fit.
            return (uint)(t.Second | t.Minute << 6 | t.Hour << 12 | t.Day << 17 | t.Month << 22 | (t.Year - 2000) << 26);
        }

        /// <summary>байт 0 — порядок (-128 = ноль), затем знак и 23 бита дроби: ((знак ? -2 : 1) + f/2^23)·2^порядок</summary>
        public static uint Dsp(double v)
        {
            // An exponent byte of 0x80 (-128) with a zero fraction means zero.
            if (v == 0) return 0x80000000;
            int e = (int)Math.Floor(Math.Log(Math.Abs(v), 2));
            double m = v / Math.Pow(2, e);
            // For negatives the base is -2, so the fraction must lie in [0,1). -1 becomes -2·2^-1,
            // which is 0xFF800000.
            if (v < 0 && m == -1) { e--; m = -2; }
            double f = v > 0 ? m - 1 : m + 2;
            uint frac = (uint)Math.Round(f * 8388608.0);
            // If rounding reaches 2^23, the fraction carries into the exponent; 1.99999999 becomes
            // 1·2^1.
            if (frac >= 8388608) { frac = 0; e++; }
            return (uint)(byte)(sbyte)e << 24 | (v < 0 ? 0x800000u : 0) | frac;
        }
    }
}
