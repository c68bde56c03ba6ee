using System;

namespace Com.Talvivia.SQLiteORM
{
    public class StringUtils
    {    
        /// <summary>
        /// Returns null when either argument is null or empty. The first piece is dropped only if
        /// it is empty. Later pieces that are empty or only whitespace are dropped. Example: "a;;b;
        /// " split by ";" gives ["a", "b"]. When no piece is left, as for ";", [""] is returned.
        /// </summary>
        public static String[] SplitByString(String testString, String split)
        {
            if (String.IsNullOrEmpty(testString) || String.IsNullOrEmpty(split))
            {
                return null;
            }
            int count = 0;
            int val = 0;
            // There cannot be more matches than the length of the text, so length + 1 slots are
            // always enough.
            int[] indexOfSplitArray = new int [testString.Length+1];
            int index;
            // detect the split's location is each String
            while (val < testString.Length)
            {
                index = testString.IndexOf(split, val);
                if (index != -1)
                {
                    indexOfSplitArray[count++] = index;
                    // The search resumes after the separator, so matches never overlap. For
                    // example, "aaa" split by "aa" finds one match.
                    val = index + split.Length;
                }
                else
                {
                    val = testString.Length;
                }
            }
            // build a Vector with the Strings splited
            String[] temp = new String[count + 1];
            int elCount = 0;
            if (count == 0)
            {
                temp[0] = testString;
                elCount++;
            }
            else
            {
                String piece = "";
                count--;
                // add first string
                temp[0] = testString.Substring(0, indexOfSplitArray[0]); // from 0 to the location of the first split
                if (temp[0].Length > 0)
                    elCount++; // update the number of elements placed in the temp vector
                // add the ones in between
                for (int i=0; i < count; i++)
                {
                    piece = testString.Substring(indexOfSplitArray[i] + split.Length,indexOfSplitArray[i+1]-indexOfSplitArray[i]-split.Length);
                    if (!String.IsNullOrEmpty(piece.Trim()))
                    {
                        temp[i + 1] = piece;
                        elCount++;
                    }
                }
                // add the last one
                piece = testString.Substring(indexOfSplitArray[count] + split.Length);
                if (!String.IsNullOrEmpty(piece.Trim()))
                {
                    temp[count + 1] = piece;
                    elCount++;
                }
            }
            // copy the temp vector to the final vector with the correct size
            String[] result = new String[elCount];
            if (elCount == 0)
            {
                // Every piece is empty: only the empty first piece is returned.
                return new String[] { temp[0] };
            }
            int j = 0;
            for (int i = 0; i < temp.Length; i++)
            {
                if (!String.IsNullOrEmpty(temp[i]))
                {
                    result[j] = temp[i];
                    j++;
                }
            }
            return result;
        }
    }
}
