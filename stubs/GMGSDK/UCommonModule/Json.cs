// Stands in for the publisher's SDK: UCommonModule.Json, its JSON writer (done by System.Text.Json).
namespace UCommonModule
{
    public static class Json
    {
        public static string Serialize(object obj) => System.Text.Json.JsonSerializer.Serialize(obj,
            new System.Text.Json.JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
    }
}
