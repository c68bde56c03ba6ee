using System;
using System.Collections.Generic;
using System.Linq; 

namespace Com.Talvivia.BusinessLogic
{
    /// <summary>
    /// Cache of images keyed by id, evicted in insertion order; priority entries are moved to the
    /// back instead of being evicted.
    /// </summary>
    public class DictionaryFIFO
    {
        private Dictionary<long, ImageCache> dictionary;
        private Queue<long> fifo;

        public DictionaryFIFO()
        {
            this.dictionary = new Dictionary<long, ImageCache>();
            this.fifo = new Queue<long>();
        }

        public bool ContainsKey(long key)
        {
            return dictionary.ContainsKey(key);
        }

        public void Add(long key, ImageCache value)
        {
            if (!ContainsKey(key))
            {
                // The key is going to the end of cache queue:
                fifo.Enqueue(key);
            }
            else
            {
                // Replacing an existing key keeps its original queue position, so the queue never
                // holds duplicates from Add.
                dictionary.Remove(key);
            }
            dictionary.Add(key, value);

            // No need to worry about the oldest one:
            // When is time to remove (call to remove), there always be enough explores that have a higher priority.
            // If there is not, then there are as many explores bitmaps as visible items, so any of them can be removed.
        }

        public ImageUI Get(long key, int width)
        {
            // Throws KeyNotFoundException for an unknown key, so callers must check ContainsKey
            // first.
            ImageCache imageCache = dictionary[key];

            // A cached image with another width counts as a miss.
            if (imageCache.Width == width)
            {
                return imageCache.Value;
            }
            return null;
        }

        /// <summary>
		/// Remove the previous numbersOfImages images and bitmaps from the cache (from the oldest to the newest)
		/// </summary>
		/// <param name="numberOfImages"></param>
        public void Remove(int numberOfImages)
        {
            if (numberOfImages >= this.Count)
            {
                this.Clear();
                return;
            }

            // For each key on the oldest keys:
            int removedCounter = 0;
            int queueCounter = 0;
            int count = this.Count;

            while (removedCounter < numberOfImages)
            {
                // Dequeue the next oldest key and remove element if it isn't the current selection
                long key = fifo.Dequeue();
                // After one full pass over the queue, entries are removed even if they have
                // priority, which keeps the loop from spinning when every entry has priority.
                if (queueCounter >= count)
                {
                    dictionary.Remove(key);
                    removedCounter++;
                }
                else
                {
                    if (dictionary.ContainsKey(key))
                    {
                        ImageCache imageCache = dictionary[key];
                        // Check if it has maximum priority to remain in cache - that's needed if many important views are visible at the same time
                        // For instance, if there are 9 views in portrait and only eight views fit in the screen, then it would be good 
                        // to put the 9th to the queue, where it will be the last element to be removed from the cache.
                        if (imageCache.Priority)
                        {
                            // Move to the last position of the queue as it might be again removed.
                            fifo.Enqueue(key);
                        }
                        else
                        {
                            dictionary.Remove(key);
                            removedCounter++;
                        }
                    }
                }
                queueCounter++;
            }
        }


        public void Clear()
        {
            if (this.Count > 0)
            {
                fifo.Clear();
                dictionary.Clear();
            }
        }


        public int Count
        {
            // The count comes from the queue, which holds the same keys as the dictionary.
            get { return fifo.Count; }
        }

    }
}
