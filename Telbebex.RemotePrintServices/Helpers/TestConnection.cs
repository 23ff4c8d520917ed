namespace MessageForTestConnection
{
    /// <summary>
    /// The program's version and the answer of the service's Test call.
    /// </summary>
    public class TestConnection
    {
        /// <summary>
        /// The assembly version, such as "1.0.0.0"; the error logs cut it into version and build,
        /// so it is always at least five characters long.
        /// </summary>
        public static string GetVersion()
        {
            return typeof(TestConnection).Assembly.GetName().Version.ToString();
        }

        public static string GetMessageForTestConnection()
        {
            return string.Format("Connection OK. Version {0}", GetVersion());
        }
    }
}
