/*
 * A Newtonsoft.Json converter for nullable DateTime that writes dates as day/month/year text. It
 * reads the same text back, and any input it cannot parse becomes null instead of an error.
 */
using Newtonsoft.Json;

namespace GarteVex.Api;

public class JsonDateConverter : JsonConverter<DateTime?> {
    private const string DateFormat = "dd/MM/yyyy";

    public override DateTime? ReadJson(JsonReader reader, Type objectType, DateTime? existingValue, bool hasExistingValue,
        JsonSerializer serializer) {
        // A JSON null token arrives here as a null Value.
        if (reader.Value is null) return null;

        // Only text in exactly dd/MM/yyyy form parses, to midnight UTC; the universal flags stop
        // the server's time zone from shifting the day. A non-string token, such as a DateTime the
        // reader has already parsed, falls through to null.
        if (reader.Value is string stringValue &&
            DateTime.TryParseExact(stringValue, DateFormat, System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal, out var result) == true) return result;

        return null;
    }

    public override void WriteJson(JsonWriter writer, DateTime? value, JsonSerializer serializer) {
        // The value is formatted as it stands, with no UTC conversion, so a local time writes its
        // local day.
        if (value is not null)
            writer.WriteValue(value.Value.ToString(DateFormat));
        else
            writer.WriteNull();
    }
}
