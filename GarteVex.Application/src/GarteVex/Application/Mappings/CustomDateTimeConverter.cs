/*
 * CsvHelper date converter that first tries a day-first dd/MM/yyyy text, so 05/03 followed by a
 * four-digit year becomes the 5th of March. Any other text goes to the standard DateTimeConverter.
 */
using CsvHelper.TypeConversion;
using CsvHelper;
using System.Globalization;
using System;
using CsvHelper.Configuration;

namespace GarteVex.Application.Mappings
{
    public class CustomDateTimeConverter : DateTimeConverter
    {
        public override object ConvertFromString(string text, IReaderRow row, MemberMapData memberMapData)
        {
            // A null provider means the current culture applies, and the slash in the format
            // matches that culture's date separator. DateTimeStyles.None rejects surrounding
            // spaces, so padded text falls through.
            if (DateTime.TryParseExact(text, "dd/MM/yyyy", null, DateTimeStyles.None, out DateTime dateTime))
            {
                return dateTime;
            }
            // Null or non-matching text is parsed by the base converter using the member's
            // configured type converter options.
            return base.ConvertFromString(text, row, memberMapData);
        }
    }
}
