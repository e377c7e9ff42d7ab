// Stand-in for the game's server: the switches that the real server decides per player and sends
// in the login reply (gift mode, pay mode, config name, new-player flag), set here by whoever
// starts the stand-in.
namespace GameServer
{
    /// <summary>
    /// How the login reply's new_player flag is set.
    /// </summary>
    public enum NewPlayerMode
    {
        /// <summary>True on the login that creates the account in this run, false afterwards.</summary>
        Auto,
        /// <summary>Always false.</summary>
        Never
    }

    public sealed class GameServerOptions
    {
        /// <summary>
        /// The login reply's is_magic (gift mode): on, the game starts on the arrow puzzle with cash
        /// balances; off, on the hall with the tile puzzle.
        /// </summary>
        public bool IsMagic;

        /// <summary>
        /// The login reply's enwp: 1 is money purchases, any other value buys with ad credits.
        /// </summary>
        public int Enwp = 1;

        /// <summary>
        /// The login reply's setting: the name of the configuration document that the game fetches
        /// as {cdn_url}{Setting}.json.
        /// </summary>
        public string Setting = "config_v1";

        public NewPlayerMode NewPlayer = NewPlayerMode.Auto;

        /// <summary>
        /// Folder of the configuration tables, one file &lt;key&gt;.json per table.
        /// </summary>
        public string ConfigRoot;

        /// <summary>
        /// How far the server's clock runs ahead of this machine's, in seconds: the login reply's
        /// login_time and the tokens' expiry follow it (e.g. 86400 is a login on the next day).
        /// </summary>
        public long ClockOffsetSeconds;

        /// <summary>
        /// Folder of the file that keeps the accounts and cloud saves from one start to the next;
        /// null keeps them in memory for this run only.
        /// </summary>
        public string DataFolder;
    }
}
