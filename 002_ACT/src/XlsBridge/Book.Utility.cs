/*
 * Holds a workbook's sheet names read-only and answers name-collision questions. FindSameSheetName
 * first cuts the target to the 31-character sheet-name limit. It then converts both sides to
 * full-width characters, so half-width and full-width spellings count as the same name.
 * CreateUniqueSheetName repeats that check, appending " (2)", " (3)" and so on until no match
 * remains.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Microsoft.VisualBasic;

namespace ACT.XlsBridge;

public sealed class SheetNameCollection : ReadOnlyCollection<string>
{
    private const int MaxSheetNameLength = 31;

    public bool ExistSameSheet(string sheetName)
    {
        return FindSameSheetName(sheetName) >= 0;
    }

    public int FindSameSheetName(string sheetName)
    {
        var index = -1;
        var targetSheetName
            = Strings.StrConv(NormalizeSheetName(sheetName), VbStrConv.Wide);

        // Returns the first matching index, or -1 when nothing matches, which includes an empty
        // collection.
        for (var i = 0; i < Items.Count; i++)
        {
            var currentSheetName
                = Strings.StrConv(
                    Items[i], VbStrConv.Wide);

            if (currentSheetName == targetSheetName)
            {
                index = i;
                break;
            }
        }

        return index;
    }

    public string CreateUniqueSheetName(string sheetName)
    {
        var acquiredSheetName = sheetName;

        // カッコ内の数値
        var count = 2;

        while (ExistSameSheet(acquiredSheetName))
        {
            var addition = string.Format(" ({0})", count);
            var textElement
                = new StringInfo(sheetName);
            // Each round rebuilds from the original name, cut by whole text elements so that name
            // plus suffix fits in 31. For example, a 30-element name with " (2)" (4 chars) loses 3
            // elements: 27 + 4 = 31.
            var truncatedLength
                = Math.Max(
                    0,
                    textElement.LengthInTextElements + addition.Length - MaxSheetNameLength);
            acquiredSheetName
                = textElement.SubstringByTextElements(
                    0,
                    textElement.LengthInTextElements - truncatedLength)
                + addition;
            count++;
        }

        return acquiredSheetName;
    }

    internal SheetNameCollection(
        IList<string> sheetNames)
        : base(sheetNames)
    {
    }

    private static string NormalizeSheetName(string sheetName)
    {
        // Counts UTF-16 characters here, while CreateUniqueSheetName counts text elements.
        if (sheetName.Length > MaxSheetNameLength)
        {
            return sheetName.Substring(0, MaxSheetNameLength);
        }
        else
        {
            return sheetName;
        }
    }
}
