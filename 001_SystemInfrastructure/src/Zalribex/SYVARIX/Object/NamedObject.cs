namespace Zalribex.SYVARIX.Object
{
    /// <summary>
    /// An entity known by a code (ID) and a name.
    /// </summary>
    public class NamedObject
    {
        public string ID { get; set; }

        public string Name { get; set; }
    }
}
