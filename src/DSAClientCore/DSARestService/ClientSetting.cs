namespace DSARestService
{
    /// <summary>
    /// A setting as the client shows it: its value, the value translated for the user and, for a
    /// choice, the values it may take.
    /// </summary>
    public class ClientSetting
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public string TranslatedValue { get; set; }

        public List<ClientSetting> Values { get; set; }
    }
}
