namespace SQLHelper
{
    /// <summary>
    /// The linked K3 database: connectionStrings entry "ClsCNK3".
    /// </summary>
    public class ClsCNK3 : Pub_Class.ClsSqlHelper
    {
        public ClsCNK3()
            : base("ClsCNK3")
        {
        }
    }
}
