/*
 * Tags a reel item with the WordType that a spinner reports.
 */
using UnityEngine;

public class SpinnerItem : MonoBehaviour
{
    public WordType wordType ;
}
