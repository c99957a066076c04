namespace DatabaseService
{
    /// <summary>
    /// One phrase row: Key in the language named by Code (an Iso639languages name). Override marks a
    /// row that language file imports leave unchanged.
    /// </summary>
    public class Language
    {
        public int Id { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
        public string Code { get; set; }
        public bool Override { get; set; }
    }
}
