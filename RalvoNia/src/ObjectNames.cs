namespace RalvoNia
{
    /// <summary>
    /// Keys of the shared objects in Resources/DataResource.xaml.
    /// </summary>
    public static class ObjectNames
    {
        public const string StringProvider = "StringProvider";
        public const string ObjectProviderInstanceName = "ObjectProviderInstance";
    }
}
