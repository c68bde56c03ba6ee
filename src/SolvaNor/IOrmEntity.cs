/*
 * Contract for mapped entities: a long Id that can be read and set.
 */
namespace SolvaNor {
    public interface IOrmEntity
    {
        long Id
        {
            get;
            set;
        }
    }
}
