/*
 * A puzzle word with its text, found and highlight flags, and the LetterSlots that display it. The
 * flags are pushed down to the slots: Highlight does so at once, and OnShuffle applies both again
 * after the slots change.
 */
using System.Collections.Generic;
using UnityEngine;

public class Word
{
    private bool found;
    public WordType wordType;
    private bool highlight;   

    List<LetterSlot> letterSlots = new List<LetterSlot>();
    
    public Word()
    { }

    public Word(string word)
    {
        this.Value = word.Trim();
        // Found's setter also clears the highlight flag.
        this.Found = false;
    }

    public string Value { get; set; }

    public bool Found
    {
        get
        {
            return found;
        }
        set
        {
            found = value;
            // Only the flag is cleared here; the slots keep any highlight until OnShuffle or
            // Highlight updates them.
            highlight = false;
        }
    }

    /// <summary>
    /// Only true flags are applied again; a false flag leaves the slots as they are.
    /// </summary>
    public void OnShuffle()
    {        
        if (found)
        {
            foreach (LetterSlot slot in this.LetterSlots)
            {
                slot.Found = found;
            }
        }

        if (highlight)
        {
            foreach (LetterSlot slot in this.LetterSlots)
            {
                slot.Highlight = highlight;
            }
        }
    }

    public bool Highlight
    {
        get
        {
            return highlight;
        }
        set
        {
            highlight = value;

            foreach (LetterSlot slot in this.LetterSlots)
            {
                slot.Highlight = highlight;
            }
        }
    }        
    
    public List<LetterSlot> LetterSlots
    {
        get
        {
            return letterSlots;
        }
        set
        {
            letterSlots = value;
        }
    }

    /// <summary>
    /// SortAlphabetLength sorts through this value.
    /// </summary>
    public override string ToString()
    {
        return Value;
    }
}
