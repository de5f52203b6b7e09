/*
 * Keeps twenty-four independent counters, one for each of six form families (24Q, 26Q, 27Q, 27EQ,
 * 15G and 15H) in each of quarters one to four. Each counter is a plain settable property with no
 * validation and no totals. A caller that has a quarter number must map it to the matching Q1 to
 * Q4 property itself, since nothing here looks counts up by form or quarter.
 */
namespace Jalsano.TDS.BusinessObjects
{
    public class EReturnCountInfo
    {
        /// <summary>
        /// Every counter starts at zero, so a form and quarter with no returns reads 0 without
        /// being set.
        /// </summary>
        int _Form24Q1EReturnCount = 0;
        int _Form24Q2EReturnCount = 0;
        int _Form24Q3EReturnCount = 0;
        int _Form24Q4EReturnCount = 0;

        /// <summary>
        /// The 26Q group follows the same Q1 to Q4 layout as the 24Q group above.
        /// </summary>
        int _Form26Q1EReturnCount = 0;
        int _Form26Q2EReturnCount = 0;
        int _Form26Q3EReturnCount = 0;
        int _Form26Q4EReturnCount = 0;

        /// <summary>
        /// Form27Q and Form27EQ differ only by the "E" in their names, so it is easy to read or
        /// write the wrong group.
        /// </summary>
        int _Form27Q1EReturnCount = 0;
        int _Form27Q2EReturnCount = 0;
        int _Form27Q3EReturnCount = 0;
        int _Form27Q4EReturnCount = 0;

        /// <summary>
        /// Kept apart from the Form27Q counters above; the two groups are never combined here.
        /// </summary>
        int _Form27EQ1EReturnCount = 0;
        int _Form27EQ2EReturnCount = 0;
        int _Form27EQ3EReturnCount = 0;
        int _Form27EQ4EReturnCount = 0;

        /// <summary>
        /// The 15G and 15H groups use the same quarter layout as the TDS forms above.
        /// </summary>
        int _Form15GQ1EReturnCount = 0;
        int _Form15GQ2EReturnCount = 0;
        int _Form15GQ3EReturnCount = 0;
        int _Form15GQ4EReturnCount = 0;

        int _Form15HQ1EReturnCount = 0;
        int _Form15HQ2EReturnCount = 0;
        int _Form15HQ3EReturnCount = 0;
        int _Form15HQ4EReturnCount = 0;

        /// <summary>
        /// The setters accept any int, including negative numbers; keeping the counts sensible is
        /// left to the caller.
        /// </summary>
        public int Form24Q1EReturnCount
        {
            get { return _Form24Q1EReturnCount; }
            set { _Form24Q1EReturnCount = value; }
        }
        public int Form24Q2EReturnCount
        {
            get { return _Form24Q2EReturnCount; }
            set { _Form24Q2EReturnCount = value; }
        }
        public int Form24Q3EReturnCount
        {
            get { return _Form24Q3EReturnCount; }
            set { _Form24Q3EReturnCount = value; }
        }
        public int Form24Q4EReturnCount
        {
            get { return _Form24Q4EReturnCount; }
            set { _Form24Q4EReturnCount = value; }
        }

        public int Form26Q1EReturnCount
        {
            get { return _Form26Q1EReturnCount; }
            set { _Form26Q1EReturnCount = value; }
        }
        public int Form26Q2EReturnCount
        {
            get { return _Form26Q2EReturnCount; }
            set { _Form26Q2EReturnCount = value; }
        }
        public int Form26Q3EReturnCount
        {
            get { return _Form26Q3EReturnCount; }
            set { _Form26Q3EReturnCount = value; }
        }
        public int Form26Q4EReturnCount
        {
            get { return _Form26Q4EReturnCount; }
            set { _Form26Q4EReturnCount = value; }
        }

        public int Form27Q1EReturnCount
        {
            get { return _Form27Q1EReturnCount; }
            set { _Form27Q1EReturnCount = value; }
        }
        public int Form27Q2EReturnCount
        {
            get { return _Form27Q2EReturnCount; }
            set { _Form27Q2EReturnCount = value; }
        }
        public int Form27Q3EReturnCount
        {
            get { return _Form27Q3EReturnCount; }
            set { _Form27Q3EReturnCount = value; }
        }
        public int Form27Q4EReturnCount
        {
            get { return _Form27Q4EReturnCount; }
            set { _Form27Q4EReturnCount = value; }
        }

        /// <summary>
        /// These properties back the Form27EQ fields, not the Form27Q ones just above.
        /// </summary>
        public int Form27EQ1EReturnCount
        {
            get { return _Form27EQ1EReturnCount; }
            set { _Form27EQ1EReturnCount = value; }
        }
        public int Form27EQ2EReturnCount
        {
            get { return _Form27EQ2EReturnCount; }
            set { _Form27EQ2EReturnCount = value; }
        }
        public int Form27EQ3EReturnCount
        {
            get { return _Form27EQ3EReturnCount; }
            set { _Form27EQ3EReturnCount = value; }
        }
        public int Form27EQ4EReturnCount
        {
            get { return _Form27EQ4EReturnCount; }
            set { _Form27EQ4EReturnCount = value; }
        }

        public int Form15GQ1EReturnCount
        {
            get { return _Form15GQ1EReturnCount; }
            set { _Form15GQ1EReturnCount = value; }
        }
        public int Form15GQ2EReturnCount
        {
            get { return _Form15GQ2EReturnCount; }
            set { _Form15GQ2EReturnCount = value; }
        }
        public int Form15GQ3EReturnCount
        {
            get { return _Form15GQ3EReturnCount; }
            set { _Form15GQ3EReturnCount = value; }
        }
        public int Form15GQ4EReturnCount
        {
            get { return _Form15GQ4EReturnCount; }
            set { _Form15GQ4EReturnCount = value; }
        }

        public int Form15HQ1EReturnCount
        {
            get { return _Form15HQ1EReturnCount; }
            set { _Form15HQ1EReturnCount = value; }
        }
        public int Form15HQ2EReturnCount
        {
            get { return _Form15HQ2EReturnCount; }
            set { _Form15HQ2EReturnCount = value; }
        }
        public int Form15HQ3EReturnCount
        {
            get { return _Form15HQ3EReturnCount; }
            set { _Form15HQ3EReturnCount = value; }
        }
        public int Form15HQ4EReturnCount
        {
            get { return _Form15HQ4EReturnCount; }
            set { _Form15HQ4EReturnCount = value; }
        }
    }
}
