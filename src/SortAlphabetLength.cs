/*
 * Orders Word objects by the length of their text, then by string comparison within one length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Sorts by word length, longest first, then alphabetically
public class SortAlphabetLength : IComparer<Word>
{
    /// <summary>
    /// "apple" against "bee": 5 &gt; 3 returns -1, so "apple" comes first. Equal lengths fall
    /// through to string.Compare.
    /// </summary>
    public int Compare(Word x, Word y)
    {        
        if (x.ToString().Length == y.ToString().Length)
        {
            return string.Compare(x.ToString(), y.ToString());
        }        
        else if (x.ToString().Length > y.ToString().Length)
        {
            return -1;
        }
        
        return 1;
    }
}
