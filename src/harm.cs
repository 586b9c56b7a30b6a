namespace Keeper_2._0
{
    /// <summary>
    /// класс, который хранит одну строку таблицы гармоник для вложенного отчета протокола.
    /// Свойства (а не поля) нужны, т.к. отчет RDLC связывает данные по свойствам.
    /// </summary>
    public class harm
    {
        /// <summary>
        /// номер гармоники
        /// </summary>
        public int n { get; set; }

        //фаза A: наибольшее значение в пределах 1,5 нормы, наибольшее значение выше,
        //доля времени (%) между нормой и 1,5 нормы, доля времени (%) выше 1,5 нормы
        public double KnAv { get; set; }
        public double KnAvv { get; set; }
        /// <summary>
        /// For example, with a norm of 2 a value of 2.5 counts toward T1 and 3.5 toward T2, since
        /// 1.5 × 2 = 3.
        /// </summary>
        public double KnAT1 { get; set; }
        /// <summary>
        /// T1 plus T2 is the share of time above the norm, so together they stay within 100.
        /// </summary>
        public double KnAT2 { get; set; }

        //фаза B: то же самое
        public double KnBv { get; set; }
        public double KnBvv { get; set; }
        public double KnBT1 { get; set; }
        public double KnBT2 { get; set; }

        //фаза C: то же самое
        public double KnCv { get; set; }
        public double KnCvv { get; set; }
        public double KnCT1 { get; set; }
        public double KnCT2 { get; set; }

        /// <summary>
        /// нормально допустимое значение коэффициента гармоники, %
        /// </summary>
        public double KnNorm { get; set; }
        /// <summary>
        /// предельно допустимое значение коэффициента гармоники, %
        /// </summary>
        public double KnPred { get; set; }

        //Конструктор класса
        public harm()
        {
        }
    }
}
