/*
 * Hands out temporary negative ids for new local records, always below every card id and
 * field-content id already stored. The starting point is found on first use, and each call then
 * steps down by one under a lock.
 */
using SolvaNor;

namespace Com.Talvivia.Util
{
    /// <summary>
    /// Manages the temporary ORM Database indexes, for new records.
    /// </summary>
    public abstract class NegativeIndexCounter
    {
        private static object lockIndex = new object();
        private static long? index = null;

        /// <summary>
        /// Decreases the current negative index and returns it
        /// </summary>
        public static long CurrentIndex()
        {
            lock (lockIndex)
            {
                if (index == null)
                {
                    NegativeIndexCounterInitializer();
                }
                // The index is decremented before it is returned, so the smallest existing id is
                // never handed out again.
                index = index -1 ;
                return (long)index;
            }
        }

        private static void NegativeIndexCounterInitializer()
        {
            long? minCardId = Card.GetMinCardId();
            // A null or non-negative minimum counts as -1.
            if ( minCardId == null || minCardId >= 0)
                minCardId = -1;

            long? minContentId = FieldContent.GetMinContentId();
            if ( minContentId == null || minContentId >= 0)
                minContentId = -1;

            // The smaller of the two minimums wins. For example, with cards down to -7 and
            // contents down to -3, the index starts at -7 and the first id returned is -8. With no
            // negative ids stored, the first id is -2.
            if (minCardId < minContentId)
                index = minCardId;
            else
                index = minContentId;
        }
    }
}
