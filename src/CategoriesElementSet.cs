/*
 * Serializable holder pairing a RectTransform with header text and per-orientation row counts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CategoriesElementSet
{
    public RectTransform trans;
    public string headerText;
    public int portraitRows;
    public int landscapeRows;
}
