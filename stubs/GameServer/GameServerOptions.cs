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
        /// <summary>Always true: the game wipes its local save at every login.</summary>
        Always,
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
        /// The login reply's country (the flag the game shows), lower-case code.
        /// </summary>
        public string Country = "us";

        /// <summary>
        /// The login reply's debug_log: whether the game sends its error log to event/cliDebugLog.
        /// </summary>
        public bool DebugLog = true;

        /// <summary>
        /// How long a token issued by login or tokenRefresh is valid, in seconds.
        /// </summary>
        public long TokenLifetimeSeconds = 86400;

        /// <summary>
        /// The board set that game/regulate hands out (1 is the config key GameBoard, n is
        /// GameBoard_n).
        /// </summary>
        public int ConfNum = 1;

        /// <summary>
        /// How far the server's clock runs ahead of this machine's, in seconds: the login reply's
        /// login_time and the tokens' expiry follow it (e.g. 86400 is a login on the next day).
        /// </summary>
        public long ClockOffsetSeconds;

        /// <summary>
        /// Writes each request's method and path to the console.
        /// </summary>
        public bool LogRequests;
    }
}
